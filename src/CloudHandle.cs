/*
 * Runs once at startup: Awake shows the loading indicator when automatic sign-in applies, then
 * after 0.1 seconds FakeAwake loads translations, counts the launch, starts play services, labels
 * the connect button and the rating prompt, and destroys its own GameObject.
 */
using UnityEngine;

public class CloudHandle : MonoBehaviour {

	void Awake () 
	{
	  int lastGooglePlayState = PlayerPrefs.GetInt("Google_play_connect");
		
		// Same test as CloudDataManagerAndroid.Init: 0, which a missing key also reads as, or 2
		// means sign in automatically.
		if (lastGooglePlayState == 2 || lastGooglePlayState == 0)
		{
			CurtainPanel.instance.ToggleLoadingIndicator(true);
		}
	  base.Invoke ("FakeAwake", 0.1f);
	}

	// Late init, because Languages need to get loaded before everything else.
	void FakeAwake ()
	{
		Translatable.Init ();

		int numOfStartUps = PlayerPrefs.GetInt("NumOfStartUps", 0);
		// A missing count reads as 0, so the first launch stores 1.
		numOfStartUps++;
		PlayerPrefs.SetInt("NumOfStartUps", numOfStartUps);

	  //we should connect only automatically if player was connect last time
	  int lastGooglePlayState = PlayerPrefs.GetInt("Google_play_connect");
		
		if (lastGooglePlayState == 2 || lastGooglePlayState == 0)
	  {
			SA_Singleton<CloudPlayServices>.instance.Init(false);

			if (UIManagerMenu.instance != null && UIManagerMenu.instance.GooglePlayConnectButton != null)
		  {
		    // When signing in automatically the button offers logout; otherwise it offers login.
		    UIManagerMenu.instance.GooglePlayConnectButton.text = Translatable.GetTranslation("Facebook.Logout", false);
		  }
			Debug.Log("Set disconnect");

	  }
	  else
		{
			Debug.Log("Set connect");
			if (UIManagerMenu.instance != null && UIManagerMenu.instance.GooglePlayConnectButton != null)
			{
				UIManagerMenu.instance.GooglePlayConnectButton.text = Translatable.GetTranslation("Facebook.Login", false);
			}
		}

		UniRate.Instance.message = Translatable.GetTranslation("RatePrompt.Message", false);
		UniRate.Instance.messageTitle = Translatable.GetTranslation("RatePrompt.MessageTitle", false);
		UniRate.Instance.rateButtonLabel = Translatable.GetTranslation("RatePrompt.ButtonRate", false);
		UniRate.Instance.remindButtonLabel = Translatable.GetTranslation("RatePrompt.ButtonRemind", false);
		UniRate.Instance.cancelButtonLabel = Translatable.GetTranslation("RatePrompt.ButtonCancel", false);

		// Destroying the object ends this handler once its startup steps are done.
		Destroy(this.gameObject);
	}
}
