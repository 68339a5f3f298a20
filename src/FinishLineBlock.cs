using UnityEngine;

/// <summary>
/// The flat piece carrying the boss race's finish line.
/// </summary>
public class FinishLineBlock : TerrainBlock
{
}
