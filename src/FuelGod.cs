using System;
using UnityEngine;

/// <summary>
/// The menu's fuel countdown. While the tank refills, TimerText shows the time left until it is
/// full, e.g. "12:05"; with unlimited fuel or a full tank it is empty.
/// </summary>
public class FuelGod : MonoBehaviour
{
    public TextMesh TimerText;

    void OnEnable()
    {
        InvokeRepeating("Refresh", 0, 1);
    }

    void OnDisable()
    {
        CancelInvoke("Refresh");
    }

    public void Refresh()
    {
        if (PlayerProgression.UnlimitedFuel || PlayerProgression.Fuel >= PlayerProgression.MaxFuel)
        {
            TimerText.text = string.Empty;
            return;
        }

        TimeSpan time = GameInfo.TimeForFullTank - DateTime.Now;

        if (time < TimeSpan.Zero)
        {
            time = TimeSpan.Zero;
        }

        TimerText.text = string.Format("{0:D1}:{1:D2}", (int)time.TotalMinutes, time.Seconds);
    }
}
