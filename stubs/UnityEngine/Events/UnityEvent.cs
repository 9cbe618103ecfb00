// Stand-in for the Unity engine (UnityEngine.Events): UnityAction delegates and UnityEvent with runtime
// listeners, plus persistent calls (what the Inspector wires; a prefab lists them in m_PersistentCalls).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    // An Inspector-wired call: methodName is sent to the target object (as SendMessage does), with
    // the string argument when set, else with the event's first argument.
    [Serializable]
    public partial class PersistentCall
    {
        public GameObject target;
        public string methodName;
        public string argument;
    }

    [Serializable]
    public abstract partial class UnityEventBase
    {
        [SerializeField] List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
        [NonSerialized] readonly List<Delegate> m_Calls = new List<Delegate>();

        protected void AddCall(Delegate call) { if (call != null) m_Calls.Add(call); }
        protected void RemoveCall(Delegate call) { m_Calls.Remove(call); }

        protected void InvokeAll(object[] args)
        {
            foreach (PersistentCall p in m_PersistentCalls.ToArray())
            {
                if (p.target == null || string.IsNullOrEmpty(p.methodName)) continue;
                object arg = p.argument ?? (args.Length > 0 ? args[0] : null);
                if (arg != null) p.target.SendMessage(p.methodName, arg, SendMessageOptions.DontRequireReceiver);
                else p.target.SendMessage(p.methodName, SendMessageOptions.DontRequireReceiver);
            }
            foreach (Delegate d in m_Calls.ToArray())
            {
                try { d.DynamicInvoke(args); }
                catch (TargetInvocationException ex) { ExceptionDispatchInfo.Capture(ex.InnerException ?? ex).Throw(); }
            }
        }

        // For Instantiate: a new event of the same type keeping the persistent calls, their targets mapped by copy.
        internal UnityEventBase CloneWith(Func<object, object> copy)
        {
            var e = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (PersistentCall p in m_PersistentCalls)
                e.m_PersistentCalls.Add(new PersistentCall { target = (GameObject)copy(p.target), methodName = p.methodName, argument = p.argument });
            return e;
        }
    }

    [Serializable]
    public partial class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { AddCall(call); }
        public void RemoveListener(UnityAction call) { RemoveCall(call); }
        public void Invoke() { InvokeAll(new object[0]); }
    }

    [Serializable]
    public abstract partial class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { AddCall(call); }
        public void Invoke(T0 arg0) { InvokeAll(new object[] { arg0 }); }
    }
}
