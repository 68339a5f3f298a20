/*
 * Each frame, chooses what the spin wheel's action area shows. It shows the spin button while free
 * spins remain or the wheel turns, the watch-ad button when an ad is allowed, and otherwise a
 * countdown to the next ad. Reveals are delayed by waitTime, which a stopped spin sets to 1.5
 * seconds. A finished noSkipAd ad grants one free spin and starts the ten-minute wait through
 * AdTimeElapsed(false).
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine.Advertisements;

public class WatchAdButton : MonoBehaviour {

	public GameObject buttonRoot;
	public GameObject timeRoot;
	public GameObject adDenied;
	
	public GameObject spinButton;
	public GameObject spinBubble;
	public GameObject spinBubble1;
	
	public Image spinIcon;
	
	public SpinWheelEndDialog endDialog;
	
	Text minutes1;
	Text minutes2;
	Text seconds1;
	Text seconds2;
	
	public bool debug;

	float waitTime = 0;
	bool buttonShown;

	static System.Action<ShowResult> uf;
	
	// Use this for initialization
	void Start () {
		minutes1 = timeRoot.transform.FindChild("minutes1").GetComponent<Text>();
		minutes2 = timeRoot.transform.FindChild("minutes2").GetComponent<Text>();
		seconds1 = timeRoot.transform.FindChild("seconds1").GetComponent<Text>();
		seconds2 = timeRoot.transform.FindChild("seconds2").GetComponent<Text>();
		NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinStopped");
	}
	
	void OnSpinStopped() {
		waitTime = 1.5f;
	}
	
	// Update is called once per frame
	void Update () {
		// Nothing changes until both the wheel and the time manager exist and are ready.
		if (SpinWheel.Instance != null && SpinTimeManager.Instance.IsReady) {
			if (SpinWheel.Instance.wheelInfo.FreeSpins > 0 || SpinWheel.Instance.IsSpinning()) {
				if (buttonRoot.activeSelf) buttonRoot.SetActive(false);
				if (timeRoot.activeSelf) timeRoot.SetActive(false);
				if (!SpinWheel.Instance.IsSpinning() && !spinButton.activeSelf) spinButton.SetActive(true);
				if (SpinWheel.Instance.IsSpinning() && spinButton.activeSelf) spinButton.SetActive(false);
				buttonShown = false;
			} else if (SpinWheel.Instance.wheelInfo.AdWatchable) {
				// If the ad button was hidden, buttonShown is cleared so the reveal delay runs
				// again.
				if (!buttonRoot.activeSelf) buttonShown = false;
				if (!buttonShown) ShowButton(buttonRoot);
				if (timeRoot.activeSelf) timeRoot.SetActive(false);
			} else {
				if (!buttonShown) ShowButton(timeRoot);
				if (buttonRoot.activeSelf) buttonRoot.SetActive(false);

				//Update timer
				ParseTime();
			}
		}
	}
	
	/// <summary>
	/// Counts waitTime down by frame time and reveals the button once it reaches zero, then resets
	/// the delay to 1 second for the next reveal and hides the spin button.
	/// </summary>
	void ShowButton(GameObject button) {
		waitTime -= Time.deltaTime;
		if (waitTime <= 0) {
			waitTime = 1f;
			buttonShown = true;
			button.SetActive(true);
			spinButton.SetActive(false);
		}
	}
	
	/// <summary>
	/// Expects AdTimeStr as two-digit minutes and seconds: "09:41" puts 0 and 9 in the minute
	/// digits, and 4 and 1 in the second digits.
	/// </summary>
	void ParseTime() {
		if (SpinTimeManager.Instance.AdTimeStr == null) return;
		
		string[] split = Regex.Split(SpinTimeManager.Instance.AdTimeStr, ":");
		
		minutes1.text = split[0].ToCharArray()[0].ToString();
		minutes2.text = split[0].ToCharArray()[1].ToString();
		seconds1.text = split[1].ToCharArray()[0].ToString();
		seconds2.text = split[1].ToCharArray()[1].ToString();
	}
	
	public void WatchAdClicked() {
		NotificationCenter.DefaultCenter.PostNotification(this, "OnWatchAdClicked");
		// In the editor the spin is granted at once without showing an ad.
		if (Application.isEditor) {
			SpinWheel.Instance.wheelInfo.FreeSpins = 1;
			SpinWheel.Instance.wheelInfo.AdTimeElapsed(false);
		} else {
			DateTime nextStoreRewardAd;
			// If parsing fails, nextStoreRewardAd stays DateTime.MinValue, so any current time
			// passes the check below.
			DateTime.TryParse(PlayerPrefs.GetString("NextStoreRewardAd"), out nextStoreRewardAd); 
			
			if (Advertisement.isReady("noSkipAd")) {
				DateTime now = DateTime.Now;
				
				// The ad is shown only when the placement is ready and the stored reward time has
				// passed.
				if (now.CompareTo(nextStoreRewardAd) > 0) {
					Debug.Log("Trying to show add!");
					var options = new ShowOptions {
					  pause = true,
					  resultCallback = result => {
					    Debug.Log("Unity ad result: " + result.ToString());
						// Only a watched ad gives the spin and starts the wait.
						if (result != ShowResult.Finished) return;
						SpinWheel.Instance.wheelInfo.FreeSpins = 1;
						SpinWheel.Instance.wheelInfo.AdTimeElapsed(false);
					  }
					};
					Advertisement.Show("noSkipAd", options);
				}
			}
		}
		
	}
}
