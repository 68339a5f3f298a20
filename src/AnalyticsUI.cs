/*
 * Sends UI analytics events through AnalyticsServices. PlayerInfo reports device details,
 * DailyChallengeClick counts a click, and PostActionWithTime reports the seconds elapsed since
 * StartUIAnalytics set launchTime.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AnalyticsUI {

	DateTime launchTime;
	
	bool running = false;
	bool notFromStart = false;
	
	private static AnalyticsUI instance = null;
	
	/// <summary>
	/// A new object replaces the cached one when the cached one is null or not running. running is
	/// set here, so the new object's launchTime keeps its default value until StartUIAnalytics
	/// runs.
	/// </summary>
	public static AnalyticsUI Instance {
		
		get{
			if(instance == null || !instance.running){
				instance = new AnalyticsUI();
                instance.running = true;
				Debug.Log("UIAnalytics created");
			}
			return instance;
		}
	}
	
	internal void NotFromStart ()
	{
		notFromStart = true;
	}
	
	/// <summary>
	/// Writes launchTime on the static instance rather than on this object; when called through
	/// Instance, the two are the same.
	/// </summary>
	public void StartUIAnalytics(){
		instance.launchTime = DateTime.UtcNow;
		running = true;
		Debug.Log("StartUIAnalytics strated and launch time set");
	}
	
	void Update(){
		
	}

	public void PlayerInfo(){
		
		AnalyticsServices analyticsServices = AnalyticsServices.Instance;
		string customEventName = "Player_Data";
		
		Dictionary<string, object> analyticsEvent = new Dictionary<string, object>();
		analyticsEvent.Add("User", SystemInfo.deviceUniqueIdentifier);
        analyticsEvent.Add("Device_OS", SystemInfo.operatingSystem);
        analyticsEvent.Add("Device_Model", SystemInfo.deviceModel);

       
		analyticsServices.CustomEvent(customEventName, analyticsEvent);
	}

	public void DailyChallengeClick(){
		AnalyticsServices analyticsServices = AnalyticsServices.Instance;
		string customEventName = "UI_Action";
		
		Dictionary<string, object> analyticsEvent = new Dictionary<string, object>();
		analyticsEvent.Add("daily_challenge_click", 1);
		analyticsServices.CustomEvent(customEventName, analyticsEvent);
	}


	public void ButtonPress(string buttonName){
	}
		

	/// <summary>
	/// Both branches send a UI_Action event keyed as actionName plus _Time, for example Shop_Time.
	/// After NotFromStart has been called, the event also carries not_from_start set to true.
	/// </summary>
	public void PostActionWithTime(string actionName){

		if(!notFromStart)
		{
			Debug.Log("From start");
			AnalyticsServices analyticsServices = AnalyticsServices.Instance;
			string customEventName = "UI_Action";
			
			Dictionary<string, object> analyticsEvent = new Dictionary<string, object>();
			analyticsEvent.Add(actionName + "_Time" , GetActionTimeInSeconds());

			analyticsServices.CustomEvent(customEventName, analyticsEvent);
		}else{
			Debug.Log("NotFRomStart");
			AnalyticsServices analyticsServices = AnalyticsServices.Instance;
			string customEventName = "UI_Action";
			
			Dictionary<string, object> analyticsEvent = new Dictionary<string, object>();
			analyticsEvent.Add(actionName + "_Time" , GetActionTimeInSeconds());
			analyticsEvent.Add("not_from_start" , notFromStart);
			
			analyticsServices.CustomEvent(customEventName, analyticsEvent);

		}

		
		
	}

	/// <summary>
	/// Elapsed UTC time since launchTime, in seconds, including the fractional part.
	/// </summary>
	public double GetActionTimeInSeconds(){
		var timeDifference = DateTime.UtcNow.Subtract(launchTime);
		return timeDifference.TotalSeconds;
	}

	

}
