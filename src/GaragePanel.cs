/*
 * Spawns the FacebookShare prefab under the current vehicle's car holder, either on demand or once
 * at start when an automatic share is pending. A static accessor finds the panel lazily.
 */
using UnityEngine;

public class GaragePanel : MonoBehaviour 
{
	private static GaragePanel _instance;
	
	public GameObject FacebookShare;
	
	public static GaragePanel instance
	{	
		get
		{
			if (_instance == null) 
				_instance = GameObject.FindObjectOfType<GaragePanel>();
			
			return _instance;
		}
	}

	// Use this for initialization
	void Start() 
	{
		if (GameInfo.AutomaticShare) 
		{
			GameInfo.AutomaticShare = false;
			InstantiateFacebookShare();
		}
	}
	
	public void InstantiateFacebookShare()
	{
		// Holder children are numbered from 1, so vehicle ID 0 maps to "Car 1".
		int index = (int) GameInfo.CurrentVehicle.GetID() + 1;
		Transform carHolder = transform.FindChild("Car Holder/Car " + index);
		
		GameObject share = Instantiate(FacebookShare, new Vector3(carHolder.position.x, 0, -3), carHolder.rotation) as GameObject;
		share.transform.parent = carHolder;
        share.name = "FacebookShare " + index;
	}
}
