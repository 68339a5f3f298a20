/*
 * Returns the tutorial to normal time once, the first time a tire, body or head enters the
 * trigger.
 */
using UnityEngine;


public class CoinTrigger : TerrainObject {
	
	bool trigged;
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if(!trigged && (other.CompareTag("front_tire") || other.CompareTag("rear_tire") || other.CompareTag("Body") || other.CompareTag("Head") ))
		{
			trigged = true;
			TutorialManager.instance.NormalTime();
		}
	}
}
