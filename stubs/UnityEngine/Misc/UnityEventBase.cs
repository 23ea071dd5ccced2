// Stand-in for Unity's UnityEventBase: keeps the added listeners (delegates) in a serialized list.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField]
        private List<Delegate> m_Listeners = new List<Delegate>();

        protected void Add(Delegate listener)
        {
            m_Listeners.Add(listener);
        }

        protected void Remove(Delegate listener)
        {
            m_Listeners.Remove(listener);
        }

        // A copy, so listeners may add or remove listeners while the event runs.
        protected Delegate[] Snapshot() => m_Listeners.ToArray();
    }
}
