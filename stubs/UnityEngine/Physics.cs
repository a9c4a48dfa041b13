// Plain stand-ins of Unity's 3D physics components Rigidbody, Collider, BoxCollider, SphereCollider and Collision:
// nothing is simulated. A rigidbody keeps its values; AddForce changes velocity as one physics step would
// (Impulse/VelocityChange at once, Force/Acceleration over Time.fixedDeltaTime) and moves nothing. Trigger and
// collision messages come from the host: go.SendMessage("OnCollisionEnter", new Collision(otherGameObject)).
namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    public class Rigidbody : Component
    {
        [SerializeField] float m_Mass = 1f;
        [SerializeField] float m_Drag;
        [SerializeField] float m_AngularDrag = 0.05f;
        [SerializeField] bool m_UseGravity = true;
        [SerializeField] bool m_IsKinematic;

        public float mass { get { return m_Mass; } set { m_Mass = value; } }
        public float drag { get { return m_Drag; } set { m_Drag = value; } }
        public float angularDrag { get { return m_AngularDrag; } set { m_AngularDrag = value; } }
        public bool useGravity { get { return m_UseGravity; } set { m_UseGravity = value; } }
        public bool isKinematic { get { return m_IsKinematic; } set { m_IsKinematic = value; } }
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (!m_IsKinematic) velocity = velocity + Change(force, mode);
        }

        public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force)
        {
            AddForce(new Vector3(x, y, z), mode);
        }

        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            if (!m_IsKinematic) angularVelocity = angularVelocity + Change(torque, mode);
        }

        // Torque about the body's own axes.
        public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            AddTorque(transform.rotation * torque, mode);
        }

        Vector3 Change(Vector3 v, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Impulse: return v / m_Mass;
                case ForceMode.VelocityChange: return v;
                case ForceMode.Acceleration: return v * Time.fixedDeltaTime;
                default: return v * (Time.fixedDeltaTime / m_Mass);
            }
        }
    }

    public class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] bool m_IsTrigger;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
    }

    public class BoxCollider : Collider
    {
        [SerializeField] Vector3 m_Center;
        [SerializeField] Vector3 m_Size = Vector3.one;

        public Vector3 center { get { return m_Center; } set { m_Center = value; } }
        public Vector3 size { get { return m_Size; } set { m_Size = value; } }
    }

    public class SphereCollider : Collider
    {
        [SerializeField] Vector3 m_Center;
        [SerializeField] float m_Radius = 0.5f;

        public Vector3 center { get { return m_Center; } set { m_Center = value; } }
        public float radius { get { return m_Radius; } set { m_Radius = value; } }
    }

    // What OnCollisionEnter receives: the other object (its collider, rigidbody and transform).
    public class Collision
    {
        public Collision() { }

        // Host API (not Unity): a collision with the given object.
        public Collision(GameObject other)
        {
            gameObject = other;
            collider = other.GetComponent<Collider>();
            rigidbody = other.GetComponent<Rigidbody>();
        }

        public GameObject gameObject { get; private set; }
        public Collider collider { get; private set; }
        public Rigidbody rigidbody { get; private set; }
        public Transform transform { get { return gameObject != null ? gameObject.transform : null; } }
        public Vector3 relativeVelocity { get; set; }
    }
}
