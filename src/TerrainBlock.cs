using UnityEngine;

/// <summary>
/// One block of a level's road in RalvarexGenerator.BlockTypes. The generator lays the road in
/// 100-unit pieces and moves on to the next block once CurrentCount + 101 passes Width.
/// </summary>
[RequireComponent(typeof(TerrainEditor2D))]
public class TerrainBlock : MonoBehaviour
{
    /// <summary>
    /// How many points the block holds. A block with Width 0 gets exactly one piece.
    /// </summary>
    public int Width;

    /// <summary>
    /// Points of this block already laid.
    /// </summary>
    public int CurrentCount;

    public int CountLeft;
}
