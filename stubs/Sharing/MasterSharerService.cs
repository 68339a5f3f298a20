// Stand-in for the native sharing service (MasterSharerService) that hands a post to the phone's
// Twitter share sheet: nothing leaves the machine; the share is only logged.
using UnityEngine;

public class MasterSharerService
{
    public static void ShareToTwitter(string message, string description, Texture2D image)
    {
        Debug.Log("MasterSharerService: shared to Twitter: " + message + " (" + description + ")");
    }
}
