using UnityEngine;

/// <summary>
/// Base of the road items that are used again and again (gems, clown juice, mines, destructables,
/// road signs): the subclass moves the item ahead of the Player, and UpdatePosition sets it on the
/// road there, offset units above the surface, and makes it collectable again.
/// </summary>
public class ReusableItem : MonoBehaviour
{
    public Transform Player;

    public SpriteRenderer spriteRenderer;

    public bool collected;

    /// <summary>
    /// Height above the road surface.
    /// </summary>
    public float offset;

    public float overlapCheckRadius;

    /// <summary>
    /// As UpdatePosition, with the item's own collider off during the casts so they cannot hit it.
    /// </summary>
    public void UpdatePositionSafe()
    {
        if (collider2D != null)
        {
            collider2D.enabled = false;
        }
        UpdatePosition();
    }

    public void UpdatePosition()
    {
        PlaceOnRoad();

        collected = false;
        if (spriteRenderer != null)
        {
            spriteRenderer.enabled = true;
        }
        if (collider2D != null)
        {
            collider2D.enabled = true;
        }
    }

    /// <summary>
    /// A road above the item is found with one cast up; otherwise the nearest road below within
    /// 2000 units. With no road found the item stays where it is.
    /// </summary>
    void PlaceOnRoad()
    {
        RaycastHit2D upCast = Physics2D.Raycast(transform.position, Vector2.up);
        if (upCast.collider != null && IsRoad(upCast.collider))
        {
            transform.position = new Vector3(transform.position.x, upCast.point.y + offset, transform.position.z);
            return;
        }

        RaycastHit2D[] downCast = Physics2D.RaycastAll(transform.position, -Vector2.up, 2000);
        for (int i = 0; i < downCast.Length; i++)
        {
            if (IsRoad(downCast[i].collider))
            {
                transform.position = new Vector3(transform.position.x, downCast[i].point.y + offset, transform.position.z);
                return;
            }
        }
    }

    static bool IsRoad(Collider2D c)
    {
        return c.gameObject.name == "New Terrain2D" || c.CompareTag("terrain");
    }
}
