// Unity's serialization rules for the engine stand-in: which fields are serialized, filling null ones
// as the serializer does, and Instantiate's clone of a hierarchy (copy with references remapped).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Serialization
    {
        internal static readonly Assembly Stubs = typeof(Object).Assembly;
        const BindingFlags Declared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static readonly HashSet<Type> s_core = new HashSet<Type> {
            typeof(object), typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour),
            typeof(ScriptableObject), typeof(Transform), typeof(RectTransform), typeof(GameObject) };
        static readonly Dictionary<Type, List<FieldInfo>> s_serialized = new Dictionary<Type, List<FieldInfo>>();

        internal static bool IsEngineType(Type t) => t.Assembly == Stubs;

        // Unity event types and the like: engine classes in UnityEngine/TMPro that the serializer handles.
        static bool IsEngineSerializableClass(Type t) =>
            IsEngineType(t) && t.Namespace != null && (t.Namespace.StartsWith("UnityEngine") || t.Namespace.StartsWith("TMPro"));

        internal static bool IsSerializableType(Type t, int depth = 0)
        {
            if (depth > 3) return false;
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && IsSerializableType(t.GetElementType(), depth + 1);
            // A list of lists or of arrays, and an array of lists, count as serializable here,
            // unlike Unity, whose serializer skips nested containers such as List<List<int>>,
            // List<int[]> or List<int>[].
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0], depth + 1);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.IsPointer) return false;
            if (t.IsValueType) return IsEngineType(t) || t.IsSerializable;
            if (t.IsGenericTypeDefinition) return false;
            if (t.Namespace != null && t.Namespace.StartsWith("System")) return false;
            return t.IsSerializable || IsEngineSerializableClass(t);
        }

        internal static bool IsSerializedField(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) return false;
            if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) return false;
            return IsSerializableType(f.FieldType);
        }

        /// <summary>The serialized fields of a type, base classes first, stopping at the engine base classes.</summary>
        internal static List<FieldInfo> SerializedFields(Type type)
        {
            if (s_serialized.TryGetValue(type, out var list)) return list;
            list = new List<FieldInfo>();
            var chain = new List<Type>();
            for (var t = type; t != null && !s_core.Contains(t); t = t.BaseType) chain.Insert(0, t);
            foreach (var t in chain)
                foreach (var f in t.GetFields(Declared)) if (IsSerializedField(f)) list.Add(f);
            s_serialized[type] = list;
            return list;
        }

        internal static object NewInstance(Type t)
        {
            try { return Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
        }

        /// <summary>As Unity's serializer: null serialized strings, lists, arrays and plain classes become empty.</summary>
        internal static void InitFields(object obj, int depth = 0)
        {
            if (depth > 6) return;
            foreach (var f in SerializedFields(obj.GetType()))
            {
                if (f.GetValue(obj) != null) continue;
                object v = EmptyValue(f.FieldType, depth);
                if (v != null) f.SetValue(obj, v);
            }
        }

        static object EmptyValue(Type t, int depth)
        {
            if (t == typeof(string)) return "";
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            if (t.IsValueType || typeof(Object).IsAssignableFrom(t)) return null;
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
            var o = NewInstance(t);
            InitFields(o, depth + 1);
            return o;
        }

        // ---------------- cloning ----------------

        /// <summary>Copies the state of src into dst: engine stand-in classes copy all their fields but [NonSerialized]
        /// ones, script classes their serialized fields; references into the cloned hierarchy are remapped.</summary>
        internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth = 0)
        {
            for (var t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                if (s_core.Contains(t)) continue;
                bool all = IsEngineType(t);
                foreach (var f in t.GetFields(Declared))
                {
                    if (f.IsStatic || f.IsLiteral || f.IsNotSerialized) continue;
                    if (!all && !IsSerializedField(f)) continue;
                    f.SetValue(dst, DeepCopy(f.GetValue(src), map, depth));
                }
            }
        }

        internal static object DeepCopy(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map != null && map.TryGetValue(o, out var m) ? m : o;
            var t = v.GetType();
            if (t.IsValueType || v is string || v is Delegate || v is Type) return v;
            if (depth > 8) return v;
            if (v is Array a)
            {
                if (a.Rank != 1) return a.Clone();
                var na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(DeepCopy(a.GetValue(i), map, depth + 1), i);
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                foreach (var e in (IList)v) nl.Add(DeepCopy(e, map, depth + 1));
                return nl;
            }
            if (t.IsSerializable || IsEngineSerializableClass(t))
            {
                if (t.Namespace != null && t.Namespace.StartsWith("System")) return v;
                var n = NewInstance(t);
                CopyFields(v, n, map, depth + 1);
                return n;
            }
            return v;
        }
    }

    internal static class Cloner
    {
        internal static Object Instantiate(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
        {
            if (original is null || original.m_destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                var copy = original.ShallowClone();
                Serialization.CopyFields(original, copy, null);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var clone = CloneTree(srcGo, map);
            foreach (var kv in map)
                if (kv.Key is Component sc && !(kv.Key is Transform)) Serialization.CopyFields(sc, kv.Value, map);
            clone.name = srcGo.name + "(Clone)";
            bool active = clone.m_activeSelf;
            clone.m_activeSelf = false;
            var ct = clone.transform;
            if (parent != null) { ct.m_parent = parent; parent.m_children.Add(ct); }
            if (pos.HasValue) { ct.position = pos.Value; ct.rotation = rot.Value; }
            else if (parent == null || worldStays) { ct.position = srcGo.transform.position; ct.rotation = srcGo.transform.rotation; }
            clone.m_activeSelf = active;
            if (clone.activeInHierarchy) Engine.ActivateHierarchy(clone);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name);
            go.m_activeSelf = src.m_activeSelf;
            go.tag = src.tag;
            go.layer = src.layer;
            if (src.transform is RectTransform srt)
            {
                Engine.ReplaceTransform(go);
                var rt = (RectTransform)go.transform;
                rt.m_anchorMin = srt.m_anchorMin; rt.m_anchorMax = srt.m_anchorMax; rt.m_pivot = srt.m_pivot;
                rt.m_sizeDelta = srt.m_sizeDelta; rt.m_anchoredPosition = srt.m_anchoredPosition; rt.m_z = srt.m_z;
            }
            var t = go.transform; var st = src.transform;
            t.m_localPosition = st.m_localPosition; t.m_localRotation = st.m_localRotation; t.m_localScale = st.m_localScale;
            map[src] = go;
            map[st] = t;
            foreach (var c in src.m_components)
            {
                if (c is Transform || c.m_destroyed) continue;
                var nc = Engine.Attach(go, c.GetType());
                if (c is Behaviour sb) ((Behaviour)nc).m_enabled = sb.m_enabled;
                map[c] = nc;
            }
            foreach (var ch in st.m_children)
            {
                if (ch.m_destroyed) continue;
                var cg = CloneTree(ch.gameObject, map);
                cg.transform.m_parent = t;
                t.m_children.Add(cg.transform);
            }
            return go;
        }
    }
}
