/*
 * Pulses the object's uniform scale around one along a sine wave.
 */
using UnityEngine;

public class SinScale : MonoBehaviour 
{
	public float amplitude;
	public float frequency;
	public float offset;
	
	private float lastInterval;
	
	private float timeNow;
	
	void Start()
	{
		lastInterval = Time.realtimeSinceStartup;
	}

	void OnDisable()
	{
		transform.localScale = Vector3.one;
	}
	
	void FixedUpdate()
	{
		// 6.28 is about two pi, so frequency counts cycles per second; amplitude 0.1 swings the
		// scale between 0.9 and 1.1.
		float sinFactor = amplitude * (( Mathf.Sin( 6.28f * frequency * Time.time ) ));
		transform.localScale = new Vector3( 1 + sinFactor, 1 + sinFactor, 1 + sinFactor );
	}
}
