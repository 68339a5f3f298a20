using UnityEngine;

public class takeScreenshot : MonoBehaviour {

    public int screenshotQuality = 1;
	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
           
         // P saves a PNG named by date and 24-hour time. screenshotQuality is the supersize
         // factor, so 2 doubles the resolution.
         if(Input.GetKeyDown("p") )
        {
            
            string hmString = System.DateTime.Now.ToString("HH.mm.ss");
            string ymdString = System.DateTime.Now.ToString("yyyy-MM-dd");
            Application.CaptureScreenshot("Screenshot " + ymdString + " at " + hmString + ".png", screenshotQuality);
            print("Screenshot taken " + ymdString + " at " + hmString);
        }
	}
}
