/*
 * While grounded, with under 0.05 s of airtime, pushes the target along this object's down axis by
 * horizontal velocity × downForce × 0.05; for example, speed 20 gives 10.
 */
using UnityEngine;

public class DownForce : MonoBehaviour
{
    public Rigidbody2D TargetRigidbody;
    public float downForce = 10;
    // Use this for initialization
    void Start()
    {
        if (TargetRigidbody == null)
        {
            TargetRigidbody = GetComponent<Rigidbody2D>();
        }
    }
	
    void FixedUpdate()
    {
        if (!CarInfo.isAir && CarInfo.airTime < 0.05f)
        {
            float speed = TargetRigidbody.velocity.x;
            TargetRigidbody.AddForce(-transform.up * speed * downForce * 0.05f, ForceMode2D.Force);
        }
    }
}
