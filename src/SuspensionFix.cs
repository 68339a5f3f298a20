/*
 * Each frame sets this wheel joint's suspension angle to the connected body's right direction,
 * measured in this wheel's local frame, plus 90 degrees.
 */
using UnityEngine;

public class SuspensionFix : MonoBehaviour {
    void LateUpdate () {
        WheelJoint2D joint = GetComponent<WheelJoint2D>();
        JointSuspension2D suspension = joint.suspension;
        Vector2 bodyRight = transform.InverseTransformDirection(joint.connectedBody.transform.right);
        float angle = Mathf.Atan2(bodyRight.y, bodyRight.x) * Mathf.Rad2Deg;
        suspension.angle = angle + 90f;
        joint.suspension = suspension;
    }
}
