// Plain stand-ins of Unity's 2D physics: Rigidbody2D and HingeJoint2D keep their values (nothing is simulated);
// Collider2D shapes (box, circle, polygon as the bounding box of its points) answer point tests in the transform's
// local space (position, rotation and scale through the parents). Physics2D.Raycast and OverlapPoint return the
// enabled collider on an active object whose shape contains the origin point, whatever the direction.
namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }

    public class Rigidbody2D : Component
    {
        [SerializeField] RigidbodyType2D m_BodyType = RigidbodyType2D.Dynamic;
        [SerializeField] float m_Mass = 1f;
        [SerializeField] float m_GravityScale = 1f;

        public RigidbodyType2D bodyType { get { return m_BodyType; } set { m_BodyType = value; } }

        public bool isKinematic
        {
            get { return m_BodyType == RigidbodyType2D.Kinematic; }
            set { m_BodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        }

        public float mass { get { return m_Mass; } set { m_Mass = value; } }
        public float gravityScale { get { return m_GravityScale; } set { m_GravityScale = value; } }
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
    }

    public class HingeJoint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
        public Vector2 anchor;
        public Vector2 connectedAnchor;
        public bool autoConfigureConnectedAnchor = true;
        public bool enableCollision;
    }

    public class Collider2D : Behaviour
    {
        [SerializeField] bool m_IsTrigger;
        [SerializeField] Vector2 m_Offset;

        public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }
        public Vector2 offset { get { return m_Offset; } set { m_Offset = value; } }
        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

        public bool OverlapPoint(Vector2 point)
        {
            Vector3 local = transform.InverseTransformPoint(new Vector3(point.x, point.y, transform.position.z));
            return Contains(new Vector2(local.x - m_Offset.x, local.y - m_Offset.y));
        }

        // Whether a point in local space, relative to offset, lies in the shape.
        internal virtual bool Contains(Vector2 p) { return false; }

        internal static bool InBox(Vector2 p, Vector2 min, Vector2 max)
        {
            return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        [SerializeField] Vector2 m_Size = Vector2.one;

        public Vector2 size { get { return m_Size; } set { m_Size = value; } }

        internal override bool Contains(Vector2 p) { return InBox(p, m_Size * -0.5f, m_Size * 0.5f); }
    }

    public class CircleCollider2D : Collider2D
    {
        [SerializeField] float m_Radius = 0.5f;

        public float radius { get { return m_Radius; } set { m_Radius = value; } }

        internal override bool Contains(Vector2 p) { return p.x * p.x + p.y * p.y <= m_Radius * m_Radius; }
    }

    // The shape is the bounding box of points; with no points, a 1x1 box around the transform.
    public class PolygonCollider2D : Collider2D
    {
        [SerializeField] Vector2[] m_Points = new Vector2[0];

        public Vector2[] points { get { return m_Points; } set { m_Points = value ?? new Vector2[0]; } }

        internal override bool Contains(Vector2 p)
        {
            if (m_Points == null || m_Points.Length == 0) return InBox(p, new Vector2(-0.5f, -0.5f), new Vector2(0.5f, 0.5f));
            Vector2 min = m_Points[0], max = m_Points[0];
            foreach (Vector2 q in m_Points)
            {
                min = Vector2.Min(min, q);
                max = Vector2.Max(max, q);
            }
            return InBox(p, min, max);
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public Vector2 normal { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public Rigidbody2D rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }

        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity)
        {
            Collider2D c = OverlapPoint(origin);
            return c == null ? new RaycastHit2D() : new RaycastHit2D { collider = c, point = origin };
        }

        public static Collider2D OverlapPoint(Vector2 point)
        {
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
                if (c.isActiveAndEnabled && c.OverlapPoint(point)) return c;
            return null;
        }
    }
}
