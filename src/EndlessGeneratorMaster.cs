using UnityEngine;

/// <summary>
/// The first block of an endless level. It hands out the endless road from the
/// EndlessGeneratorChild blocks under it, each child in turn for one stretch of its Length. A
/// bumpy child's stretch is announced with EndlessManager's road sign.
/// </summary>
public class EndlessGeneratorMaster : TerrainBlock
{
    private EndlessGeneratorChild[] children;

    private int current;

    /// <summary>
    /// The next count points, continuing from lastVertexPoint. The returned array is reused by the
    /// child, so it is only valid until the next call.
    /// </summary>
    public Vector2[] GetPoints(int count, Vector2 lastVertexPoint)
    {
        if (children == null)
        {
            children = GetComponentsInChildren<EndlessGeneratorChild>();
        }

        EndlessGeneratorChild child = children[current];

        // Fewer than count points left: the child starts a new stretch with this call.
        if (child.CountLeft < count && child.BumpyRoad)
        {
            EndlessManager.instance.moveBumpyRoadsign();
        }

        Vector2[] points = child.GetChildPoints(count, lastVertexPoint);
        CurrentCount += count;

        // When the child's stretch is used up, the next child makes the following one.
        if (child.CountLeft < count)
        {
            current = (current + 1) % children.Length;
        }

        return points;
    }
}
