/*
 * Places the object at local x -100 and waits half a second. FixedUpdate then eases x toward 0
 * over about a second and disables this component once x passes -1.
 */
using UnityEngine;

public class MapSlider : MonoBehaviour
{
	private Transform myTransform;
	private float xVelocity;
	private Vector2 velocity; //not being used
	
	private bool sliding;
	
	void Start()
	{
		myTransform = transform;
		myTransform.localPosition = new Vector3(-100, myTransform.localPosition.y, myTransform.localPosition.z);
		
		Invoke("ShortPause", 0.5f);
	}
	
	void FixedUpdate()
	{
		if (myTransform.localPosition.x < -1 && sliding) 
		{
			float x = Mathf.SmoothDamp(myTransform.localPosition.x, 0, ref xVelocity, 1.0f);
			myTransform.localPosition = new Vector3(x, myTransform.localPosition.y, myTransform.localPosition.z);
		}
		else if (sliding)
		{
			enabled = false;
		}
	}
	
	private void ShortPause() { sliding = true; }
}
