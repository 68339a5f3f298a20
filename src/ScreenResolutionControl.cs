/*
 * At Start, rounds the screen's aspect ratio to one decimal. For three ratios it moves the objects
 * named Gas and Break to mirrored x positions, keeping their y and z. Any other ratio leaves them
 * where they are. The static flag becomes true on the first Start and stays true for the rest of
 * the run.
 */
using System;
using UnityEngine;

public class ScreenResolutionControl : MonoBehaviour
{
    private const string RES_43 = "1.3", RES_32 = "1.5", RES_1610 = "1.6", RES_95 = "1.8", LUMIA_635 = "RM-974_1040";
    private static bool ResolutionChanged = false;
    private float DeviceResolution;
    private string ResolutionString;
    private Vector3 NewPosition;
    GameObject gaspedal, breakpedal;

    // Use this for initialization
	private void Start()
    {
        DeviceResolution = (float)Screen.width / (float)Screen.height;
        // InvariantCulture keeps a period as the decimal mark, so the string matches the constants
        // on comma locales. Example: 960 by 640 gives "1.5", the second branch, and 1280 by 800
        // gives "1.6", the third.
        ResolutionString = DeviceResolution.ToString("F1", System.Globalization.CultureInfo.InvariantCulture);

        if (ResolutionString.Equals(RES_43))
        {
            // GameObject.Find returns null when no active object has that name, so both objects
            // must be active in the scene at Start.
            gaspedal = GameObject.Find("Gas");
            breakpedal = GameObject.Find("Break");
            // Gas goes to +x and Break to the same distance at −x; the distance grows with wider
            // ratios: 4.7, 5.51 and 6.51.
            Vector3 gaspos = new Vector3(4.7f, gaspedal.transform.position.y, gaspedal.transform.position.z);
            Vector3 breakpos = new Vector3(-4.7f, breakpedal.transform.position.y, breakpedal.transform.position.z);
            gaspedal.transform.position = gaspos;
            breakpedal.transform.position = breakpos;
        }
        else if (ResolutionString.Equals(RES_32))
        {
            gaspedal = GameObject.Find("Gas");
            breakpedal = GameObject.Find("Break");
            Vector3 gaspos = new Vector3(5.51f, gaspedal.transform.position.y, gaspedal.transform.position.z);
            Vector3 breakpos = new Vector3(-5.51f, breakpedal.transform.position.y, breakpedal.transform.position.z);
            gaspedal.transform.position = gaspos;
            breakpedal.transform.position = breakpos;
        }
        else if (ResolutionString.Equals(RES_1610))
        {
            gaspedal = GameObject.Find("Gas");
            breakpedal = GameObject.Find("Break");
            Vector3 gaspos = new Vector3(6.51f, gaspedal.transform.position.y, gaspedal.transform.position.z);
            Vector3 breakpos = new Vector3(-6.51f, breakpedal.transform.position.y, breakpedal.transform.position.z);
            gaspedal.transform.position = gaspos;
            breakpedal.transform.position = breakpos;
        }

        // The flag is static, so it outlives this instance and stays true once any instance has
        // started.
        if (ResolutionChanged == false)
        {
            ResolutionChanged = true;
        }
	}
}
