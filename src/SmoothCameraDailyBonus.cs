using UnityEngine;

/// <summary>
/// The daily challenge's camera: eases towards its target (the cannon, then the flying cannon ball,
/// then the safety net), keeping its own depth. Without a target it stays where it is.
/// </summary>
public class SmoothCameraDailyBonus : MonoBehaviour
{
    private const float DampTime = 0.2f;

    private Transform target;

    private Vector3 velocity;

    public void setNewTarget(Transform target)
    {
        this.target = target;
    }

    void LateUpdate()
    {
        if (target == null)
        {
            return;
        }

        Vector3 destination = new Vector3(target.position.x, target.position.y, transform.position.z);
        transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, DampTime);
    }
}
