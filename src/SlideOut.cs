/*
 * While IsSliding, moves the object each frame by Speed in CurrentDirection, and Speed grows by
 * 0.5 per second, so the object speeds up. Once the object is no longer seen by any camera while
 * sliding, it is destroyed.
 */
using UnityEngine;

public class SlideOut : MonoBehaviour
{
    public bool IsSliding;
    public float Speed;
    public Enums.Direction CurrentDirection;

    private void Update()
    {
        if (IsSliding)
        {
            // The move itself is per frame and not multiplied by deltaTime, so distance per second
            // depends on frame rate; Speed 0.1 at 60 frames per second covers 6 units per second.
            Speed += Time.deltaTime * 0.5f;
            switch (CurrentDirection)
            {
                case Enums.Direction.Left:
                    transform.Translate(Vector2.right * -1f * Speed);
                    break;
                case Enums.Direction.Right:
                    transform.Translate(Vector2.right * Speed);
                    break;
                case Enums.Direction.Down:
                    transform.Translate(Vector2.up * Speed * -1f);
                    break;
                case Enums.Direction.Up:
                    transform.Translate(Vector2.up * Speed);
                    break;
            }
        }
    }

    /// <summary>
    /// Unity calls this when the renderer is no longer seen by any camera, so the object needs a
    /// renderer for it to fire.
    /// </summary>
    private void OnBecameInvisible()
    {
        if (IsSliding)
        {
            Destroy(gameObject);
        }
    }
}
