/*
 * Produces Perlin-noise terrain points in chunks. When fewer than 100 prepared points remain,
 * GetChildPoints builds Length new points from the last vertex, scaling their height up along the
 * run. It then shrinks the scale step and lengthens the next batch, and each call copies count
 * points into a reused buffer.
 */
using UnityEngine;

public class EndlessGeneratorChild : TerrainBlock {
	
    [Space(10)]
	[Range(-1 , 1)]
    public float Amplitude = 0.1f;
	
    [Range(0.01f , 1)]
	public float AmplitudeMultiplier = 0.05f; //suhteita keskenään
	
	public int AmplMultipDivider = 50;
	
    [Space(10)]
	public int Length = 1000;
	[Tooltip("Terrain pitenee aina kun 100 tulee täyteen. Increase voi olla kuitenkin pienempi")]
	public int LengthIncrease;
	
    [Space(10)]
	public float Frequency = 10;
	
    public float Seed = 1;
	
	public bool Used;
	
	public bool BumpyRoad;
	
	Vector2[] allPoints;
	
	static int terrainWidth = 100;
	Vector2[] nextPoints = new Vector2[terrainWidth];
	
	void Awake () {
		Width = Length;
		// Runs once, so an inspector value of 10 becomes 0.001.
		Frequency = Frequency / 10000;
	}
	public Vector2[] GetChildPoints(int count, Vector2 lastVertexPoint)
	{	
		if(CountLeft < terrainWidth)
		{
			Width = Length;
			
			allPoints = new Vector2[Length];
			CountLeft = allPoints.Length;
			CurrentCount = 0;
			float multiplier = 1;
			
			for (int i = 0; i < Length; i++) {
				allPoints[i] = Noise(lastVertexPoint.x + i, Frequency);
				allPoints[i].y *= multiplier;
				allPoints[i].y += lastVertexPoint.y;
				// With a step of 0.05 the scale is 1 at the first point and 1.5 at index 10.
				multiplier += AmplitudeMultiplier;
			}
			
			// With a divider of 50 the step drops 2% per batch, so 0.05 becomes 0.049.
			AmplitudeMultiplier -= AmplitudeMultiplier/AmplMultipDivider;
			Length += LengthIncrease;
		}
		
		int nextIndex = 0;
		for(int i = CurrentCount;i < CurrentCount + count;i++)
		{			
			nextPoints[nextIndex] = allPoints[i];
			nextIndex++;
		}
		
		CountLeft -= count;
		CurrentCount += count;
		
		// The same buffer comes back on every call, so the next call overwrites its contents.
		return nextPoints;
	}
	
	Vector2 Noise(float index, float freq)
	{
		var y = Mathf.PerlinNoise((index + Seed) * freq, 0) * Amplitude;
		
		return new Vector2(index, y);
	}
}
