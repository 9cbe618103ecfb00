// Working replacement for the NodeCanvas behaviour-graph plug-in (NodeCanvas.Framework): action tasks with
// their agent and blackboard parameters, and the calls a graph makes to run them.
// How a graph drives a task: it calls ExecuteAction(agent) every tick while the task's node is active. The
// first call sets the agent, runs OnInit once per agent, then OnExecute; each later call runs OnUpdate. The
// task ends itself with EndAction(true/false) (OnStop runs) and ExecuteAction then returns Success/Failure;
// the graph interrupts a running task with EndAction(null) and pauses it with PauseAction() (OnPause).
using System;
using UnityEngine;

namespace NodeCanvas.Framework
{
    public enum Status { Failure = 0, Success = 1, Running = 2, Resting = 3, Error = 4 }

    // A value a task reads or writes; a graph (or host) shares one instance between tasks as a blackboard variable.
    [Serializable]
    public class BBParameter<T>
    {
        public T value;
        public BBParameter(T value) { this.value = value; }
    }

    public abstract class ActionTask
    {
        Component currentAgent, initializedFor;
        bool initialized;

        public Status status { get; private set; } = Status.Resting;
        public Component agent { get { return currentAgent; } }
        protected virtual Type agentType { get { return null; } }

        protected virtual string OnInit() { return null; }
        protected virtual void OnExecute() { }
        protected virtual void OnUpdate() { }
        protected virtual void OnStop() { }
        protected virtual void OnPause() { }

        public Status ExecuteAction(Component agent)
        {
            if (status == Status.Running) { OnUpdate(); return status; }
            if (agentType != null && agent != null && !agentType.IsInstanceOfType(agent)) agent = agent.GetComponent(agentType);
            if (agentType != null && agent == null)
            {
                Debug.LogError(GetType().Name + ": no agent of type " + agentType.Name);
                return status = Status.Failure;
            }
            currentAgent = agent;
            if (!initialized || !ReferenceEquals(initializedFor, agent))
            {
                string error = OnInit();
                if (error != null) { Debug.LogError(GetType().Name + ": " + error); return status = Status.Error; }
                initialized = true;
                initializedFor = agent;
            }
            status = Status.Running;
            OnExecute();
            return status;
        }

        public void EndAction(bool? success)
        {
            if (status != Status.Running) return;
            status = success == true ? Status.Success : success == false ? Status.Failure : Status.Resting;
            OnStop();
        }

        public void PauseAction()
        {
            if (status == Status.Running) OnPause();
        }
    }

    public abstract class ActionTask<T> : ActionTask where T : Component
    {
        public new T agent { get { return base.agent as T; } }
        protected override Type agentType { get { return typeof(T); } }
    }
}
