using UnityEngine;

/// <summary>
/// Keeps a car part from sinking through the road: a part found under the road surface is put back
/// on it. The car switches this off while it explodes, so the wreck can fall freely.
/// </summary>
public class MeshPenetration : MonoBehaviour
{
    void FixedUpdate()
    {
        RaycastHit2D[] hits = Physics2D.RaycastAll(transform.position, Vector2.up, 50f);
        for (int i = 0; i < hits.Length; i++)
        {
            if (hits[i].collider.CompareTag("terrain"))
            {
                transform.position = new Vector3(transform.position.x, hits[i].point.y, transform.position.z);
                return;
            }
        }
    }
}
