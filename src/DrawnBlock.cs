using UnityEngine;

/// <summary>
/// A hand-drawn block. Its road is the drawn point list of the TerrainEditor2D on the same
/// object, and Width is its length in units.
/// </summary>
public class DrawnBlock : TerrainBlock
{
}
