// Working replacement of the Game Data Editor runtime plug-in (GameDataEditor): the base of the
// generated data classes. A record is keyed by its data key; its fields load from the default
// dictionary and then from the saved values.
using System.Collections.Generic;

namespace GameDataEditor
{
    public abstract class IGDEData
    {
        protected string _key;

        public string Key
        {
            get { return _key; }
        }

        public abstract void LoadFromDict(string dataKey, Dictionary<string, object> dict);
        public abstract void LoadFromSavedData(string dataKey);
    }
}

// Main.cs imports this namespace and uses nothing from it; a namespace is only seen from another
// assembly when it holds a public type, hence this empty one.
namespace GameDataEditor.Examples
{
    public static class GDEExamples
    {
    }
}
