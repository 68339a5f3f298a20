/*
 * Anchors an object to a corner of GUICamera's viewport. The scale recorded in Awake is multiplied
 * by Scale, and the object's bounds are measured in viewport units. Its centre is then placed so
 * that the matching corner of its bounds lands on Margin. Start does this once, Update repeats it
 * every frame while Run is set, and Reposition calls Start on demand. Margin is in viewport units,
 * 0 to 1 across the screen. With neither a collider nor a renderer, width and height keep their
 * last values, which are zero at first.
 */
using System;
using UnityEngine;

public class RepositionGUI : MonoBehaviour
{
    public Enums.GUIPosition Position;
    public Vector2 Margin;
    public Camera GUICamera;
    public bool UseSprite;
    public bool Run;

    private float width, height;
    private Vector3 startPosition, endPosition;
    private Vector3 baseScale;

	private Camera currentCamera;

	#region New Screen Resolutions
	
	[Range(0, 2)]
	public float Scale = 1f;
	
	#endregion

	private SpriteRenderer spriteRenderer;

	private void Awake()
	{
		baseScale = transform.localScale;
	}

	private void Start()
	{
		// Scale applies to the scale the object woke with, so running again does not compound it;
		// 1 leaves it unchanged.
		transform.localScale = baseScale * Scale;

		// An assigned camera is kept; Camera.main is only a fallback, and the result is stored for
		// later runs.
		if(GUICamera == null)
            GUICamera = Camera.main;

        if (!UseSprite)
        {
            // Unless UseSprite is set, the 2D collider's bounds take priority over the renderer's;
            // with UseSprite, only the renderer is read.
            if (collider2D != null)
            {
                // Bounds are measured after the scale change above, so width and height already
                // include Scale.
                startPosition = GUICamera.WorldToViewportPoint(collider2D.bounds.min);
                endPosition = GUICamera.WorldToViewportPoint(collider2D.bounds.max);
            }
            else if (renderer != null)
            {
                startPosition = GUICamera.WorldToViewportPoint(renderer.bounds.min);
                endPosition = GUICamera.WorldToViewportPoint(renderer.bounds.max);
            }
        }
        else
        {
            if (renderer != null)
            {
                startPosition = GUICamera.WorldToViewportPoint(renderer.bounds.min);
                endPosition = GUICamera.WorldToViewportPoint(renderer.bounds.max);
            }
        }
		
		// Width and height are fractions of the viewport. Example: an object 2 units wide under an
		// orthographic camera that shows 10 units across gives a width of 0.2.
		width = endPosition.x - startPosition.x;
		height = endPosition.y - startPosition.y;

		// The centre is offset inward from the Margin corner by half the size. Example: TopRight,
		// Margin (1,1), size 0.2 by 0.1 puts the centre at (0.9, 0.95). The viewport z is the
		// distance in front of the camera, so the object keeps its depth.
		switch(Position)
		{
		case Enums.GUIPosition.TopLeft:
			// Margin (0, 1) with TopLeft puts the object flush against the top-left corner of the
			// view.
			transform.position = GUICamera.ViewportToWorldPoint(new Vector3(Margin.x + (width * 0.5f), Margin.y - (height * 0.5f), transform.position.z - GUICamera.transform.position.z));
			break;
		case Enums.GUIPosition.TopRight:
			transform.position = GUICamera.ViewportToWorldPoint(new Vector3(Margin.x - (width * 0.5f), Margin.y - (height * 0.5f), transform.position.z - GUICamera.transform.position.z));
			break;
		case Enums.GUIPosition.BottomLeft:
			// Margin (0, 0) with BottomLeft puts the object flush against the bottom-left corner.
			transform.position = GUICamera.ViewportToWorldPoint(new Vector3(Margin.x + (width * 0.5f), Margin.y + (height * 0.5f), transform.position.z - GUICamera.transform.position.z));
			break;
		case Enums.GUIPosition.BottomRight:
			transform.position = GUICamera.ViewportToWorldPoint(new Vector3(Margin.x - (width * 0.5f), Margin.y + (height * 0.5f), transform.position.z - GUICamera.transform.position.z));
			break;
		}
	}

	private void Update()
	{
		// Run repeats the whole Start layout every frame, including the scale.
		if(Run)
		{
			transform.localScale = baseScale * Scale;
			
			if(GUICamera == null)
				GUICamera = Camera.main;
			
	        if (!UseSprite)
	        {
	            if (collider2D != null)
	            {
	                startPosition = GUICamera.WorldToViewportPoint(collider2D.bounds.min);
	                endPosition = GUICamera.WorldToViewportPoint(collider2D.bounds.max);
	            }
	            else if (renderer != null)
	            {
	                startPosition = GUICamera.WorldToViewportPoint(renderer.bounds.min);
	                endPosition = GUICamera.WorldToViewportPoint(renderer.bounds.max);
	            }
	        }
	        else
	        {
	            if (renderer != null)
	            {
	                startPosition = GUICamera.WorldToViewportPoint(renderer.bounds.min);
	                endPosition = GUICamera.WorldToViewportPoint(renderer.bounds.max);
	            }
	        }
			
			width = endPosition.x - startPosition.x;
			height = endPosition.y - startPosition.y;
			
			switch(Position)
			{
			case Enums.GUIPosition.TopLeft:
				transform.position = GUICamera.ViewportToWorldPoint(new Vector3(Margin.x + (width * 0.5f), Margin.y - (height * 0.5f), transform.position.z - GUICamera.transform.position.z));
				break;
			case Enums.GUIPosition.TopRight:
				transform.position = GUICamera.ViewportToWorldPoint(new Vector3(Margin.x - (width * 0.5f), Margin.y - (height * 0.5f), transform.position.z - GUICamera.transform.position.z));
				break;
			case Enums.GUIPosition.BottomLeft:
				transform.position = GUICamera.ViewportToWorldPoint(new Vector3(Margin.x + (width * 0.5f), Margin.y + (height * 0.5f), transform.position.z - GUICamera.transform.position.z));
				break;
			case Enums.GUIPosition.BottomRight:
				transform.position = GUICamera.ViewportToWorldPoint(new Vector3(Margin.x - (width * 0.5f), Margin.y + (height * 0.5f), transform.position.z - GUICamera.transform.position.z));
				break;
			}
		}
	}

	/// <summary>
	/// Re-runs Start.
	/// </summary>
	public void Reposition()
	{
		// Redoes the layout with the current Position, Margin and Scale, without needing Run on
		// every frame.
		Start();
	}
}
