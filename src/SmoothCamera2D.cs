using UnityEngine;

/// <summary>
/// The game camera: follows its target smoothly, keeping its own depth. CameraZoomIn is the normal
/// close view; while it is off (the car inside a Building) the camera eases out to a wider view.
/// </summary>
public class SmoothCamera2D : MonoBehaviour
{
    public static SmoothCamera2D instance;

    public bool CameraZoomIn = true;

    public float DampTime = 0.15f;

    /// <summary>
    /// How much wider the view gets when zoomed out.
    /// </summary>
    public float ZoomOutFactor = 1.5f;

    private Transform target;

    private Vector3 velocity;

    private float zoomedInSize;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        zoomedInSize = camera.orthographicSize;
    }

    public void SetTarget(Transform target)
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

        float size = CameraZoomIn ? zoomedInSize : zoomedInSize * ZoomOutFactor;
        camera.orthographicSize = Mathf.Lerp(camera.orthographicSize, size, Time.deltaTime * 2f);
    }
}
