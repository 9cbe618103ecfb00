// Working replacement for the ParadoxNotion framework under NodeCanvas (ParadoxNotion.Design,
// ParadoxNotion.Services): the Category attribute and MonoManager, whose hidden component raises
// onUpdate/onFixedUpdate every frame / fixed step.
using System;
using UnityEngine;

namespace ParadoxNotion.Design
{
    [AttributeUsage(AttributeTargets.Class)]
    public class CategoryAttribute : Attribute
    {
        public CategoryAttribute(string category) { }
    }
}

namespace ParadoxNotion.Services
{
    public class MonoManager : MonoBehaviour
    {
        static MonoManager instance;
        public event Action onUpdate;
        public event Action onFixedUpdate;

        // Created on first use on a hidden DontDestroyOnLoad object (again after the world was reset).
        public static MonoManager current
        {
            get
            {
                if (instance == null)
                {
                    GameObject go = new GameObject("_MonoManager");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<MonoManager>();
                }
                return instance;
            }
        }

        void Update() { if (onUpdate != null) onUpdate(); }
        void FixedUpdate() { if (onFixedUpdate != null) onFixedUpdate(); }
    }
}
