// Plain stand-ins of Unity's 2D physics: Rigidbody2D and HingeJoint2D keep their values (nothing is simulated);
// Collider2D shapes (box, circle, polygon as a 1x1 box) answer point tests in the transform's local space
// (position, rotation and scale through the parents). Physics2D.Raycast returns the enabled collider on an active
// object whose shape contains the origin point, whatever the direction.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        [SerializeField] bool m_IsKinematic;

        public bool isKinematic
        {
            get { return m_IsKinematic; }
            set { m_IsKinematic = value; }
        }
    }

    public class HingeJoint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
        public Vector2 anchor;
        public Vector2 connectedAnchor;
        public bool autoConfigureConnectedAnchor = true;
    }

    public class Collider2D : Behaviour
    {
        public bool OverlapPoint(Vector2 point)
        {
            Vector3 local = transform.InverseTransformPoint(new Vector3(point.x, point.y, transform.position.z));
            return Contains(new Vector2(local.x, local.y));
        }

        // Whether a point in local space lies in the shape.
        internal virtual bool Contains(Vector2 p) { return false; }

        internal static bool InBox(Vector2 p, Vector2 min, Vector2 max)
        {
            return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        [SerializeField] Vector2 m_Size = Vector2.one;

        internal override bool Contains(Vector2 p) { return InBox(p, m_Size * -0.5f, m_Size * 0.5f); }
    }

    public class CircleCollider2D : Collider2D
    {
        [SerializeField] float m_Radius = 0.5f;

        internal override bool Contains(Vector2 p) { return p.x * p.x + p.y * p.y <= m_Radius * m_Radius; }
    }

    // With no points set, the shape is a 1x1 box around the transform.
    public class PolygonCollider2D : Collider2D
    {
        internal override bool Contains(Vector2 p)
        {
            return InBox(p, new Vector2(-0.5f, -0.5f), new Vector2(0.5f, 0.5f));
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            Collider2D c = OverlapPoint(origin);
            return c == null ? new RaycastHit2D() : new RaycastHit2D { collider = c };
        }

        public static Collider2D OverlapPoint(Vector2 point)
        {
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
                if (c.isActiveAndEnabled && c.OverlapPoint(point)) return c;
            return null;
        }
    }
}
