using UnityEngine;

/// <summary>
/// The other half of AiBossBase: finding land for the boss after a warp.
/// </summary>
public partial class AiBossBase
{
    /// <summary>
    /// Casts from hitPoint along direction. On the first terrain hit within distance, hitPoint
    /// moves to it (keeping its z) and the result is true; otherwise hitPoint is left as it was.
    /// </summary>
    bool DoRayForLand(Vector3 direction, float distance, ref Vector3 hitPoint)
    {
        RaycastHit2D[] hits = Physics2D.RaycastAll(hitPoint, direction, distance);
        for (int i = 0; i < hits.Length; i++)
        {
            if (hits[i].transform.name.Contains("Terrain"))
            {
                hitPoint = new Vector3(hits[i].point.x, hits[i].point.y, hitPoint.z);
                return true;
            }
        }
        return false;
    }
}
