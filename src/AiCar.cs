using UnityEngine;

/// <summary>
/// Drives the boss car. AiBossBase sets Direction (1 forward, -1 reverse, 0 brake) and its
/// speedMultiplier scales the wheel motors on the same object.
/// </summary>
public class AiCar : MonoBehaviour
{
    public int Direction;

    /// <summary>
    /// Motor speed at multiplier 1. Negative drives forward, as with the player's cars.
    /// </summary>
    public float Torque = -3000f;

    private WheelJoint2D[] wheelJoints;

    private AiBossBase boss;

    void Start()
    {
        wheelJoints = gameObject.GetComponents<WheelJoint2D>();
        boss = GetComponent<AiBossBase>();
    }

    void FixedUpdate()
    {
        foreach (WheelJoint2D joint in wheelJoints)
        {
            // JointMotor2D is a struct: edit the copy, then hand it back.
            JointMotor2D motor = joint.motor;
            motor.motorSpeed = Torque * boss.speedMultiplier * Direction;
            joint.motor = motor;
            joint.useMotor = Direction != 0;
        }
    }
}
