/*
 * Switches camera zoom as the player passes through this trigger: entering turns zoom-in off, and
 * leaving turns it back on.
 */
using UnityEngine;

public class Building : MonoBehaviour {

	void OnTriggerExit2D(Collider2D coll)
	{
		if(coll.gameObject.CompareTag("Player"))
		{
			SmoothCamera2D.instance.CameraZoomIn = true;
		}
	}
	
	void OnTriggerEnter2D(Collider2D coll)
	{
		if(coll.gameObject.CompareTag("Player"))
		{
			SmoothCamera2D.instance.CameraZoomIn = false;
		}
	}
}
