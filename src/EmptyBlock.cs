using UnityEngine;

/// <summary>
/// A flat piece with nothing on it. RalvarexGenerator appends one after the level's end.
/// </summary>
public class EmptyBlock : TerrainBlock
{
}
