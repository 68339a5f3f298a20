/*
 * Pins a wheel in place: after 1.5 seconds it records the local x, then each LateUpdate sets x
 * back to that value and z to -0.33 while keeping the current y.
 */
using UnityEngine;

public class WheelLocationFix : MonoBehaviour
{
	public float xPosition;
	bool positionCollected;
	public Vector3 wheelPosition;

	// Use this for initialization
	void Start ()
	{
			xPosition = transform.localPosition.x;
			Invoke("CollectWheelPosition", 1.5f);
	}

	public void CollectWheelPosition()
	{
			xPosition = transform.localPosition.x;
			positionCollected = true;
			Debug.Log("Collected");
	}
	// Update is called once per frame
	void LateUpdate ()
	{
		if(positionCollected)
		{
			wheelPosition = new Vector3(xPosition, transform.localPosition.y, -0.33f);
			transform.localPosition = wheelPosition;
		}
	}
}
