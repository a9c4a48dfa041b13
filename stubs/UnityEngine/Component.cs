// Plain stand-in of Unity's Component, Behaviour and MonoBehaviour (life cycle state, coroutines,
// Invoke, messages) for running the scripts without the engine.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_gameObject;
        internal bool m_awoken, m_live, m_started;

        public GameObject gameObject => m_gameObject;
        public Transform transform => m_gameObject?.transform;
        public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }
        internal override string GetName() => m_gameObject != null ? m_gameObject.name : base.GetName();
        internal override void SetName(string v) { if (m_gameObject != null) m_gameObject.name = v; else base.SetName(v); }
        internal virtual bool EnabledFlag => true;

        public bool CompareTag(string t) => m_gameObject.CompareTag(t);
        public T GetComponent<T>() => m_gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => m_gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => m_gameObject.GetComponentInChildren<T>();
        public T GetComponentInChildren<T>(bool includeInactive) => m_gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>() => m_gameObject.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => m_gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => m_gameObject.GetComponentInParent<T>();

        public void SendMessage(string methodName) => m_gameObject.SendMessage(methodName);
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;
        internal override bool EnabledFlag => m_enabled;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (value == m_enabled) return;
                m_enabled = value;
                if (m_destroyed || m_gameObject == null || !m_awoken || !m_gameObject.activeInHierarchy) return;
                if (value && !m_live) { m_live = true; Engine.SendMessageTo(this, "OnEnable"); }
                else if (!value && m_live) { m_live = false; Engine.SendMessageTo(this, "OnDisable"); }
            }
        }
        public bool isActiveAndEnabled => m_enabled && m_gameObject != null && m_gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var r = Engine.CallByName(this, methodName, value) as IEnumerator;
            if (r == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            return Engine.StartCoroutine(this, r);
        }
        /// <summary>
        /// Only this overload exists here. Unity's StopCoroutine also accepts the IEnumerator or
        /// the method name that started the routine.
        /// </summary>
        public void StopCoroutine(Coroutine routine) => Engine.StopCoroutines(this, c => c == routine);
        public void StopAllCoroutines() => Engine.StopCoroutines(this, c => true);

        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddInvoke(this, methodName, time, repeatRate);
        /// <summary>
        /// Unity's CancelInvoke(string) overload, which cancels only one method's Invokes, has no
        /// counterpart here.
        /// </summary>
        public void CancelInvoke() => Engine.CancelInvoke(this, null);

        public static void print(object message) => Debug.Log(message);
    }
}
