using UnityEngine;

/// <summary>
/// A flat piece of a boss race.
/// </summary>
public class BosspointBlock : TerrainBlock
{
}
