using UnityEngine;

/// <summary>
/// A background layer that follows the main camera's x by Speed (0 stays put in the world, 1 moves
/// with the camera), shifted by OffSet, which RalvarexGenerator sets per checkpoint.
/// </summary>
public class ParallaxObject : MonoBehaviour
{
    public float OffSet;

    public float Speed = 0.5f;

    private float startX;

    void Start()
    {
        startX = transform.position.x;
    }

    void LateUpdate()
    {
        transform.position = new Vector3(startX + OffSet + Camera.main.transform.position.x * Speed, transform.position.y, transform.position.z);
    }
}
