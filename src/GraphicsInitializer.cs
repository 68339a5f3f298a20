/*
 * Chooses SD or HD graphics quality on Android from device memory and exposes it as an asset
 * prefix.
 */
using UnityEngine;

public class GraphicsInitializer : MonoBehaviour 
{
	public static Enums.GraphicsQuality GraphicsQuality;
    public static bool Initialized = false;

    /// <summary>
    /// Any quality other than HD maps to SD.
    /// </summary>
    public static string GraphicsPrefix
    {
        get
        {
			if (GraphicsQuality == Enums.GraphicsQuality.HD) {
				return "HD";
			} else if (GraphicsQuality == Enums.GraphicsQuality.SD) {
				return "SD";
			} else {
				return "SD";
			}
        }
    }

    /// <summary>
    /// Runs only when Initialized is already true on Android; 512 MB or less selects SD, and 513 MB
    /// or more selects HD.
    /// </summary>
    void Awake()
    {
        if (Initialized && Application.platform == RuntimePlatform.Android)
        {
            //check device memory
            if (SystemInfo.systemMemorySize < 513)
            {
                Debug.Log("memory size: " + SystemInfo.systemMemorySize);
                GraphicsQuality = Enums.GraphicsQuality.SD;
            }
            else //use HD
            {
                Debug.Log("memory size: " + SystemInfo.systemMemorySize);
                GraphicsQuality = Enums.GraphicsQuality.HD;
            }
        }
    }
}
