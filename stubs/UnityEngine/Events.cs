// Stand-in for UnityEngine.Events: UnityAction delegates and UnityEvent, whose listeners added at run
// time are called in order by Invoke (nothing is set in an inspector here).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized] internal List<Delegate> m_listeners = new List<Delegate>();

        public void RemoveAllListeners() { m_listeners?.Clear(); }
        internal void Add(Delegate d) { (m_listeners ??= new List<Delegate>()).Add(d); }
        internal Delegate[] Listeners { get { return m_listeners?.ToArray() ?? new Delegate[0]; } }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { Add(call); }
        public void Invoke() { foreach (UnityAction a in Listeners) a(); }
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { Add(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in Listeners) a(arg0); }
    }
}
