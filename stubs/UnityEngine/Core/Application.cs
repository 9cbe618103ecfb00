// Stand-in for the Unity engine (UnityEngine): Application (scene loading through EngineHost, paths under one
// data folder, URLs opened are logged and kept).
using System;
using System.IO;

namespace UnityEngine
{
    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Icelandic = 19, Indonesian, Italian, Japanese, Korean, Latvian,
        Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish,
        Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public static class Application
    {
        /// <summary>The environment variable that moves the data folder (persistentDataPath and the others).</summary>
        public const string DataFolderVariable = "UNITY_STANDIN_DATA";
        static string s_Root;

        public static string loadedLevelName { get; private set; } = "";
        /// <summary>The last URL passed to OpenURL (stand-in only).</summary>
        public static string lastOpenedURL { get; private set; }
        /// <summary>True once Quit was called (stand-in only).</summary>
        public static bool quitRequested { get; private set; }

        /// <summary>
        /// These are fixed answers here: always playing, never the editor, never a mobile platform.
        /// Unity reports the real state of the running player.
        /// </summary>
        public static bool isPlaying { get { return true; } }
        public static bool isEditor { get { return false; } }
        public static bool isMobilePlatform { get { return false; } }
        /// <summary>
        /// This can be set here and is English until set; in Unity it is read-only and comes from
        /// the device's language.
        /// </summary>
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static string identifier { get; set; } = "com.example.parkinggame";
        const string productName = "ParkingGame";

        static string Root
        {
            get
            {
                if (s_Root == null)
                {
                    s_Root = Environment.GetEnvironmentVariable(DataFolderVariable);
                    if (string.IsNullOrEmpty(s_Root))
                        s_Root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-standin", productName);
                }
                return s_Root;
            }
        }

        static string Dir(string sub)
        {
            string d = Path.Combine(Root, sub);
            Directory.CreateDirectory(d);
            return d;
        }

        public static string persistentDataPath { get { return Dir("persistent"); } }
        public static string temporaryCachePath { get { return Dir("cache"); } }
        public static string dataPath { get { return Dir("data"); } }
        public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }

        internal static void ResetState(string dataFolder)
        {
            if (dataFolder != null) s_Root = dataFolder;
            loadedLevelName = "";
            lastOpenedURL = null;
            quitRequested = false;
        }

        internal static void SetLoaded(string name)
        {
            loadedLevelName = name;
        }

        public static void LoadLevel(int index) { EngineHost.QueueLoad(index, false, false); }
        public static void LoadLevel(string name) { EngineHost.QueueLoad(EngineHost.SceneIndex(name), false, false); }
        public static AsyncOperation LoadLevelAsync(int index) { return EngineHost.QueueLoad(index, false, true); }
        public static AsyncOperation LoadLevelAsync(string name) { return EngineHost.QueueLoad(EngineHost.SceneIndex(name), false, true); }
        public static AsyncOperation LoadLevelAdditiveAsync(int index) { return EngineHost.QueueLoad(index, true, true); }
        public static AsyncOperation LoadLevelAdditiveAsync(string name) { return EngineHost.QueueLoad(EngineHost.SceneIndex(name), true, true); }

        public static void OpenURL(string url)
        {
            lastOpenedURL = url;
            Debug.Log("OpenURL: " + url);
        }

        /// <summary>
        /// Nothing exits here. The flag is set and OnApplicationQuit goes to the active scripts,
        /// but frames still run if the host calls them, whereas a Unity player shuts down.
        /// </summary>
        public static void Quit()
        {
            quitRequested = true;
            EngineHost.SendToAll("OnApplicationQuit");
            Debug.Log("Application.Quit");
        }
    }
}
