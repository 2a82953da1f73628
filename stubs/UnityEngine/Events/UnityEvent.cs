// Stand-in for Unity's UnityEngine.Events (UnityAction, UnityEventBase, UnityEvent). Listeners live
// in a plain [Serializable] list, so the engine's Instantiate copies them and re-binds listeners whose
// target is inside the cloned hierarchy, as Unity does with persistent listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public abstract class UnityEventBase
    {
        protected List<UnityAction> m_Calls = new List<UnityAction>();

        public void RemoveAllListeners() { m_Calls.Clear(); }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { m_Calls.Add(call); }
        public void RemoveListener(UnityAction call) { m_Calls.RemoveAll(c => c == call); }

        // A copy is walked, so listeners may add or remove listeners while the event runs.
        public void Invoke()
        {
            foreach (UnityAction call in m_Calls.ToArray()) call();
        }
    }
}
