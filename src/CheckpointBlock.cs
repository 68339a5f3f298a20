using UnityEngine;

/// <summary>
/// The flat piece carrying the level's Checkpoint, which ends the run.
/// </summary>
public class CheckpointBlock : TerrainBlock
{
}
