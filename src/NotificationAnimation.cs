/*
 * Replays a slide-in on every enable. OnEnable pushes the object 15 units off toward StartPoint
 * and sets a target OffLap units past its resting position. Update then damps it toward that
 * target. Within 0.1 units of the target, it damps back to rest. The resting position is recorded
 * on the first enable and reused after that.
 */
using UnityEngine;

public class NotificationAnimation : MonoBehaviour 
{
	public Enums.Direction StartPoint;
	private bool throwBack;
	private bool isAnimating;
	
	private Transform myTransform;
	private Vector3 startPosition;
	private Vector3 overshootPosition;
	private Vector3 velocity;
	private Vector3 returnVelocity;

	private float distance = 15f;
	[Range(0, 1)]
	public float Slow = 0.125f;
	[Range(0.5f, 2f)]
	public float OffLap = 1f;

	private void OnEnable()
	{
		isAnimating = true;
		throwBack = false;
		myTransform = transform;
		
		// Zero stands for "not yet recorded", so later enables start from the first resting
		// position rather than from wherever the object was left.
		if(startPosition == Vector3.zero)
			startPosition = new Vector3(myTransform.position.x, myTransform.position.y, myTransform.position.z);
		
		//Animate!!!!
		switch(StartPoint)
		{
		case Enums.Direction.Left:
			// Example: Left with OffLap 1 starts 15 units left of rest and aims at rest x + 1, so
			// it travels right, passes rest by 1 unit, then comes back.
			myTransform.Translate(Vector3.right * -distance);
			overshootPosition = new Vector3(startPosition.x + OffLap, startPosition.y, startPosition.z);
			break;
		case Enums.Direction.Right:
			myTransform.Translate(Vector3.right * distance);
			overshootPosition = new Vector3(startPosition.x - OffLap, startPosition.y, startPosition.z);
			break;
		case Enums.Direction.Up:
			myTransform.Translate(Vector3.up * distance);
			overshootPosition = new Vector3(startPosition.x, startPosition.y - OffLap, startPosition.z);
			break;
		case Enums.Direction.Down:
			myTransform.Translate(Vector3.up * -distance);
			overshootPosition = new Vector3(startPosition.x, startPosition.y + OffLap, startPosition.z);
			break;
		default:
			myTransform.Translate(Vector3.up * distance);
			break;
		}
	}

	private void Update()
	{
		if(isAnimating)
		{
			if(!throwBack)
			{
				myTransform.position = Vector3.SmoothDamp(myTransform.position, overshootPosition, ref velocity, Slow);

				// The switch happens once. The return phase uses its own velocity, so it starts
				// from rest instead of carrying over the speed of the first phase.
				if(Vector3.Distance(myTransform.position, overshootPosition) < 0.1f)
					throwBack = true;
			}
			else
			{
				myTransform.position = Vector3.SmoothDamp(myTransform.position, startPosition, ref returnVelocity, Slow);
			}
		}
	}
}
