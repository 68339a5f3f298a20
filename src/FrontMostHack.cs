using UnityEngine;

public class FrontMostHack : MonoBehaviour 
{
	public float ZValue;
	
	Vector3 startPosition = Vector3.zero;
	
	void OnDisable()
	{
		transform.localPosition = startPosition;
	}
	
	public void Set(bool value)
	{
		// Vector3.zero stands for "not captured yet", so an object that really sits at the local
		// origin gets recaptured on every call.
		if (startPosition == Vector3.zero)
			startPosition = transform.localPosition;

		if (value)
			transform.localPosition = new Vector3(startPosition.x, startPosition.y, ZValue);
		else
			transform.localPosition = startPosition;
	}
}
