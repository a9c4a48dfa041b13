// Plain stand-in of Unity's Transform and RectTransform (hierarchy, sibling order, local/world pose)
// for running the scripts without the engine.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World = 0, Self = 1 }

    public class Transform : Component, IEnumerable
    {
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();
        internal Vector3 m_localPosition;
        internal Quaternion m_localRotation = Quaternion.identity;
        internal Vector3 m_localScale = Vector3.one;

        internal Transform() { }

        internal virtual Vector3 LocalPos { get { return m_localPosition; } set { m_localPosition = value; } }

        public Vector3 localPosition { get { return LocalPos; } set { LocalPos = value; } }
        public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = Fix(value); } }
        public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }
        public Vector3 localEulerAngles { get { return m_localRotation.eulerAngles; } set { m_localRotation = Quaternion.Euler(value); } }

        static Quaternion Fix(Quaternion q) => q.x == 0 && q.y == 0 && q.z == 0 && q.w == 0 ? Quaternion.identity : q.normalized;

        public Vector3 position
        {
            get { return m_parent == null ? LocalPos : m_parent.TransformPoint(LocalPos); }
            set { LocalPos = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
            set { m_localRotation = m_parent == null ? Fix(value) : Fix(Quaternion.Inverse(m_parent.rotation) * Fix(value)); }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 lossyScale => m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale);

        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 r = m_localRotation * Vector3.Scale(m_localScale, p) + LocalPos;
            return m_parent == null ? r : m_parent.TransformPoint(r);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (m_parent != null) p = m_parent.InverseTransformPoint(p);
            return DivScale(Quaternion.Inverse(m_localRotation) * (p - LocalPos), m_localScale);
        }
        public Vector3 TransformDirection(Vector3 d) => rotation * d;

        static Vector3 DivScale(Vector3 v, Vector3 s) => new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);

        public void Translate(Vector3 translation) => Translate(translation, Space.Self);
        public void Translate(Vector3 translation, Space relativeTo)
        {
            if (relativeTo == Space.World) position += translation;
            else position += TransformDirection(translation);
        }
        public void Rotate(Vector3 axis, float angle) => Rotate(axis, angle, Space.Self);
        public void Rotate(Vector3 axis, float angle, Space relativeTo)
        {
            if (relativeTo == Space.Self) m_localRotation = Fix(m_localRotation * Quaternion.AngleAxis(angle, axis));
            else rotation = Quaternion.AngleAxis(angle, axis) * rotation;
        }
        public void LookAt(Transform target) { if (target != null) LookAt(target.position); }
        public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
        public void LookAt(Vector3 worldPosition, Vector3 worldUp) { var d = worldPosition - position; if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, worldUp); }

        // ---- hierarchy ----
        public Transform parent { get { return m_parent; } set { SetParent(value, true); } }
        public Transform root { get { var t = this; while (t.m_parent != null) t = t.m_parent; return t; } }
        public int childCount => m_children.Count;
        /// <summary>
        /// An index out of range throws ArgumentOutOfRangeException from the child list in this
        /// stub, where Unity throws a UnityException saying the transform child is out of bounds.
        /// </summary>
        public Transform GetChild(int index) => m_children[index];

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if ((object)p == m_parent) return;
            if (p == this || (p != null && p.IsChildOf(this))) { Debug.LogError("Cannot set parent: would create a loop"); return; }
            Vector3 wp = position; Quaternion wr = rotation; Vector3 ws = lossyScale;
            bool was = gameObject.activeInHierarchy;
            if (m_parent != null) m_parent.m_children.Remove(this);
            m_parent = p;
            if (p != null) p.m_children.Add(this);
            if (worldPositionStays)
            {
                rotation = wr;
                m_localScale = p == null ? ws : DivScale(ws, p.lossyScale);
                position = wp;
            }
            bool now = gameObject.activeInHierarchy;
            if (!was && now) Engine.ActivateHierarchy(gameObject);
            else if (was && !now) Engine.DeactivateHierarchy(gameObject);
        }

        public int GetSiblingIndex() => m_parent != null ? m_parent.m_children.IndexOf(this) : Engine.RootIndex(this);
        public void SetSiblingIndex(int index)
        {
            // A root object keeps its place in this stub, so only children are reordered, while
            // Unity also moves root objects within the scene's root order.
            if (m_parent == null) return;
            var l = m_parent.m_children;
            l.Remove(this);
            if (index < 0) index = 0;
            if (index > l.Count) index = l.Count;
            l.Insert(index, this);
        }
        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        public bool IsChildOf(Transform p)
        {
            for (var t = this; t != null; t = t.m_parent) if (t == p) return true;
            return false;
        }

        public Transform Find(string n)
        {
            if (n == null) return null;
            Transform cur = this;
            foreach (var part in n.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                if (part == "..") next = cur.m_parent;
                else foreach (var c in cur.m_children) if (!c.m_destroyed && c.gameObject.name == part) { next = c; break; }
                if (next == null) return null;
                cur = next;
            }
            return cur;
        }

        // As Unity's: walks the live child list by index (children moved away during the walk are skipped over).
        public IEnumerator GetEnumerator() => new ChildEnumerator(this);

        sealed class ChildEnumerator : IEnumerator
        {
            readonly Transform m_outer;
            int m_index = -1;
            public ChildEnumerator(Transform outer) { m_outer = outer; }
            public object Current => m_outer.GetChild(m_index);
            public bool MoveNext() => ++m_index < m_outer.childCount;
            public void Reset() { m_index = -1; }
        }
    }

    public sealed class RectTransform : Transform
    {
        internal Vector2 m_anchorMin = new Vector2(0.5f, 0.5f), m_anchorMax = new Vector2(0.5f, 0.5f);
        internal Vector2 m_pivot = new Vector2(0.5f, 0.5f), m_sizeDelta = new Vector2(100f, 100f);
        internal Vector2 m_anchoredPosition;
        internal float m_z;

        // Parent rect size and pivot (zero size when the parent is no RectTransform).
        Vector2 ParentSize => m_parent is RectTransform pr ? pr.rect.size : Vector2.zero;
        Vector2 ParentPivot => m_parent is RectTransform pr ? pr.m_pivot : new Vector2(0.5f, 0.5f);
        Vector2 AnchorReference
        {
            get
            {
                Vector2 ps = ParentSize;
                Vector2 a = new Vector2(Mathf.LerpUnclamped(m_anchorMin.x, m_anchorMax.x, m_pivot.x), Mathf.LerpUnclamped(m_anchorMin.y, m_anchorMax.y, m_pivot.y));
                return Vector2.Scale(a - ParentPivot, ps);
            }
        }
        internal override Vector3 LocalPos
        {
            get { Vector2 p = AnchorReference + m_anchoredPosition; return new Vector3(p.x, p.y, m_z); }
            set { m_anchoredPosition = (Vector2)value - AnchorReference; m_z = value.z; }
        }

        public Rect rect
        {
            get
            {
                Vector2 size = m_sizeDelta + Vector2.Scale(m_anchorMax - m_anchorMin, ParentSize);
                return new Rect(-m_pivot.x * size.x, -m_pivot.y * size.y, size.x, size.y);
            }
        }
        public Vector2 sizeDelta { get { return m_sizeDelta; } set { m_sizeDelta = value; } }
        public Vector2 anchoredPosition { get { return m_anchoredPosition; } set { m_anchoredPosition = value; } }
        public Vector2 anchorMin { get { return m_anchorMin; } set { m_anchorMin = value; } }
        public Vector2 anchorMax { get { return m_anchorMax; } set { m_anchorMax = value; } }
    }
}
