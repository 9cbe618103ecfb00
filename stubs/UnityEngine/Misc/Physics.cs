// Stand-in for the Unity engine (UnityEngine): physics components as state only. No simulation, no
// collision detection: forces change the Rigidbody's velocities (by ForceMode) and nothing integrates them;
// trigger and contact messages and wheel ground hits are supplied by the host, as Unity's physics would.
namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    public sealed partial class Rigidbody : Component
    {
        public Vector3 velocity;
        Vector3 m_AngularVelocity;
        public float mass = 1f;
        public float drag;
        public float maxAngularVelocity = 7f;

        public Vector3 angularVelocity
        {
            get { return m_AngularVelocity; }
            set { m_AngularVelocity = value.magnitude > maxAngularVelocity ? value.normalized * maxAngularVelocity : value; }
        }

        static Vector3 Change(Vector3 amount, Vector3 divisor, ForceMode mode)
        {
            float dt = Time.fixedDeltaTime;
            switch (mode)
            {
                case ForceMode.Force: return Div(amount, divisor) * dt;
                case ForceMode.Acceleration: return amount * dt;
                case ForceMode.Impulse: return Div(amount, divisor);
                default: return amount;
            }
        }
        static Vector3 Div(Vector3 a, Vector3 b) { return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z); }

        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity += Change(force, new Vector3(mass, mass, mass), mode);
        }

        public void AddTorque(Vector3 torque, ForceMode mode)
        {
            angularVelocity += Change(torque, Vector3.one, mode);
        }
    }

    public partial class PhysicMaterial : Object
    {
        public PhysicMaterial() { name = "Default"; }
    }

    public partial class Collider : Component
    {
        [SerializeField] PhysicMaterial m_Material;
        [System.NonSerialized] bool m_Instanced;

        // As in Unity, reading material gives this collider its own instance (a default one when none is set).
        public PhysicMaterial material
        {
            get
            {
                if (!m_Instanced || m_Material == null)
                {
                    string n = m_Material != null ? m_Material.name : "Default";
                    m_Material = m_Material != null ? Instantiate(m_Material) : new PhysicMaterial();
                    m_Material.name = n + " (Instance)";
                    m_Instanced = true;
                }
                return m_Material;
            }
            set { m_Material = value; m_Instanced = false; }
        }
    }

    public partial class BoxCollider : Collider { }

    public partial struct WheelFrictionCurve { }

    public partial struct WheelHit
    {
        public Collider collider { get; set; }
    }

    public sealed partial class WheelCollider : Collider
    {
        public Vector3 center;

        // Host-settable: the wheel's ground contact (null = in the air).
        public WheelHit? groundHit;

        public bool GetGroundHit(out WheelHit hit)
        {
            hit = groundHit ?? default(WheelHit);
            return groundHit.HasValue;
        }

        // The wheel's pose is its own transform's (no suspension travel or spin is simulated).
        public void GetWorldPose(out Vector3 pos, out Quaternion quat)
        {
            pos = transform.TransformPoint(center);
            quat = transform.rotation;
        }
    }
}
