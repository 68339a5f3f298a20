using UnityEngine;

public class Hilight : MonoBehaviour 
{
	public float MinSize;
	public float MaxSize;
	
	private Vector2 startSize;
	private Vector2 endSize;
	private Vector2 velocity;
	private Vector2 velocity2;
	
	private bool shrinking = true;
	
	private TextMesh textItem;
	
	// Use this for initialization
	void Start () 
	{
		startSize = transform.localScale;
		// The shrink target is MinSize itself, the scale the turn point below checks.
		endSize = new Vector2(MinSize, MinSize);
		
		textItem = transform.GetComponentInChildren<TextMesh>();
		
		if (textItem != null) 
		{
			// Draws the child text above sibling sprites while the highlight pulses. Releasing the
			// mouse resets it.
			textItem.renderer.sortingOrder = 1;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (shrinking) 
		{
			transform.localScale = Vector2.SmoothDamp(transform.localScale, endSize, ref velocity, 0.2f);
			
			// The turn points compare x scale with MinSize + 0.01 and MaxSize - 0.01 as absolute
			// values.
			if (transform.localScale.x <= MinSize+0.01f)
				shrinking = false;
		}
		else 
		{
			transform.localScale = Vector2.SmoothDamp(transform.localScale, startSize, ref velocity2, 0.2f);

			if (transform.localScale.x >= MaxSize-0.01f)
				shrinking = true;
		}
	}
	
	void OnMouseUp()
	{
		if (textItem != null) 
		{
			textItem.renderer.sortingOrder = 0;
		}
	}
}
