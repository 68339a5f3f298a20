/*
 * Checks the car ten times a second, starting one second after Start, and the first time the car
 * passes this object's x position, makes this object the camera target.
 */
using UnityEngine;

public class BuildingInFire : MonoBehaviour {

	Transform Car{get;set;}
	
	bool cameraFocused;

	// Use this for initialization
	void Start () {
		
		Car = FindObjectOfType<Car>().transform;
		
		InvokeRepeating("CheckCarDistance",1,0.1f);
	}
	
	void CheckCarDistance()
	{
		Debug.Log((transform.position - Car.position).x);
		if(!cameraFocused)
		{
			// A negative difference means the car is to the right of this object.
			if((transform.position - Car.position).x < 0)
			{
				SmoothCamera2D.instance.SetTarget(transform);
				cameraFocused = true;
			}
		}
	}
}
