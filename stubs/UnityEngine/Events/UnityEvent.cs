// Plain stand-in of Unity's UnityEvent and UnityAction (namespace UnityEngine.Events): listeners are added in code
// (AddListener, RemoveListener) and called in the order added; Invoke calls a snapshot, so a listener may add listeners.
// As in Unity, Instantiate does not copy listeners added in code (the list is not serialized).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized] List<Delegate> m_Calls;

        List<Delegate> Calls => m_Calls ??= new List<Delegate>();

        protected void AddCall(Delegate call) { if (call != null) Calls.Add(call); }

        protected void RemoveCall(Delegate call) => Calls.RemoveAll(c => c.Equals(call));

        protected Delegate[] PrepareInvoke() => Calls.ToArray();
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => AddCall(call);

        public void Invoke()
        {
            foreach (var call in PrepareInvoke()) ((UnityAction)call)();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => AddCall(call);

        public void RemoveListener(UnityAction<T0> call) => RemoveCall(call);

        public void Invoke(T0 arg0)
        {
            foreach (var call in PrepareInvoke()) ((UnityAction<T0>)call)(arg0);
        }
    }
}
