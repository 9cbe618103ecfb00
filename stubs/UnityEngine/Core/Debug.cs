// Stand-in for the Unity engine (UnityEngine): Debug writes to standard output, as the engine's console would
// show it, and keeps the lines in EngineHost.Logs.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        static void Write(string kind, object message)
        {
            string line = kind + (message == null ? "Null" : message.ToString());
            EngineHost.Logs.Add(line);
            Console.WriteLine(line);
        }

        public static void Log(object message) { Write("", message); }
        public static void Log(object message, Object context) { Write("", message); }
        public static void LogError(object message) { Write("Error: ", message); }
        public static void LogError(object message, Object context) { Write("Error: ", message); }
        public static void LogException(Exception exception) { Write("Error: ", exception); }
    }
}
