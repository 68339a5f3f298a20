/*
 * Pulses this object's scale between its starting size and 0.2 larger, reversing at fixed x
 * thresholds. A child text mesh is lifted in sorting order until the object is clicked.
 */
using UnityEngine;

public class FuelNotification : MonoBehaviour 
{
	private Vector2 startSize;
	private Vector2 endSize;
	private Vector2 velocity;
	private Vector2 velocity2;
	
	private bool growing = true;
	
	private TextMesh textItem;
	
	// Use this for initialization
	void Start () 
	{
		startSize = transform.localScale;
		endSize = startSize + new Vector2(0.2f, 0.2f);
		
		textItem = transform.GetComponentInChildren<TextMesh>();
		
		if (textItem != null) 
		{
			textItem.renderer.sortingOrder = 1;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (growing) 
		{
			transform.localScale = Vector2.SmoothDamp(transform.localScale, endSize, ref velocity, 0.15f);
			
			// With the 0.9 scale that OnDisable restores, growth heads for 1.1 and turns back past
			// 1.095, then shrinks toward 0.9 and turns again below 0.95.
			if (transform.localScale.x > 1.095f)
				growing = false;
		}
		else 
		{
			transform.localScale = Vector2.SmoothDamp(transform.localScale, startSize, ref velocity2, 0.15f);

			if (transform.localScale.x < 0.95f)
				growing = true;
		}
	}
	
	void OnMouseUp()
	{
		if (textItem != null) 
		{
			textItem.renderer.sortingOrder = 0;
		}
	}
	
	private void OnDisable()
	{
		transform.localScale = new Vector3(0.9f, 0.9f, 1.0f);
	}
}
