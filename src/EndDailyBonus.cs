/*
 * Returns to the menu when a tap is released over this object's 2D collider. The tap is converted
 * to world space with the second camera in Camera.allCameras.
 */
using UnityEngine;

public class EndDailyBonus : MonoBehaviour 
{
	private bool fingerDown;
	// Use this for initialization
	void Start ()
	{
	}
	// Update is called once per frame
	void Update ()
	{
		if(Input.GetMouseButtonDown(0)){
			fingerDown = true;
		}
		
		if(fingerDown){
		}
		
		
		if(Input.GetMouseButtonUp(0))
		{
			fingerDown = false;

			Vector2 touchPoint = Input.mousePosition;
			Vector3 point3D = Camera.allCameras[1].ScreenToWorldPoint(touchPoint);
			Vector2 point2D =new Vector2(point3D.x,point3D.y);
		
			if (collider2D.OverlapPoint(point2D))
			{
				GameInfo.NextScene = Enums.Scene.Menu;
				CurtainPanel.instance.Toggle();
				// LoadMenu runs 0.75 s later, after the curtain starts. It saves player data and
				// sets the episode selector as the current window before loading the preloader
				// scene.
				GetComponent<BoxCollider2D>().enabled = false;
				Invoke ("LoadMenu", 0.75f);
			}
		}
	}    
	
	private void LoadMenu()
	{
		GameInfo.PreviousWindow = Enums.Window.Daily;
		GameInfo.CurrentWindow = Enums.Window.EpisodeSelector;
		BellariaUtils.SavePlayerData ();
		Application.LoadLevel(Constants.PRELOADER_SCENE);
	}
}
