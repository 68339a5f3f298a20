// Stand-in for the Unity engine's 2D joints (UnityEngine): Joint2D, AnchoredJoint2D, DistanceJoint2D, SpringJoint2D,
// WheelJoint2D, JointMotor2D, JointSuspension2D. They keep their settings; nothing is simulated.
namespace UnityEngine
{
    public struct JointMotor2D
    {
        public float motorSpeed { get; set; }
    }

    public struct JointSuspension2D
    {
        public float dampingRatio { get; set; }
        public float frequency { get; set; }
        public float angle { get; set; }
    }

    public class Joint2D : Behaviour
    {
        public Rigidbody2D connectedBody { get; set; }
    }

    public class AnchoredJoint2D : Joint2D
    {
    }

    public class DistanceJoint2D : AnchoredJoint2D
    {
    }

    public class SpringJoint2D : AnchoredJoint2D
    {
    }

    public class WheelJoint2D : AnchoredJoint2D
    {
        // Unity's defaults for a new wheel joint.
        public JointSuspension2D suspension { get; set; } = new JointSuspension2D { dampingRatio = 0.7f, frequency = 2f, angle = 90f };
        public bool useMotor { get; set; }
        public JointMotor2D motor { get; set; }
    }
}
