/*
 * Slides this object in local space between its starting position and a point OffSet higher. Each
 * Toggle call flips Visible and SmoothDamp eases it there over about Slow seconds.
 */
using UnityEngine;

public class DropDown : MonoBehaviour
{
	public bool  Visible;
	public float OffSet;
	
	[Range(0.0f, 1.0f)]
	public float Slow;
	
	private bool isSliding;
	private Transform myTransform;
	
	private Vector3 startPoint;
	private Vector3 targetPosition;
	private Vector3 velocity = Vector3.zero;
	
	// Use this for initialization
	void Start() 
	{
		myTransform = transform; //shorthand
		
		this.startPoint = myTransform.localPosition;
	}
	
	// Update is called once per frame
	void Update()
	{
		if (isSliding) 
		{
			myTransform.localPosition = Vector3.SmoothDamp(myTransform.localPosition, targetPosition, ref velocity, Slow);
		}
	}
	
	public void Toggle()
	{
		Visible = !Visible;
		isSliding = true;
		
		if (Visible) 
		{
			// The raised target is built from the current position, not startPoint, so toggling on
			// mid-slide raises from wherever the object is at that moment.
			targetPosition = new Vector3(myTransform.localPosition.x, myTransform.localPosition.y + OffSet, myTransform.localPosition.z);
		} 
		else 
		{
			targetPosition = startPoint;
		}
	}
}
