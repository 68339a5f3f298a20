using UnityEngine;

/// <summary>
/// A block of generated hills. Its points are half a unit apart, so a 100-unit piece takes 200 of
/// them and the block is Width / 2 units long.
/// </summary>
public class HillGenerator2000 : TerrainBlock
{
    public float Amplitude = 20f;

    public float Frequency = 0.02f;

    public float Seed = 1;

    void Start()
    {
        // The block's own editor tells its length in units, which GameEvents walks for a revive.
        GetComponent<TerrainEditor2D>().Width = Width / 2;
    }

    /// <summary>
    /// Hill height at point index i of this block.
    /// </summary>
    public float GetHeight(int index)
    {
        return Mathf.PerlinNoise((index * 0.5f + Seed) * Frequency, 0) * Amplitude;
    }
}
