using UnityEngine;

public class EndlessGeneratorTerrain : TerrainBlock {
	//-------- Terrain generation fields -----------
	private static int terrainWidth = 100;              // How many  points generated per frame
	[Tooltip("Terrain pitenee aina kun 100 tulee täyteen. Increase voi olla kuitenkin pienempi")]
	public int LengthIncrease;
	
	[Space(10)] public int Length	= 1000;              // How many points terrain has all together
	[Space(10)] [Range(-1,1)] public float Amplitude = 0.1f;
	[Range(0.01f,1)] public float AmplitudeMultiplier = .05f;
	public int AmplMultipDivider = 50;
	
	[Space(10)]public float Frequency = 10;				// Noise Frequency
	public float Seed = 1;								// Noise Seed
	
	public bool Used;
	
	private Vector2[] allPoints;
	private Vector2[] nextPoints = new Vector2[terrainWidth];

	private void Awake() {
		Width = Length;
		Frequency = Frequency / 10000;
	}

	//use this if you want to set the points by yourself
	public Vector2[] GetChildPoints (int count, Vector2 lastVertexPoint) {

		// Regenerates only when fewer than terrainWidth points are left. Any unread points are
		// dropped, and the new batch starts at lastVertexPoint's x and height.
		if (CountLeft < terrainWidth) {
			Width = Length;

			allPoints = new Vector2[Length];

			CountLeft = allPoints.Length;
			CurrentCount = 0;
			float multiplier = 1;
			//set the points here
			for (int i = 0; i < Length; i++) {
				// Each point's height is scaled by a factor that grows by AmplitudeMultiplier per
				// point. With 0.05, point 100 is scaled by 6, so hills grow along the batch.
				allPoints[i] = Noise(lastVertexPoint.x + i,Frequency);
				allPoints[i].y *= multiplier;
				allPoints[i].y += lastVertexPoint.y;
				multiplier += AmplitudeMultiplier;
			}

			// Each batch damps the growth. With 0.05 and a divider of 50 it becomes 0.049. The
			// divider must not be zero.
			AmplitudeMultiplier -= AmplitudeMultiplier / AmplMultipDivider;

			Length = Length + LengthIncrease;
		}
		int nextIndex = 0;
		// count must be at most terrainWidth and must stay inside allPoints. The same nextPoints
		// array is returned and overwritten on every call.
		for (int i = CurrentCount; i < CurrentCount + count; i++) {
			nextPoints[nextIndex] = allPoints[i];
			nextIndex++;
		}
		CountLeft -= count;
		CurrentCount += count;
		return nextPoints;
	}
	private Vector2 Noise(float index, float freq) {
		//for more noise, simply add them here, see perlin noise for more
		float y = Mathf.PerlinNoise((index + Seed)* freq, 0) * Amplitude;		
		return new Vector2 (index, y);
	}
}
