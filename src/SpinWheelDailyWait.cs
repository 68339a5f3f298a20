/*
 * Replaces the spin button with a countdown panel while no free spins remain. It writes the daily
 * countdown string from SpinTimeManager into six single-digit text fields. Nothing happens until
 * SpinTimeManager is ready.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class SpinWheelDailyWait : MonoBehaviour
{
    public GameObject root;
    public GameObject spinButton;

    private UnityEngine.UI.Text hours1, hours2;
    private UnityEngine.UI.Text minutes1, minutes2;
    private UnityEngine.UI.Text seconds1, seconds2;

    #region MonoBehaviour

    void Start()
    {
        // root must have children named hours1 through seconds2, each with a Text component.
        hours1 = root.transform.FindChild("hours1").GetComponent<UnityEngine.UI.Text>();
        hours2 = root.transform.FindChild("hours2").GetComponent<UnityEngine.UI.Text>();

        minutes1 = root.transform.FindChild("minutes1").GetComponent<UnityEngine.UI.Text>();
        minutes2 = root.transform.FindChild("minutes2").GetComponent<UnityEngine.UI.Text>();

        seconds1 = root.transform.FindChild("seconds1").GetComponent<UnityEngine.UI.Text>();
        seconds2 = root.transform.FindChild("seconds2").GetComponent<UnityEngine.UI.Text>();
    }

    void Update()
    {
        if(SpinWheel.Instance != null && SpinTimeManager.Instance.IsReady)
        {
            if(SpinWheel.Instance.wheelInfo.FreeSpins > 0)
            {
                if(root.activeSelf)
                {
                    root.SetActive(false);
                }

                if(!spinButton.activeSelf)
                {
                    spinButton.SetActive(true);
                }
            }
            else
            {
                if(!root.activeSelf)
                {
                    root.SetActive(true);
                }

                if(spinButton.activeSelf)
                {
                    spinButton.SetActive(false);
                }

                ParseTime();
            }
        }
    }

    private void ParseTime()
    {
        // Stays null until SpinTimeManager first formats a daily time, so the digits keep their
        // previous text until then.
        if (SpinTimeManager.Instance.DailyTimeStr == null)
        {
            return;
        }
        // Expects "HH:MM:SS" with two characters per field. For example, "07:42:05" fills the
        // fields with 0, 7, 4, 2, 0 and 5.
        string[] timeArray = Regex.Split(SpinTimeManager.Instance.DailyTimeStr, ":");
        hours1.text = timeArray[0].ToCharArray()[0].ToString();
        hours2.text = timeArray[0].ToCharArray()[1].ToString();

        minutes1.text = timeArray[1].ToCharArray()[0].ToString();
        minutes2.text = timeArray[1].ToCharArray()[1].ToString();

        seconds1.text = timeArray[2].ToCharArray()[0].ToString();
        seconds2.text = timeArray[2].ToCharArray()[1].ToString();
    }

    #endregion
}
