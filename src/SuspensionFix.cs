using UnityEngine;

public class SuspensionFix : MonoBehaviour {
    void LateUpdate () {
        WheelJoint2D w = GetComponent<WheelJoint2D>();
        JointSuspension2D js = w.suspension;
        Vector2 v = transform.InverseTransformDirection(w.connectedBody.transform.right);
        float angle = Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg;
        // Adding 90 keeps the suspension perpendicular to the connected body's x axis; the struct
        // copy must be assigned back.
        js.angle = angle + 90f;
        w.suspension = js;
    }
}
