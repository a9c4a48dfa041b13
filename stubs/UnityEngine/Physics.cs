// Plain stand-ins of Unity's 3D physics components Rigidbody, Collider, BoxCollider, SphereCollider and Collision:
// nothing is simulated. A rigidbody keeps its values; AddForce changes velocity as one physics step would
// (Impulse at once, Force over Time.fixedDeltaTime) and moves nothing; nothing rotates. Trigger and collision
// messages come from the host: go.SendMessage("OnCollisionEnter", new Collision(otherGameObject)).
namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1 }

    public class Rigidbody : Component
    {
        [SerializeField] float m_Mass = 1f;
        [SerializeField] bool m_UseGravity = true;
        [SerializeField] bool m_IsKinematic;

        public bool useGravity { get { return m_UseGravity; } set { m_UseGravity = value; } }
        public bool isKinematic { get { return m_IsKinematic; } set { m_IsKinematic = value; } }
        public Vector3 velocity { get; set; }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (!m_IsKinematic) velocity = velocity + Change(force, mode);
        }

        // Torque about the body's own axes; with nothing rotating, no angular velocity is kept.
        public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
        }

        Vector3 Change(Vector3 v, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Impulse: return v / m_Mass;
                default: return v * (Time.fixedDeltaTime / m_Mass);
            }
        }
    }

    public class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
    }

    public class BoxCollider : Collider
    {
    }

    public class SphereCollider : Collider
    {
        [SerializeField] float m_Radius = 0.5f;

        public float radius { get { return m_Radius; } set { m_Radius = value; } }
    }

    // What OnCollisionEnter receives: the other object.
    public class Collision
    {
        // Host API (not Unity): a collision with the given object.
        public Collision(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; private set; }
    }
}
