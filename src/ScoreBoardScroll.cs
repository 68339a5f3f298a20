/*
 * Scrolls the scoreboard container vertically by touch drag, using MenuEvents statics shared with
 * other menu code. OnMouseDown starts a drag and seeds the previous world point, Update moves the
 * container by each frame's finger movement, and OnMouseUp ends the drag. After release, the last
 * movement carries on as decaying momentum. If the container passes the top or bottom snap point,
 * it eases back to that point.
 */
using UnityEngine;

public class ScoreBoardScroll : MonoBehaviour 
{
	public GameObject ScrollCamera;
	public GameObject ScrollContainer;
	public GameObject TopSnapPoint;
	public GameObject BottomSnapPoint;

	private float translation;
	private Vector3 topSnapVelocity;
	private Vector3 bottomSnapVelocity;
	private Transform scoreBoardTransform;
	private GameObject[] achievementButtons;

	// Use this for initialization
	void Start () 
	{
		scoreBoardTransform=ScrollContainer.transform;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(MenuEvents.IsScrolling && Input.touchCount > 0 && Input.touches[0].phase==TouchPhase.Moved)
		{
			Vector2 touchPos = Input.GetTouch(0).position;
			MenuEvents.MouseWP = Camera.main.ScreenToWorldPoint(touchPos);
			// translation survives release and serves as the momentum in later frames.
			translation=MenuEvents.MouseWP.y-MenuEvents.OldMouseWP.y;
			scoreBoardTransform.Translate(Vector2.up*translation);
			MenuEvents.OldMouseWP=MenuEvents.MouseWP;
		}
		else
		{
			// Momentum loses deltaTime per frame until it is 0.1 or less; 0.3 at 60 fps lasts
			// about 12 frames.
			if(Mathf.Abs(translation)>0.1f)
			{
				if(translation<0)
				{
					translation+=Time.deltaTime;
				}
				else if(translation>0)
				{
					translation-=Time.deltaTime;
				}

				scoreBoardTransform.Translate(Vector2.up*translation);

			}
			// Passing a snap point cancels momentum and SmoothDamps back over roughly 0.2 seconds.
			if(scoreBoardTransform.position.y > TopSnapPoint.transform.position.y)
			{
				translation=0;
				scoreBoardTransform.position=Vector3.SmoothDamp(scoreBoardTransform.position,TopSnapPoint.transform.position,ref topSnapVelocity,0.2f);
			}
			else if(scoreBoardTransform.position.y < BottomSnapPoint.transform.position.y)
			{
				translation=0;
				scoreBoardTransform.position=Vector3.SmoothDamp(scoreBoardTransform.position,BottomSnapPoint.transform.position,ref bottomSnapVelocity,0.2f);
			}
		}
	}

	void OnMouseDown()
	{
		MenuEvents.IsScrolling=true;

		Vector2 mousePos = Input.mousePosition;
		MenuEvents.MouseWP = Camera.main.ScreenToWorldPoint(mousePos);
		MenuEvents.OldMouseWP=MenuEvents.MouseWP;
	}

	void OnMouseUp()
	{
		MenuEvents.IsScrolling=false;
	}

	void OnEnable()
	{
		ScrollCamera.SetActive(true);
		// Passes the scroll camera the Drag Area collider and a point at the container's x, then
		// sets an orthographic size of 3.5.
		ScrollCamera.GetComponent<ScrollCamera>().SetDrawCollider(transform.FindChild("Drag Area").GetComponent<BoxCollider2D>(),new Vector3(ScrollContainer.transform.position.x,0,0));

		ScrollCamera.GetComponent<Camera>().orthographicSize=3.5f;
	}

	void OnDisable()
	{
		// Unity's null check is also true for a destroyed camera object.
		if(ScrollCamera!=null)
		{
			ScrollCamera.SetActive(false);
		}
	}
}
