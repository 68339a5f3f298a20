/*
 * Each frame sets this object's camera viewport rect to the screen area covered by drawCollider as
 * seen by the main camera, so this camera draws only inside that box. SetDrawCollider must be
 * called before the first Update. Disabling moves the object back to the origin.
 */
using UnityEngine;

public class ScrollCamera : MonoBehaviour
{
    private BoxCollider2D drawCollider;

    private void Awake()
    {
        
    }

    private void OnDisable()
    {
        transform.position = Vector3.zero;
    }

    private void Update()
    {
        Vector3 MinView = Camera.main.WorldToViewportPoint(drawCollider.bounds.min);
        Vector3 MaxView = Camera.main.WorldToViewportPoint(drawCollider.bounds.max);

        // Example: a collider spanning viewport (0.25, 0.25) to (0.75, 0.75) gives a rect at 0.25,
        // 0.25 with width and height 0.5.
        camera.rect = new Rect(MinView.x, MinView.y, MaxView.x - MinView.x, MaxView.y - MinView.y);
    }

    public void SetDrawCollider(BoxCollider2D collider)
    {
        drawCollider = collider;
    }

    public void SetDrawCollider(BoxCollider2D collider, Vector3 newPosition)
    {
        drawCollider = collider;
        transform.position = newPosition;
    }
}
