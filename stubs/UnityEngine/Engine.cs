// Host driver of the engine stand-in (not a Unity API): runs frames, keeps the objects, runs the life cycle
// messages, coroutines, Invokes and pending destroys, so the scripts run without the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> s_objects = new List<GameObject>();
        static readonly List<Component> s_components = new List<Component>();
        static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
        static readonly List<(Object obj, double time)> s_destroys = new List<(Object, double)>();
        static bool s_inFrame;

        class InvokeEntry { public MonoBehaviour target; public string method; public double time; public float rate; }

        /// <summary>Raised every frame after Update, Invokes and coroutines, before LateUpdate.</summary>
        public static event Action Tick;
        /// <summary>Raised by Reset after every object is gone; other stand-in parts clear their state here.</summary>
        public static event Action Resetting;
        /// <summary>Exceptions thrown by scripts' messages, coroutines and Invokes (logged and swallowed, as Unity does).</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        /// <summary>Every live GameObject, in creation order (inactive ones and prefabs included).</summary>
        public static IReadOnlyList<GameObject> AllObjects => s_objects;

        // ---------------- frame loop ----------------
        public static void Frame(float dt = 1f / 60f)
        {
            if (s_inFrame) throw new InvalidOperationException("Engine.Frame called inside a frame");
            s_inFrame = true;
            try
            {
                Time.Advance(dt);
                RunStarts();
                // FixedUpdate runs exactly once per frame whatever dt is, and WaitForFixedUpdate
                // resumes right after it. Unity runs FixedUpdate zero or more times per frame,
                // once per fixed timestep (0.02 s by default).
                Broadcast("FixedUpdate");
                ResumeWaiting(typeof(WaitForFixedUpdate));
                Broadcast("Update");
                RunInvokes();
                RunCoroutines();
                try { Tick?.Invoke(); } catch (Exception e) { Report(e); }
                Broadcast("LateUpdate");
                ResumeWaiting(typeof(WaitForEndOfFrame));
                RunDestroys();
                SceneManager.ProcessPending();
            }
            finally { s_inFrame = false; }
        }
        public static void Frames(int n, float dt = 1f / 60f) { for (int i = 0; i < n; i++) Frame(dt); }
        public static void Run(float seconds, float dt = 1f / 60f)
        {
            int n = (int)Math.Ceiling(seconds / dt - 1e-4);
            Frames(Math.Max(n, 1), dt);
        }

        public static void Reset()
        {
            foreach (var go in s_objects.ToArray())
            {
                go.m_destroyed = true;
                foreach (var c in go.m_components) c.m_destroyed = true;
            }
            s_objects.Clear(); s_components.Clear(); s_coroutines.Clear(); s_invokes.Clear(); s_destroys.Clear();
            Errors.Clear();
            s_inFrame = false;
            Time.HostReset();
            Input.ResetState();
            Application.HostReset();
            SceneManager.HostReset();
            AssetBundle.UnloadAllAssetBundles(false);
            PlayerPrefs.HostReset();
            Resetting?.Invoke();
        }

        internal static void Report(Exception e)
        {
            if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
            Errors.Add(e);
            Debug.LogException(e);
        }

        // ---------------- registry ----------------
        internal static void Register(GameObject go) => s_objects.Add(go);
        internal static List<GameObject> GameObjectsSnapshot() => s_objects;
        internal static int RootIndex(Transform t)
        {
            int i = 0;
            foreach (var go in s_objects) { if (go.transform == t) return i; if (go.transform.m_parent == null) i++; }
            return -1;
        }
        internal static IEnumerable<Component> EachComponent(Type type, bool includeInactive)
        {
            foreach (var go in s_objects.ToArray())
            {
                if (go.m_destroyed || (!includeInactive && !go.activeInHierarchy)) continue;
                foreach (var c in go.m_components.ToArray()) if (!c.m_destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        // ---------------- components and life cycle ----------------
        internal static Component AddComponent(GameObject go, Type type)
        {
            if (go == null || go.m_destroyed) return null;
            if (type == typeof(Transform)) return go.transform;
            if (type == typeof(RectTransform))
            {
                if (!(go.transform is RectTransform)) ReplaceTransform(go);
                return go.transform;
            }
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (t != null && !t.IsAbstract && go.GetComponent(t) == null) AddComponent(go, t);
            var c = Attach(go, type);
            Serialization.InitFields(c);
            if (go.activeInHierarchy) Wake(c);
            return c;
        }

        internal static Component Attach(GameObject go, Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_gameObject = go;
            go.m_components.Add(c);
            s_components.Add(c);
            return c;
        }

        internal static void ReplaceTransform(GameObject go)
        {
            var old = go.transform;
            var rt = new RectTransform { m_gameObject = go };
            Vector3 lp = old.localPosition;
            rt.m_parent = old.m_parent;
            if (old.m_parent != null) old.m_parent.m_children[old.m_parent.m_children.IndexOf(old)] = rt;
            rt.m_children.AddRange(old.m_children);
            foreach (var ch in rt.m_children) ch.m_parent = rt;
            rt.localPosition = lp;
            rt.m_localRotation = old.m_localRotation;
            rt.m_localScale = old.m_localScale;
            rt.m_awoken = old.m_awoken; rt.m_live = old.m_live; rt.m_started = old.m_started;
            go.m_components[0] = rt;
            int i = s_components.IndexOf(old);
            if (i >= 0) s_components[i] = rt; else s_components.Add(rt);
            old.m_destroyed = true;
        }

        static void Wake(Component c)
        {
            if (!c.m_awoken) { c.m_awoken = true; SendMessageTo(c, "Awake"); }
            if (c.m_destroyed || !c.m_gameObject.activeInHierarchy) return;
            if (c.EnabledFlag && !c.m_live) { c.m_live = true; SendMessageTo(c, "OnEnable"); }
        }

        internal static void ActivateHierarchy(GameObject go)
        {
            foreach (var c in go.m_components.ToArray())
            {
                if (!go.activeInHierarchy) return;
                if (!c.m_destroyed) Wake(c);
            }
            foreach (var ch in go.transform.m_children.ToArray())
                if (go.activeInHierarchy && ch.gameObject.activeInHierarchy) ActivateHierarchy(ch.gameObject);
        }

        internal static void DeactivateHierarchy(GameObject go)
        {
            foreach (var c in go.m_components.ToArray())
            {
                if (c.m_destroyed) continue;
                if (c.m_live) { c.m_live = false; SendMessageTo(c, "OnDisable"); }
                if (c is MonoBehaviour mb) StopCoroutines(mb, _ => true);
            }
            foreach (var ch in go.transform.m_children.ToArray()) DeactivateHierarchy(ch.gameObject);
        }

        // ---------------- destroy ----------------
        internal static void QueueDestroy(Object obj, float t)
        {
            if (obj is null || obj.m_destroyed) return;
            s_destroys.Add((obj, Time.s_time + t));
        }

        static void RunDestroys()
        {
            while (true)
            {
                var due = s_destroys.FindAll(d => d.time <= Time.s_time + 1e-6);
                if (due.Count == 0) return;
                s_destroys.RemoveAll(d => d.time <= Time.s_time + 1e-6);
                foreach (var d in due) DestroyNow(d.obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.m_destroyed) return;
            // A Transform passed here takes its whole GameObject with it. Unity refuses to destroy
            // a Transform and logs an error instead.
            if (obj is GameObject go) DestroyGameObject(go);
            else if (obj is Transform tr) { if (tr.gameObject != null) DestroyGameObject(tr.gameObject); }
            else if (obj is Component c) DestroyComponent(c);
            else
            {
                if (obj is ScriptableObject) { SendMessageTo(obj, "OnDisable"); SendMessageTo(obj, "OnDestroy"); }
                obj.m_destroyed = true;
            }
        }

        static void DestroyGameObject(GameObject go)
        {
            if (go.activeInHierarchy) DeactivateHierarchy(go);
            var all = new List<GameObject>();
            Collect(go, all);
            foreach (var g in all)
                foreach (var c in g.m_components.ToArray())
                    if (!c.m_destroyed && c.m_awoken) SendMessageTo(c, "OnDestroy");
            var p = go.transform.m_parent;
            if (p != null) p.m_children.Remove(go.transform);
            go.transform.m_parent = null;
            foreach (var g in all)
            {
                foreach (var c in g.m_components) Forget(c);
                g.m_destroyed = true;
                s_objects.Remove(g);
            }
        }

        static void Collect(GameObject go, List<GameObject> into)
        {
            if (go.m_destroyed) return;
            into.Add(go);
            foreach (var ch in go.transform.m_children) Collect(ch.gameObject, into);
        }

        static void DestroyComponent(Component c)
        {
            if (c.m_live) { c.m_live = false; SendMessageTo(c, "OnDisable"); }
            if (c.m_awoken && !c.m_destroyed) SendMessageTo(c, "OnDestroy");
            c.m_gameObject?.m_components.Remove(c);
            Forget(c);
        }

        static void Forget(Component c)
        {
            c.m_destroyed = true;
            c.m_live = false;
            s_components.Remove(c);
            if (c is MonoBehaviour mb) { StopCoroutines(mb, _ => true); CancelInvoke(mb, null); }
        }

        // ---------------- messages ----------------
        static readonly Dictionary<(Type, string), List<MethodInfo>> s_methods = new Dictionary<(Type, string), List<MethodInfo>>();
        static readonly HashSet<Type> s_baseTypes = new HashSet<Type> { typeof(MonoBehaviour), typeof(Behaviour), typeof(Component), typeof(Object), typeof(ScriptableObject), typeof(object) };

        // Methods of that name, most-derived first, declared below the engine base classes, at any access level.
        static List<MethodInfo> Methods(Type type, string name)
        {
            if (s_methods.TryGetValue((type, name), out var list)) return list;
            list = new List<MethodInfo>();
            for (var t = type; t != null && !s_baseTypes.Contains(t); t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) list.Add(m);
            s_methods[(type, name)] = list;
            return list;
        }

        // Without a value only a parameterless method fits; with one, a one-parameter method or else a parameterless one.
        static MethodInfo Pick(List<MethodInfo> list, bool withValue)
        {
            MethodInfo none = null;
            foreach (var m in list)
            {
                int n = m.GetParameters().Length;
                if (withValue && n == 1) return m;
                if (n == 0 && none == null) none = m;
            }
            return none;
        }

        internal static bool SendMessageTo(Object target, string name) => SendMessageTo(target, name, null, false);
        internal static bool SendMessageTo(Object target, string name, object value, bool withValue)
        {
            var m = Pick(Methods(target.GetType(), name), withValue);
            if (m == null) return false;
            Call(target, m, value);
            return true;
        }

        static object Call(Object target, MethodInfo m, object value)
        {
            object result = null;
            try
            {
                var ps = m.GetParameters();
                object[] args = ps.Length == 0 ? null : new[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
                result = m.Invoke(target, args);
            }
            catch (Exception e) { Report(e); return null; }
            if (result is IEnumerator r && target is MonoBehaviour mb && !mb.m_destroyed && mb.gameObject.activeInHierarchy)
                StartCoroutine(mb, r);
            return result;
        }

        internal static object CallByName(MonoBehaviour target, string name, object value)
        {
            var m = Pick(Methods(target.GetType(), name), value != null);
            if (m == null && value == null) m = Pick(Methods(target.GetType(), name), true);
            if (m == null) { Debug.LogError("Trying to call method " + target.GetType().Name + "." + name + " which does not exist"); return null; }
            try
            {
                var ps = m.GetParameters();
                return m.Invoke(target, ps.Length == 0 ? null : new[] { value });
            }
            catch (Exception e) { Report(e); return null; }
        }

        static void Broadcast(string message)
        {
            // Components get each message in registry order, which is the order they were added; a
            // replaced Transform keeps its slot. Unity's Script Execution Order settings have no
            // counterpart here.
            foreach (var c in s_components.ToArray())
                if (c.m_live && c.m_started && !c.m_destroyed) SendMessageTo(c, message);
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 20; pass++)
            {
                var todo = s_components.FindAll(c => c.m_live && !c.m_started && !c.m_destroyed);
                if (todo.Count == 0) return;
                foreach (var c in todo)
                {
                    if (!c.m_live || c.m_started || c.m_destroyed) continue;
                    c.m_started = true;
                    SendMessageTo(c, "Start");
                }
            }
        }

        // ---------------- coroutines ----------------
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) { Debug.LogError("StartCoroutine: routine is null"); return null; }
            if (owner.m_destroyed || owner.gameObject == null || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { m_owner = owner };
            c.m_stack.Push(routine);
            s_coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            while (!c.m_done)
            {
                var top = c.m_stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e); Finish(c); return; }
                if (c.m_done) return;
                if (!more)
                {
                    c.m_stack.Pop();
                    if (c.m_stack.Count == 0) { Finish(c); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { c.m_stack.Push(nested); continue; }
                c.m_wait = y;
                c.m_yieldFrame = Time.frameCount;
                if (y is WaitForSeconds ws) c.m_until = Time.s_time + ws.m_seconds;
                return;
            }
        }

        static void Finish(Coroutine c)
        {
            c.m_done = true;
            c.m_stack.Clear();
            s_coroutines.Remove(c);
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
        {
            foreach (var c in s_coroutines.ToArray()) if (c.m_owner == (object)owner && which(c)) Finish(c);
        }

        static bool Ready(Coroutine c)
        {
            if (Time.frameCount <= c.m_yieldFrame) return false;
            switch (c.m_wait)
            {
                case WaitForEndOfFrame _: case WaitForFixedUpdate _: return false;
                case WaitForSeconds _: return Time.s_time + 1e-6 >= c.m_until;
                case Coroutine other: return other.m_done;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        static void RunCoroutines()
        {
            foreach (var c in s_coroutines.ToArray())
                if (!c.m_done && Ready(c)) { c.m_wait = null; Step(c); }
        }

        static void ResumeWaiting(Type kind)
        {
            foreach (var c in s_coroutines.ToArray())
                if (!c.m_done && c.m_wait != null && c.m_wait.GetType() == kind) { c.m_wait = null; Step(c); }
        }

        // ---------------- Invoke ----------------
        internal static void AddInvoke(MonoBehaviour target, string method, float time, float rate)
        {
            if (target.m_destroyed) return;
            s_invokes.Add(new InvokeEntry { target = target, method = method, time = Time.s_time + time, rate = rate });
        }
        internal static void CancelInvoke(MonoBehaviour target, string method) =>
            s_invokes.RemoveAll(e => e.target == (object)target && (method == null || e.method == method));

        static void RunInvokes()
        {
            var due = s_invokes.FindAll(e => e.time <= Time.s_time + 1e-6);
            due.Sort((a, b) => a.time.CompareTo(b.time));
            foreach (var e in due)
            {
                if (!s_invokes.Contains(e)) continue;
                if (e.target.m_destroyed) { s_invokes.Remove(e); continue; }
                if (e.rate < 0) s_invokes.Remove(e);
                else e.time = Math.Max(e.time + e.rate, Time.s_time + 1e-5);
                CallByName(e.target, e.method, null);
            }
        }
    }
}
