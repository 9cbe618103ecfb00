// Stand-in for the Unity engine (UnityEngine): physics components as state only. No simulation, no
// collision detection: forces change the Rigidbody's velocities (by ForceMode) and nothing integrates them;
// trigger and contact messages and wheel ground hits are supplied by the host, as Unity's physics would.
namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
    public enum PhysicMaterialCombine { Average = 0, Minimum = 2, Multiply = 1, Maximum = 3 }

    public sealed partial class Rigidbody : Component
    {
        public Vector3 velocity;
        Vector3 m_AngularVelocity;
        public float mass = 1f;
        public float drag;
        public float angularDrag = 0.05f;
        public bool useGravity = true;
        public bool isKinematic;
        public Vector3 centerOfMass;
        // Per-axis moment of inertia used to turn torques into angular velocity.
        public Vector3 inertiaTensor = Vector3.one;
        public float maxAngularVelocity = 7f;
        bool m_Sleeping;

        public Vector3 angularVelocity
        {
            get { return m_AngularVelocity; }
            set { m_AngularVelocity = value.magnitude > maxAngularVelocity ? value.normalized * maxAngularVelocity : value; }
        }
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
        public Vector3 worldCenterOfMass { get { return transform.TransformPoint(centerOfMass); } }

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
            if (isKinematic) return;
            m_Sleeping = false;
            velocity += Change(force, new Vector3(mass, mass, mass), mode);
        }
        public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
        public void AddForce(float x, float y, float z, ForceMode mode) { AddForce(new Vector3(x, y, z), mode); }
        public void AddRelativeForce(Vector3 force) { AddForce(transform.TransformDirection(force)); }
        public void AddRelativeForce(Vector3 force, ForceMode mode) { AddForce(transform.TransformDirection(force), mode); }

        public void AddTorque(Vector3 torque) { AddTorque(torque, ForceMode.Force); }
        public void AddTorque(Vector3 torque, ForceMode mode)
        {
            if (isKinematic) return;
            m_Sleeping = false;
            angularVelocity += Change(torque, inertiaTensor, mode);
        }
        public void AddTorque(float x, float y, float z) { AddTorque(new Vector3(x, y, z)); }
        public void AddTorque(float x, float y, float z, ForceMode mode) { AddTorque(new Vector3(x, y, z), mode); }
        public void AddRelativeTorque(Vector3 torque) { AddTorque(transform.TransformDirection(torque)); }
        public void AddRelativeTorque(Vector3 torque, ForceMode mode) { AddTorque(transform.TransformDirection(torque), mode); }

        public void MovePosition(Vector3 position) { transform.position = position; }
        public void MoveRotation(Quaternion rot) { transform.rotation = rot; }
        public void Sleep() { m_Sleeping = true; velocity = Vector3.zero; m_AngularVelocity = Vector3.zero; }
        public void WakeUp() { m_Sleeping = false; }
        public bool IsSleeping() { return m_Sleeping; }
    }

    public partial class PhysicMaterial : Object
    {
        public PhysicMaterial() { name = "Default"; }
        public PhysicMaterial(string name) { this.name = name; }
        public float dynamicFriction = 0.6f;
        public float staticFriction = 0.6f;
        public float bounciness;
        public PhysicMaterialCombine frictionCombine = PhysicMaterialCombine.Average;
        public PhysicMaterialCombine bounceCombine = PhysicMaterialCombine.Average;
    }

    public partial class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        [SerializeField] PhysicMaterial m_Material;
        [System.NonSerialized] bool m_Instanced;

        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
        public PhysicMaterial sharedMaterial { get { return m_Material; } set { m_Material = value; m_Instanced = false; } }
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
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public partial class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.TransformPoint(center), new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), Mathf.Abs(size.z * s.z)));
            }
        }
    }

    public partial struct WheelFrictionCurve
    {
        public float extremumSlip { get; set; }
        public float extremumValue { get; set; }
        public float asymptoteSlip { get; set; }
        public float asymptoteValue { get; set; }
        public float stiffness { get; set; }
    }

    public partial struct WheelHit
    {
        public Collider collider { get; set; }
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public Vector3 forwardDir { get; set; }
        public Vector3 sidewaysDir { get; set; }
        public float force { get; set; }
        public float forwardSlip { get; set; }
        public float sidewaysSlip { get; set; }
    }

    public sealed partial class WheelCollider : Collider
    {
        public float motorTorque;
        public float brakeTorque;
        public float steerAngle;
        public float radius = 0.5f;
        public float mass = 20f;
        public float wheelDampingRate = 0.25f;
        public float suspensionDistance = 0.3f;
        public float forceAppPointDistance;
        public Vector3 center;
        public WheelFrictionCurve forwardFriction = new WheelFrictionCurve { extremumSlip = 0.4f, extremumValue = 1f, asymptoteSlip = 0.8f, asymptoteValue = 0.5f, stiffness = 1f };
        public WheelFrictionCurve sidewaysFriction = new WheelFrictionCurve { extremumSlip = 0.2f, extremumValue = 1f, asymptoteSlip = 0.5f, asymptoteValue = 0.75f, stiffness = 1f };

        // Host-settable: the wheel's spin (Unity computes it) and its ground contact (null = in the air).
        public float rpm;
        public WheelHit? groundHit;

        public bool isGrounded { get { return groundHit.HasValue; } }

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
