/*
 * Moves the logo in world space between its start position and a hide position. Each Toggle
 * animates it for three seconds, then Flag stops the motion and flips the visible flag. While
 * visible, the animation eases it toward the hide point; while hidden, back to the start.
 */
using UnityEngine;

public class LogoAnimation : MonoBehaviour
{
	public Enums.Direction StartPoint;
	
	private bool throwBack;
	private bool isAnimating;
	
	private Transform myTransform;
	
	private Vector3 startPosition;
	private Vector3 dipPosition;
	private Vector3 hidePosition;
	private Vector3 velocity = Vector3.zero;
	private Vector3 velocity2 = Vector3.zero;
	
	[Range(0.0f, 1.0f)]
	public float Slow = 0.125f;
	
	[Range(0.5f, 2.0f)]
	public float OffLap = 1;
	
	private bool visible = true;
	
	// Use this for initialization
	void Start() 
	{
		myTransform = transform; //shorthand
		
		startPosition = new Vector3(myTransform.position.x, myTransform.position.y, myTransform.position.z);
		dipPosition = new Vector3(startPosition.x, startPosition.y - OffLap, startPosition.z);
		// The hide point keeps the start x and z but fixes world y at 15.
		hidePosition = new Vector3(startPosition.x, 15, myTransform.position.z);
	}
	
	// Update is called once per frame
	void Update()
	{
		if (isAnimating) 
		{
			if (!visible) 
			{
				if (!throwBack) 
				{
					myTransform.position = Vector3.SmoothDamp(myTransform.position, dipPosition, ref velocity, Slow);
				
					if (Vector3.Distance(myTransform.position, dipPosition) < 0.1f) 
					{
						throwBack = true;
					}
				}
				else 
				{
					myTransform.position = Vector3.SmoothDamp(myTransform.position, startPosition, ref velocity2, Slow);
				}
			}
			else 
			{
				myTransform.position = Vector3.SmoothDamp(myTransform.position, hidePosition, ref velocity2, Slow);
			}
		}
	}
	
	public void Toggle()
	{
		isAnimating = true;
		throwBack = true;
		
		// The animation always lasts 3 seconds, whatever Slow is; each Toggle queues its own Flag,
		// and each Flag flips visible once.
		Invoke("Flag", 3);
	}
	
	private void Flag()
	{
		isAnimating = false;
		throwBack = false;
		
		visible = !visible;
	}
}
