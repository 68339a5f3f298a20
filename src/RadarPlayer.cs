/*
 * Each unpaused frame shows exactly one of three radar player icons: the dead icon once the player
 * has died, the red icon while the active torch is close behind, otherwise the normal icon.
 */
using UnityEngine;

public class RadarPlayer : MonoBehaviour 
{
	public GameObject TorchIcon;
	public GameObject NormalPlayerIcon;
	public GameObject RedPlayerIcon;
	public GameObject DeadPlayerIcon;

	// Update is called once per frame
	void Update () {
		if(!GameManager.IsPaused)
		{
			// The icon turns red when the torch is within 0.5 local units of the player icon or
			// past it. For example, a torch at 0.6 and a player at 1.0 gives 1.1 > 1.0.
			if(TorchIcon.transform.localPosition.x+0.5f>transform.localPosition.x && !GameManager.IsDead && TorchIcon.activeSelf)
			{
				NormalPlayerIcon.SetActive(false);
				RedPlayerIcon.SetActive(true);
				DeadPlayerIcon.SetActive(false);
			}
			else if(!GameManager.IsDead)
			{
				NormalPlayerIcon.SetActive(true);
				RedPlayerIcon.SetActive(false);
				DeadPlayerIcon.SetActive(false);
			}
			else
			{
				NormalPlayerIcon.SetActive(false);
				RedPlayerIcon.SetActive(false);
				DeadPlayerIcon.SetActive(true);
			}
		}
	}
}
