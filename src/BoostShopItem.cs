using UnityEngine;

/// <summary>
/// Its Start and Update bodies are empty, so the component does nothing at runtime.
/// </summary>
public class BoostShopItem : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
