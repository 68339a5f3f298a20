/*
 * Shares an unlocked vehicle to Facebook or Twitter, picking a picture and description for that
 * vehicle, logging a social_share analytics event and granting 10000 credits. BragVehicle posts a
 * feed and leaves the reward to FacebookShareCallBack, while the Twitter coroutine downloads the
 * picture, shares it and rewards straight away. Both paths keep the pressed button in the static
 * shareButton, use it to find and hide the enclosing FacebookShare window, then clear it. A second
 * share started before the first completes replaces the stored button.
 */
using UnityEngine;
using System;
using System.Collections;
using Parse;

public class Feisbuuk {

	public struct FacebookUser
	{
		public string Name;
		public string UserId;
	}

	static GameObject shareButton;
	static string _facebookName;

	/// <summary>
	/// Indexed in parallel with descriptions, by vehicle code minus one.
	/// </summary>
	static string[] shareImages = new string[]
	{
		"http://game-site.example/sharecars/fcr_share_clownrider.png",
		"http://game-site.example/sharecars/fcr_share_hoverpod.png",
		"http://game-site.example/sharecars/fcr_share_peacemaker.png",
		"http://game-site.example/sharecars/fcr_share_sugarjunker.png"
	};
	static string[] descriptions = new string[]{
		"Let's roll",
		"Let's roll",
		"Let's roll",
		"Let's roll"};
	

	static string url = "https://play.google.com/store?hl=en";

	public static string facebookName
	{
		get{return _facebookName;}
		set{_facebookName= value;}
	}
	
	public static bool SilentLogin{get;set;}

	public static void BragVehicle(Enums.Vehicle vehicleCode, GameObject button)
	{
		shareButton = button;
		// Vehicle codes start at 1 for the first entry, so code 3 selects index 2; codes of 0 or
		// below fall back to the first entry.
		int index = (int)vehicleCode - 1;
		if (index < 0) {
			index = 0;
		}
		string referralUrl = "http://download.game-site.example/";
		FB.Feed(
			linkCaption: "I just unlocked a new vehicle!",
			linkName: Constants.GAME_TITLE,
			picture: shareImages[index],
			link: referralUrl,
			linkDescription: descriptions[index],
			callback: FacebookShareCallBack
			);

		AnalyticsServices.Instance.CustomEvent("social_share", new System.Collections.Generic.Dictionary<string, object>(){{"facebook", 1}});
	}

	static void FacebookShareCallBack(FBResult response)
	{
		// A reply with an error, or whose text contains "cancelled", grants nothing and leaves
		// shareButton set.
		if (string.IsNullOrEmpty(response.Error) && !response.Text.Contains("cancelled")) {
			PlayerProgression.Credits += 10000;
			UIManagerMenu.instance.UpdateStats();
			BellariaUtils.SavePlayerData();
			MenuEvents.instance.PlayClickSound(Enums.UISounds.CashRegister);
			GameObject shareWindow = shareButton.transform.GetComponentInParent<FacebookShare>().gameObject;
			if (shareWindow != null) {
				UIManagerMenu.instance.HideShareWindow(shareWindow);
			}
			shareButton = null;
		}
	}

	static public IEnumerator ShareCarToTwitter(Enums.Vehicle vehicleCode, GameObject button) {
		shareButton = button;
		int index = (int)vehicleCode - 1;
		if (index < 0) {
			index = 0;
		}
		string message = "I just unlocked a new vehicle!";
		WWW www= new WWW(shareImages[index]);
		// Suspends the coroutine until the download finishes, so this method only works when
		// started as a coroutine.
		yield return www;
		// LoadImageIntoTexture replaces the size and format with those of the downloaded image, so
		// these values only seed the texture.
		Texture2D twitterImage = new Texture2D(1024,512,TextureFormat.DXT1,false);
		www.LoadImageIntoTexture(twitterImage);
		www.Dispose();
		www= null;
		MasterSharerService.ShareToTwitter(message, descriptions[index], twitterImage);
		
		AnalyticsServices.Instance.CustomEvent("social_share", new System.Collections.Generic.Dictionary<string, object>(){{"twitter", 1}});
		
		PlayerProgression.Credits += 10000;
		UIManagerMenu.instance.UpdateStats();
		BellariaUtils.SavePlayerData();
		MenuEvents.instance.PlayClickSound(Enums.UISounds.CashRegister);
		GameObject shareWindow = shareButton.transform.GetComponentInParent<FacebookShare>().gameObject;
		if (shareWindow != null) {
			UIManagerMenu.instance.HideShareWindow(shareWindow);
		}
		shareButton = null;
	}

	void PostFeed()
	{
	}


}
