// Plain stand-in of Unity's GameObject (components, activation, lookup, messages)
// for running the scripts without the engine.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        internal bool m_dontDestroyOnLoad;
        string m_tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] components)
        {
            base.SetName(name);
            var t = new Transform();
            t.m_gameObject = this;
            m_components.Add(t);
            Engine.Register(this);
            foreach (var c in components) AddComponent(c);
        }

        public Transform transform => m_components.Count > 0 ? (Transform)m_components[0] : null;
        public GameObject gameObject => this;
        /// <summary>
        /// Any int is stored here, while Unity accepts only layers 0 to 31 and reports an error for
        /// any other value.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// Any non-null string is stored here, while Unity rejects a tag that is not defined in the
        /// project's tag list.
        /// </summary>
        public string tag { get { return m_tag; } set { m_tag = value ?? "Untagged"; } }
        public bool CompareTag(string t) => m_tag == t;
        public bool activeSelf => m_activeSelf;
        public bool activeInHierarchy
        {
            get
            {
                if (m_destroyed || !m_activeSelf) return false;
                var p = transform.m_parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (value == m_activeSelf || m_destroyed) return;
            bool was = activeInHierarchy;
            m_activeSelf = value;
            bool now = activeInHierarchy;
            if (!was && now) Engine.ActivateHierarchy(this);
            else if (was && !now) Engine.DeactivateHierarchy(this);
        }

        // ---- components ----
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type) => Engine.AddComponent(this, type);

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type)
        {
            foreach (var c in m_components) if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>() { var l = new List<T>(); Collect(this, typeof(T), l); return l.ToArray(); }

        static void Collect<T>(GameObject go, Type type, List<T> into)
        {
            foreach (var c in go.m_components) if (!c.m_destroyed && type.IsInstanceOfType(c)) into.Add((T)(object)c);
        }

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return null;
            var c = GetComponent(type);
            if (c != null) return c;
            foreach (var ch in transform.m_children)
            {
                if (!includeInactive && !ch.gameObject.m_activeSelf) continue;
                var r = ch.gameObject.GetComponentInChildren(type, includeInactive);
                if (r != null) return r;
            }
            return null;
        }
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) { var l = new List<T>(); CollectChildren(this, typeof(T), includeInactive, l); return l.ToArray(); }

        static void CollectChildren<T>(GameObject go, Type type, bool includeInactive, List<T> into)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            Collect(go, type, into);
            foreach (var ch in go.transform.m_children) CollectChildren(ch.gameObject, type, includeInactive, into);
        }

        public T GetComponentInParent<T>() => (T)(object)GetComponentInParent(typeof(T), false);
        public Component GetComponentInParent(Type type, bool includeInactive)
        {
            for (var t = transform; t != null; t = t.m_parent)
            {
                if (!includeInactive && !t.gameObject.activeInHierarchy) continue;
                var c = t.gameObject.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }

        // ---- messages ----
        public void SendMessage(string methodName) => Send(methodName, null, false, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => Send(methodName, value, true, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => Send(methodName, null, false, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => Send(methodName, value, true, options);
        void Send(string methodName, object value, bool withValue, SendMessageOptions options)
        {
            if (!activeInHierarchy) return;
            bool any = false;
            foreach (var c in m_components.ToArray())
                if (!c.m_destroyed && Engine.SendMessageTo(c, methodName, value, withValue)) any = true;
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // ---- find ----
        public static GameObject Find(string name)
        {
            if (name == null) return null;
            string path = name.TrimStart('/');
            bool rootOnly = name.StartsWith("/");
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash);
            foreach (var go in Engine.GameObjectsSnapshot())
            {
                if (!go.activeInHierarchy || go.name != first) continue;
                if (rootOnly && go.transform.m_parent != null) continue;
                if (slash < 0) return go;
                var t = go.transform.Find(path.Substring(slash + 1));
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        /// <summary>
        /// A tag with no match gives null here, and an empty array in FindGameObjectsWithTag,
        /// whether or not the tag is defined; Unity throws a UnityException when the tag is not
        /// defined in the project.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (var go in Engine.GameObjectsSnapshot()) if (go.activeInHierarchy && go.m_tag == tag) return go;
            return null;
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var l = new List<GameObject>();
            foreach (var go in Engine.GameObjectsSnapshot()) if (go.activeInHierarchy && go.m_tag == tag) l.Add(go);
            return l.ToArray();
        }
    }

    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
}
