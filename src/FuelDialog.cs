/*
 * Sets up the fuel dialog each time it is enabled, in one of three states. Unlimited fuel shows
 * its own content. A partly empty tank starts a once-per-second countdown to a full tank and
 * enables the ad button only when an ad is ready and the stored next-watch time has passed. A full
 * tank shows the tank-full text. When the countdown finds the tank full it stops itself and
 * re-runs the enable logic; Refresh re-runs it on demand.
 */
using UnityEngine;
using System;
using UnityEngine.Advertisements;

public class FuelDialog : MonoBehaviour 
{
	public GameObject WatchADButton;
	public GameObject UnlimitedFuelButton;
	public GameObject DeniedIcon;

	public GameObject NormalFuelContent;
	public GameObject UnlimitedFuelContent;
	public GameObject RefillFuelButton;
	
	// Use this for initialization
	void Start()
	{
		UnlimitedFuelButton.GetComponent<Button>().ComponentParameter = UnlimitedFuelButton.GetComponent<ShopItem>();
		RefillFuelButton.GetComponent<Button>().ComponentParameter = RefillFuelButton.GetComponent<ShopItem>();
	}

	private void OnEnable() 
	{
		if (PlayerProgression.UnlimitedFuel) 
		{
			UnlimitedFuelContent.SetActive(true);
			NormalFuelContent.SetActive(false);
		}
		else if (PlayerProgression.Fuel < PlayerProgression.MaxFuel) 
		{
			InvokeRepeating("SetTimer", 0, 1);
			
			DateTime nextAdWatch;
			
			// If the stored string is missing or unparsable, TryParse leaves DateTime.MinValue, so
			// the ad cooldown counts as passed.
			DateTime.TryParse(PlayerPrefs.GetString("NextAdWatch"), out nextAdWatch);
			
			if (Advertisement.isReady(null)) 
			{
				if (DateTime.Now.CompareTo(nextAdWatch) > 0) 
				{
					DeniedIcon.SetActive(false);
					WatchADButton.GetComponent<Collider2D>().enabled = true;
				}
				else
				{
					WatchADButton.GetComponent<Collider2D>().enabled = false;
					DeniedIcon.SetActive(true);
				}
			} 
			else 
			{
				WatchADButton.GetComponent<Collider2D>().enabled = false;
				DeniedIcon.SetActive(true);
			}
		}
		else
		{
			NormalFuelContent.transform.FindChild("ReFuel Time").gameObject.SetActive(false);
			NormalFuelContent.transform.FindChild("ReFuel Time Description").GetComponent<TextMesh>().text = Translatable.GetTranslation("UI.TankFull");
			WatchADButton.GetComponent<Collider2D>().enabled = false;
			DeniedIcon.SetActive(true);
		}
	}
	
	private void SetTimer() 
	{
		if (PlayerProgression.Fuel < PlayerProgression.MaxFuel) 
		{
			string timeText = string.Empty;
			TimeSpan time = GameInfo.TimeForFullTank - DateTime.Now;
			// Minutes get at least one digit and seconds two, so 4 min 7 s left shows as 4:07.
			timeText = string.Format("{0:D1}:{1:D2}", time.Minutes, time.Seconds);
			
			NormalFuelContent.transform.FindChild("ReFuel Time").gameObject.SetActive(true);
			NormalFuelContent.transform.FindChild("ReFuel Time Description").GetComponent<TextMesh>().text = Translatable.GetTranslation("UI.FuelDescription");
			NormalFuelContent.transform.FindChild("ReFuel Time").GetComponent<TextMesh>().text = timeText;
		} 
		else 
		{
			CancelInvoke("SetTimer");
			OnEnable(); //to change it to tank full
		}
	}

	public void Refresh()
	{
		OnEnable();
	}
}
