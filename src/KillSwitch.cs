/*
 * Kills the player when their car lingers in this trigger. The first qualifying contact arms a
 * flag and starts a delayed check. Leaving the trigger clears the flag. The player dies only if
 * the flag is still set when the delay ends.
 */
using UnityEngine;
using System.Collections;

public class KillSwitch : MonoBehaviour 
{
	private bool inDeadZone = false;
	public float dyingDelay = 1f;
	
	void OnTriggerStay2D(Collider2D other)	{
		// Colliders whose parent is tagged shipment neither arm nor clear the zone, and the flag
		// stops repeated stay events from starting extra coroutines.
		if (other.transform.root.tag == "Car Container" && inDeadZone == false && other.transform.parent.tag != "shipment") {
            inDeadZone = true;
            StartCoroutine(waitToDie(dyingDelay));
        }
	}
	
	void OnTriggerExit2D(Collider2D other) {		
		if (other.transform.root.tag == "Car Container" && inDeadZone == true && other.transform.parent.tag != "shipment") {
			inDeadZone = false;
		}
	}
	
	IEnumerator waitToDie(float seconds) {
		yield return new WaitForSeconds(seconds);
		if(inDeadZone) {
			gameObject.SetActive(false);
			Dude.instance.Die(Enums.DeathType.Explode);
		}
	}
}
