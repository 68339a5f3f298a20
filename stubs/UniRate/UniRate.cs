// Stand-in for UniRate (the "rate this app" prompt): a singleton that remembers in PlayerPrefs whether
// the game was rated and prints the prompt instead of showing a native dialog.
using System.Net.NetworkInformation;
using UnityEngine;

public class UniRate : MonoBehaviour
{
    // PlayerPrefs key set to 1 once the player has rated any version.
    public const string RatedAnyVersionKey = "UniRateRatedAnyVersion";

    private static UniRate sInstance;

    public string message = "If you enjoy playing, would you mind taking a moment to rate it?";
    public string messageTitle = "Rate the game";
    public string rateButtonLabel = "Rate it now";
    public string remindButtonLabel = "Remind me later";
    public string cancelButtonLabel = "No, thanks";

    // Created on first use on its own object that survives scene loads.
    public static UniRate Instance
    {
        get
        {
            if (sInstance == null)
            {
                GameObject go = new GameObject();
                go.name = "UniRate";
                DontDestroyOnLoad(go);
                sInstance = go.AddComponent<UniRate>();
            }
            return sInstance;
        }
    }

    public bool ratedAnyVersion
    {
        get { return PlayerPrefs.GetInt(RatedAnyVersionKey, 0) == 1; }
    }

    public void PromptIfNetworkAvailable()
    {
        if (!NetworkInterface.GetIsNetworkAvailable())
        {
            Debug.Log("UniRate: no network, the rate prompt is not shown");
            return;
        }
        Debug.Log("UniRate prompt: " + messageTitle + " - " + message + " [" + rateButtonLabel + "] [" + remindButtonLabel + "] [" + cancelButtonLabel + "]");
    }
}
