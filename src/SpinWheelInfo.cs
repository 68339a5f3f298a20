/*
 * Holds the spin wheel's free spin count, ad availability and next daily and ad times, and
 * persists them in PlayerPrefs. Setting FreeSpins or AdWatchable writes and saves at once. The two
 * time properties only change memory and are stored as round-trip strings by DailyTimeElapsed,
 * AdTimeElapsed and InitDailyTime. Read restores everything at start-up.
 */
using System;
using UnityEngine;

public class SpinWheelInfo
{
	private int freeSpins;
	private DateTime nextDailyTime;
	private DateTime nextAdTime;
	private bool adWatchable = true;
	
	public int FreeSpins {
		get { return freeSpins; }
		set { freeSpins = value; Write(); }
	}
	
	public bool AdWatchable {
		get { return adWatchable; }
		set { adWatchable = value; Write(); }
	}
	
	public DateTime NextDailyTime {
		get { return nextDailyTime; }
		set { nextDailyTime = value; }
	}

	public DateTime NextAdTime {
		get { return nextAdTime; }
		set { nextAdTime = value; }
	}

	public void Write() {
		PlayerPrefs.SetInt("freeSpins", FreeSpins);
		PlayerPrefs.SetInt("adWatchable", AdWatchable ? 1 : 0);
		PlayerPrefs.Save();
	}

	public void Read() {
		// With no saved values the player starts with one free spin and a watchable ad.
		freeSpins = PlayerPrefs.GetInt("freeSpins", 1);
		adWatchable = PlayerPrefs.GetInt("adWatchable", 1) == 1 ? true : false;
		// A missing daily time is reset to DateTime.MinValue, which is earlier than any real date.
		if (PlayerPrefs.GetString("nextDailyTime") != null && PlayerPrefs.GetString("nextDailyTime") != string.Empty) {
			nextDailyTime = DateTime.Parse(PlayerPrefs.GetString("nextDailyTime"));
		} else InitDailyTime();
		
		// A missing ad time leaves nextAdTime at its default value.
		if (PlayerPrefs.GetString("nextAdTime") != null && PlayerPrefs.GetString("nextAdTime") != string.Empty) {
			nextAdTime = DateTime.Parse(PlayerPrefs.GetString("nextAdTime"));
		} 
		
		Debug.Log("NextAdTime: " + NextAdTime + " NextDailyTime: " + NextDailyTime + " AdWatchable " + AdWatchable);
	}

	/// <summary>
	/// new DateTime() is tick 0, so adding now's ticks plus the offset yields now + timeToAdd; the
	/// result's Kind is Unspecified.
	/// </summary>
	DateTime TimeFromNow(TimeSpan timeToAdd) {
		DateTime time = SpinTimeManager.Instance.GetNowDate();
		TimeSpan now = TimeSpan.FromTicks(time.Ticks);
		return new DateTime().Add(now + timeToAdd);
	}
	
	/// <summary>
	/// Pushes the next daily spin one day ahead and schedules a reminder notification 86400 seconds
	/// out.
	/// </summary>
	public void DailyTimeElapsed() {
		nextDailyTime = TimeFromNow(TimeSpan.FromDays(1f));
		
		//schedule notification
		LocalNotificationService.Instance.ScheculeLocalNotification((int)Enums.NotificationType.SpinWheel, Constants.GAME_TITLE, "Spin the Crazy Wheel", (int)TimeSpan.FromDays(1).TotalSeconds);
		
		PlayerPrefs.SetString("nextDailyTime", nextDailyTime.ToString("o"));
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Sets the ad wait to ten minutes from now; the final Write's PlayerPrefs.Save also flushes
	/// the nextAdTime string.
	/// </summary>
	public void AdTimeElapsed(bool watchable) {
		AdWatchable = watchable;
		nextAdTime = TimeFromNow(TimeSpan.FromMinutes(10f));

		PlayerPrefs.SetString("nextAdTime", nextAdTime.ToString("o"));

		Write();
	}

	/// <summary>
	/// Stores the reset time without calling PlayerPrefs.Save.
	/// </summary>
	public void InitDailyTime() {
		nextDailyTime = DateTime.MinValue;
		PlayerPrefs.SetString("nextDailyTime", nextDailyTime.ToString("o"));
	}
}
