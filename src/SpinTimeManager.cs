/*
 * Runs the daily free-spin countdown and the ad cooldown once the wheel has read its saved state.
 * Each frame while no free spins remain, it measures the time left until the wheel info's next
 * daily and ad times against UTC now. It stores that time as zero-padded strings for the UI. When
 * the daily countdown reaches zero it grants one free spin, and when the ad countdown reaches zero
 * it marks the ad cooldown as elapsed.
 */
using UnityEngine;
using System;

public class SpinTimeManager : MonoBehaviour
{
    public static SpinTimeManager Instance;
    /// <summary>
    /// Set by SpinWheel after its info is read. Update does nothing before that.
    /// </summary>
    private bool ready;
    private string dailyTimeStr;
    private string adTimeStr;
    private TimeSpan adTime;

    void Awake()
    { 
        Instance = this;
    }

    void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinStarted");
    }

    #region properties

    public bool IsReady
    {
        get { return ready; }
        set { ready = value; }
    }

    #endregion

    #region methods

    private void OnSpinStarted()
    {
        // DateTime.MinValue means no daily time is set yet. A spin started in that state calls
        // DailyTimeElapsed.
        if (SpinWheel.Instance.wheelInfo.NextDailyTime == DateTime.MinValue)
        {
            SpinWheel.Instance.wheelInfo.DailyTimeElapsed();
        }
    }

    void Update()
    {
        if (SpinWheel.Instance != null && ready)
        {
            if (SpinWheel.Instance.wheelInfo.FreeSpins <= 0 && SpinWheel.Instance.wheelInfo.NextDailyTime > DateTime.MinValue)
            {
                DateTime now = GetNowDate();
                DateTime next = SpinWheel.Instance.wheelInfo.NextDailyTime;
                TimeSpan diff = next.Subtract(now);
                SetTime(diff, true);

                // At or past the deadline, one free spin is granted and the daily time is set
                // again, so the outer condition fails from the next frame on.
                if (diff.TotalSeconds <= 0)
                {
                    SpinWheel.Instance.wheelInfo.FreeSpins = 1;
                    SpinWheel.Instance.wheelInfo.InitDailyTime();
                }

                // The ad countdown is checked only inside this block, so it advances only while no
                // free spins remain.
                if (!SpinWheel.Instance.wheelInfo.AdWatchable)
                {
                    DateTime adNext = SpinWheel.Instance.wheelInfo.NextAdTime;
                    TimeSpan adDiff = adNext.Subtract(now);
                    SetTime(adDiff, false);

                    if (adDiff.TotalSeconds <= 0)
                    {
                        SpinWheel.Instance.wheelInfo.AdTimeElapsed(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Pads each field to two digits. For example, 1 h 5 min 3 s gives "01:05:03" for the daily
    /// string, and 4 min 30 s gives "04:30" for the ad string, which has no hours field.
    /// </summary>
    private void SetTime(TimeSpan timeSpan, bool daily)
    {
        string hours = string.Empty + timeSpan.Hours;
        if (timeSpan.Hours < 10)
        {
            hours = "0" + timeSpan.Hours;
        }
        else if(timeSpan.Hours <= 0)
        {
            hours = "00";
        }

        string minutes = string.Empty + timeSpan.Minutes;
        if (timeSpan.Minutes < 10)
        {
            minutes = "0" + timeSpan.Minutes;
        }
        else if(timeSpan.Minutes <= 0)
        {
            minutes = "00";
        }

        string seconds = string.Empty + timeSpan.Seconds;
        if (timeSpan.Seconds < 10)
        {
            seconds = "0" + timeSpan.Seconds;
        }
        else if(timeSpan.Seconds <= 0)
        {
            seconds = "00";
        }

        if (daily)
        {
            DailyTimeStr = hours + ":" + minutes + ":" + seconds;
        }
        else
        {
            AdTimeStr = minutes + ":" + seconds;
        }
    }

    public string DailyTimeStr
    {
        get { return dailyTimeStr; }
        set { dailyTimeStr = value; }
    }

    public string AdTimeStr
    {
        get { return adTimeStr; }
        set { adTimeStr = value; }
    }

    public TimeSpan AdTime
    {
        get { return adTime; }
        set { adTime = value; }
    }

    /// <summary>
    /// Returns UTC, so the next daily and ad times are compared as UTC values.
    /// </summary>
    public DateTime GetNowDate()
    {
        return DateTime.UtcNow;
    }

    #endregion
}
