/*
 * Hides the parent object when a mouse or touch release lands on this object's 2D collider. The
 * release point is mapped to world space by the second enabled camera, so at least two must exist.
 */
using UnityEngine;

public class DialogClose : MonoBehaviour 
{
	private bool fingerDown;
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetMouseButtonDown(0)) 
			fingerDown = true;

		if (Input.GetMouseButtonUp(0)) 
		{
			fingerDown = false;
			
			Vector2 mousePos2D = (Vector2) Input.mousePosition;
			Vector3 mouseWorldPos = Camera.allCameras[1].ScreenToWorldPoint(mousePos2D);
			Vector2 point      = new Vector2(mouseWorldPos.x, mouseWorldPos.y);

			if (collider2D.OverlapPoint(point))
				transform.parent.gameObject.SetActive(false);
		}
	}
}
