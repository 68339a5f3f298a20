/*
 * Keeps its GameObject alive across scene loads unless it is created in the game scene.
 */
using UnityEngine;

public class CarDeliverer : MonoBehaviour {

	private void Awake()
	{
		if (Application.loadedLevelName != Constants.GAME_SCENE)
		{
			DontDestroyOnLoad(gameObject);
		}
		
	}
}
