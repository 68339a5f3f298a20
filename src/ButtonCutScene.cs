using UnityEngine;

public class ButtonCutScene : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
		// The button stays hidden and unclickable until EnableButton runs, after 7.5 s for
		// the Prologue and 5 s otherwise.
		collider2D.enabled = false;
		GetComponent<MeshRenderer>().enabled = false;
		
		if(GameInfo.CurrentEpisodeData.Code != Enums.Episode.Prologue)
		{
			Invoke("EnableButton",5);
		}else
		{
			Invoke("EnableButton",7.5f);
		}
	}
	
	void OnMouseUpAsButton()
	{
		CurtainPanel.instance.Toggle();
		if(GameInfo.PreviousWindow == Enums.Window.EpisodeSelector)
		{
			GameInfo.NextScene = Enums.Scene.Game;
		}else
		{
			GameInfo.NextScene = Enums.Scene.Menu;
		}
		
		// The scene loads 0.75 s after the curtain toggle.
		Invoke ("LoadNextScene", 0.75f);
	}
	
	void AskForRate()
	{
		// The Prologue and Hillbilly never prompt. Other episodes prompt only if no version has been
		// rated.
		if(GameInfo.CurrentEpisodeData.Code == Enums.Episode.Prologue || GameInfo.CurrentEpisodeData.Code == Enums.Episode.Hillbilly)
		{
			return;
		}

		if (!UniRate.Instance.ratedAnyVersion) {
			UniRate.Instance.PromptIfNetworkAvailable();
		}

		Debug.Log("Ask for rate");
		Debug.Log("Open rate window");
	}

	void LoadNextScene()
	{
		if(GameInfo.NextScene == Enums.Scene.Menu)
		{
			// The rating prompt only comes on the way back to the menu.
			AskForRate();
		}
		
		Application.LoadLevel(Constants.PRELOADER_SCENE);	
	}
	
	void EnableButton()
	{
		collider2D.enabled = true;
		GetComponent<MeshRenderer>().enabled = true;
	}
}
