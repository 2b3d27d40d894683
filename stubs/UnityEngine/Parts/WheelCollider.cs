// Stand-in for Unity's UnityEngine.WheelCollider and its value types: wheel settings kept, no simulation.
namespace UnityEngine
{
    public struct JointSpring
    {
        public float spring;
        public float damper;
        public float targetPosition;
    }

    public struct WheelFrictionCurve
    {
        public float extremumSlip { get; set; }
        public float extremumValue { get; set; }
        public float asymptoteSlip { get; set; }
        public float asymptoteValue { get; set; }
        public float stiffness { get; set; }
    }

    public struct WheelHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
    }

    public class WheelCollider : Collider
    {
        public float steerAngle { get; set; }
        public float motorTorque { get; set; }
        public float brakeTorque { get; set; }
        public float radius { get; set; } = 0.5f;
        public float mass { get; set; } = 1f;
        public float suspensionDistance { get; set; } = 0.1f;
        public Vector3 center { get; set; }
        public JointSpring suspensionSpring { get; set; }
        public WheelFrictionCurve forwardFriction { get; set; }
        public WheelFrictionCurve sidewaysFriction { get; set; }

        /// <summary>No ground is simulated, so the wheel never reports a contact.</summary>
        public bool GetGroundHit(out WheelHit hit)
        {
            hit = default;
            return false;
        }
    }
}
