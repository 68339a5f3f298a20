using UnityEngine;

public class FrontMostHack : MonoBehaviour 
{
	public float ZValue;
	
	Vector3 startPosition = Vector3.zero;
	bool startCaptured;
	
	void OnDisable()
	{
		transform.localPosition = startPosition;
	}
	
	public void Set(bool value)
	{
		// The start is captured on the first call only, so the raised position is never taken
		// for it, also for an object that sits at the local origin.
		if (!startCaptured)
		{
			startPosition = transform.localPosition;
			startCaptured = true;
		}

		if (value)
			transform.localPosition = new Vector3(startPosition.x, startPosition.y, ZValue);
		else
			transform.localPosition = startPosition;
	}
}
