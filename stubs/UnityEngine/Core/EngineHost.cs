// Stand-in for the Unity engine (UnityEngine): the host side of the stand-in, its own API (no Unity
// counterpart). It holds the live objects and the scenes registered in build order, calls the scripts'
// lifecycle methods by reflection as Unity does, and runs frames with a fixed step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        /// <summary>Seconds of unscaled time one frame lasts.</summary>
        public static float FixedStep = 0.02f;
        /// <summary>Every message logged through Debug since the last Reset, errors prefixed "Error: ".</summary>
        public static readonly List<string> Logs = new List<string>();

        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<KeyValuePair<string, Action>> s_Scenes = new List<KeyValuePair<string, Action>>();
        static readonly List<Invocation> s_Invokes = new List<Invocation>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> s_DestroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly List<AsyncOperation> s_Loads = new List<AsyncOperation>();
        static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
        static List<MonoBehaviour> s_Batch;
        internal static bool s_LoadingAsset;
        static bool s_InFrame;

        class Invocation { public MonoBehaviour target; public string method; public float time; }

        /// <summary>A fresh world: every object destroyed, scenes forgotten, time at 0, PlayerPrefs read from the
        /// data folder (null keeps the current one).</summary>
        public static void Reset(string dataFolder = null)
        {
            // The reset destroys objects without sending OnDisable or OnDestroy, which Unity sends
            // whenever it destroys a scene's scripts.
            foreach (GameObject go in s_Objects.ToArray()) DestroyNow(go, false);
            s_Objects.Clear(); s_Scenes.Clear(); s_Invokes.Clear(); s_Coroutines.Clear();
            s_DestroyQueue.Clear(); s_Loads.Clear(); Logs.Clear(); s_Batch = null;
            Time.ResetClock();
            Input.ResetAll();
            Application.ResetState(dataFolder);
            PlayerPrefs.Reload();
        }

        /// <summary>Registers a scene in build order; its builder creates the scene's objects.</summary>
        public static void AddScene(string name, Action build) { s_Scenes.Add(new KeyValuePair<string, Action>(name, build)); }

        public static void LoadScene(string name) { LoadNow(SceneIndex(name), false); }
        public static void LoadScene(int index) { LoadNow(index, false); }

        /// <summary>Runs code that creates objects the way a scene or prefab is loaded: Awake and OnEnable run
        /// after all of it has been created and set up.</summary>
        public static void Batch(Action build)
        {
            if (s_Batch != null) { build(); return; }
            s_Batch = new List<MonoBehaviour>();
            try { build(); }
            finally
            {
                List<MonoBehaviour> added = s_Batch;
                s_Batch = null;
                foreach (MonoBehaviour mb in added) if (!mb.m_Destroyed && mb.gameObject.activeInHierarchy) Wake(mb);
            }
        }

        public static void Run(float seconds)
        {
            int frames = Mathf.Max(1, Mathf.RoundToInt(seconds / FixedStep));
            for (int i = 0; i < frames; i++) Frame();
        }

        public static void Frame()
        {
            s_InFrame = true;
            Time.Advance(FixedStep);
            StartPending();
            // Each frame runs FixedUpdate exactly once, or not at all while timeScale is 0,
            // because every frame is one FixedStep long; Unity instead runs it zero or more times
            // a frame to keep pace with elapsed time.
            if (Time.timeScale > 0f) ForEachBehaviour("FixedUpdate");
            ForEachBehaviour("Update");
            RunInvokes();
            RunCoroutines(false);
            ForEachBehaviour("LateUpdate");
            RunCoroutines(true);
            ProgressLoads();
            ProcessDestroyQueue();
            Input.EndFrame();
            s_InFrame = false;
        }

        internal static IEnumerable<GameObject> SceneObjects() { return s_Objects.Where(g => !g.m_Destroyed).ToArray(); }
        internal static void Register(GameObject go) { s_Objects.Add(go); }
        internal static int RootIndex(Transform t) { return s_Objects.Where(g => g.transform.m_Parent == null).ToList().IndexOf(t.gameObject); }

        // ---- lifecycle ----
        internal static void ComponentAdded(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb == null || c.gameObject.m_IsAsset) return;
            if (s_Batch != null) { s_Batch.Add(mb); return; }
            if (c.gameObject.activeInHierarchy) Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && !mb.m_Destroyed && !mb.m_EnableCalled && mb.gameObject.activeInHierarchy)
            {
                mb.m_EnableCalled = true;
                Call(mb, "OnEnable");
            }
        }

        internal static void ActivationChanged(GameObject go, bool before, bool after)
        {
            if (before == after || go.m_IsAsset) return;
            var all = new List<MonoBehaviour>();
            CollectBehaviours(go, all);
            foreach (MonoBehaviour mb in all)
            {
                if (after) { if (s_Batch != null) s_Batch.Add(mb); else Wake(mb); }
                else if (mb.m_EnableCalled) { mb.m_EnableCalled = false; Call(mb, "OnDisable"); }
            }
            if (!after) s_Coroutines.RemoveAll(c => all.Contains(c.m_Owner));
        }

        static void CollectBehaviours(GameObject go, List<MonoBehaviour> list)
        {
            foreach (Component c in go.m_Components.ToArray()) if (c is MonoBehaviour mb && !mb.m_Destroyed) list.Add(mb);
            foreach (Transform child in go.transform.m_Children.ToArray())
                if (child.gameObject.m_ActiveSelf) CollectBehaviours(child.gameObject, list);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            var mb = b as MonoBehaviour;
            if (mb == null || !mb.gameObject.activeInHierarchy || mb.gameObject.m_IsAsset) return;
            if (b.enabled) Wake(mb);
            else if (mb.m_EnableCalled) { mb.m_EnableCalled = false; Call(mb, "OnDisable"); }
        }

        static void StartPending()
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (!mb.m_Started) { mb.m_Started = true; Call(mb, "Start"); }
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in s_Objects.ToArray())
                if (!go.m_Destroyed && go.activeInHierarchy)
                    foreach (Component c in go.m_Components.ToArray())
                        if (c is MonoBehaviour mb && mb.m_Awoken && mb.enabled && !mb.m_Destroyed) list.Add(mb);
            return list;
        }

        static void ForEachBehaviour(string method)
        {
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (mb.m_Destroyed || !mb.isActiveAndEnabled) continue;
                if (!mb.m_Started) { mb.m_Started = true; Call(mb, "Start"); }
                Call(mb, method);
            }
        }

        /// <summary>Sends a lifecycle message such as OnApplicationPause(true) or OnApplicationQuit to every active script.</summary>
        public static void SendToAll(string method, object arg = null)
        {
            foreach (MonoBehaviour mb in Behaviours()) CallMessage(mb, method, arg);
        }

        // ---- reflection ----
        internal static MethodInfo FindMethod(Type type, string name, int args)
        {
            string key = type.FullName + ":" + name + ":" + args;
            if (s_Methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args);
            s_Methods[key] = found;
            return found;
        }

        static void Call(Component target, string method)
        {
            MethodInfo m = FindMethod(target.GetType(), method, 0);
            if (m != null) Invoke(target, m, null);
        }

        internal static bool CallMessage(Component target, string method, object value)
        {
            MethodInfo m = FindMethod(target.GetType(), method, 1);
            if (m != null && (value == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
            {
                Invoke(target, m, new[] { value });
                return true;
            }
            m = FindMethod(target.GetType(), method, 0);
            if (m == null) return false;
            Invoke(target, m, null);
            return true;
        }

        static object Invoke(Component target, MethodInfo m, object[] args)
        {
            try
            {
                object r = m.Invoke(target, args);
                if (r is IEnumerator e && target is MonoBehaviour mb && m.Name == "Start") mb.StartCoroutine(e);
                return r;
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex); }
            return null;
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour mb, string method, float delay)
        {
            s_Invokes.Add(new Invocation { target = mb, method = method, time = Time.time + delay });
        }

        static void RunInvokes()
        {
            foreach (Invocation inv in s_Invokes.ToArray())
            {
                if (inv.target.m_Destroyed) { s_Invokes.Remove(inv); continue; }
                if (inv.time > Time.time + 1e-5f) continue;
                s_Invokes.Remove(inv);
                Call(inv.target, inv.method);
            }
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { m_Owner = owner };
            c.m_Stack.Push(routine);
            s_Coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> match)
        {
            foreach (Coroutine c in s_Coroutines.Where(c => c.m_Owner == (object)owner && match(c)).ToArray()) Finish(c);
        }

        static void Finish(Coroutine c) { c.m_Done = true; s_Coroutines.Remove(c); }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                if (c.m_Done) continue;
                if (c.m_Owner.m_Destroyed) { Finish(c); continue; }
                if ((c.m_Wait is WaitForEndOfFrame) != endOfFrame) continue;
                if (Waiting(c.m_Wait)) continue;
                Step(c);
            }
        }

        static bool Waiting(object wait)
        {
            switch (wait)
            {
                case WaitForSeconds w: return Time.time + 1e-5f < w.m_Until;
                case AsyncOperation a: return !a.isDone;
                case Coroutine co: return !co.m_Done;
                case CustomYieldInstruction cy: return cy.keepWaiting;
                default: return false;
            }
        }

        static void Step(Coroutine c)
        {
            while (c.m_Stack.Count > 0)
            {
                IEnumerator top = c.m_Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); Finish(c); return; }
                if (!more) { c.m_Stack.Pop(); continue; }
                object y = top.Current;
                if (y is WaitForSeconds w) w.m_Until = Time.time + w.m_Seconds;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { c.m_Stack.Push(nested); continue; }
                c.m_Wait = y;
                return;
            }
            Finish(c);
        }

        // ---- destroy ----
        internal static void QueueDestroy(Object obj, float delay) { s_DestroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay)); }

        static void ProcessDestroyQueue()
        {
            foreach (var p in s_DestroyQueue.ToArray())
                if (p.Value <= Time.time + 1e-5f) { s_DestroyQueue.Remove(p); DestroyNow(p.Key); }
        }

        internal static void DestroyNow(Object obj) { DestroyNow(obj, true); }
        static void DestroyNow(Object obj, bool callbacks)
        {
            if (ReferenceEquals(obj, null) || obj.m_Destroyed) return;
            if (obj is Transform tr) { Debug.LogError("Destroying the transform component is not permitted."); return; }
            if (obj is Component comp)
            {
                if (callbacks && comp is MonoBehaviour mb)
                {
                    if (mb.m_EnableCalled) { mb.m_EnableCalled = false; Call(mb, "OnDisable"); }
                    if (mb.m_Awoken) Call(mb, "OnDestroy");
                }
                comp.m_Destroyed = true;
                comp.gameObject.m_Components.Remove(comp);
                s_Coroutines.RemoveAll(c => c.m_Owner == (object)comp);
                return;
            }
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.m_Children.ToArray()) DestroyNow(child.gameObject, callbacks);
                foreach (Component c in go.m_Components.ToArray())
                    if (!(c is Transform)) DestroyNow(c, callbacks);
                go.transform.SetParentRaw(null);
                go.transform.m_Destroyed = true;
                go.m_Destroyed = true;
                s_Objects.Remove(go);
                return;
            }
            obj.m_Destroyed = true;
        }

        // ---- scenes ----
        internal static int SceneIndex(string name)
        {
            int i = s_Scenes.FindIndex(s => s.Key == name);
            if (i < 0) Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
            return i;
        }

        internal static bool SceneExists(int index) { return index >= 0 && index < s_Scenes.Count; }

        internal static void LoadNow(int index, bool additive)
        {
            if (!SceneExists(index)) return;
            if (!additive)
            {
                foreach (GameObject go in s_Objects.Where(g => g.transform.m_Parent == null && !g.m_DontDestroy).ToArray()) DestroyNow(go);
                Application.SetLoaded(s_Scenes[index].Key);
            }
            Batch(s_Scenes[index].Value);
        }

        internal static AsyncOperation QueueLoad(int index, bool additive, bool async)
        {
            var op = new AsyncOperation { m_Scene = index, m_Additive = additive, m_Async = async };
            if (!SceneExists(index)) { op.isDone = true; op.progress = 1f; return op; }
            s_Loads.Add(op);
            // A non-async load asked for outside a frame completes before the call returns; inside
            // a frame it waits for ProgressLoads at the frame's end. Unity's LoadLevel loads on
            // the next frame instead.
            if (!s_InFrame && !async) ProgressLoads();
            return op;
        }

        static void ProgressLoads()
        {
            foreach (AsyncOperation op in s_Loads.ToArray())
            {
                // Async progress is simulated here: it rises by 0.3 a frame up to 0.9, and the
                // scene loads on a later frame once allowSceneActivation is true; in Unity
                // progress follows the actual loading work.
                if (op.m_Async && op.progress < 0.9f) { op.progress = Mathf.Min(0.9f, op.progress + 0.3f); continue; }
                if (!op.allowSceneActivation) continue;
                s_Loads.Remove(op);
                LoadNow(op.m_Scene, op.m_Additive);
                op.progress = 1f;
                op.isDone = true;
            }
        }
    }
}
