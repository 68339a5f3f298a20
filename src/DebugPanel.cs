using UnityEngine;

/// <summary>
/// On-screen debug log. Log always writes to the console, and also to the panel's text while a
/// panel is in the scene.
/// </summary>
public class DebugPanel : MonoBehaviour
{
    public UnityEngine.UI.Text LogText;

    private static DebugPanel _instance;

    void Awake()
    {
        _instance = this;
    }

    public static void Log(string message)
    {
        Debug.Log(message);

        if (_instance != null && _instance.LogText != null)
        {
            _instance.LogText.text += message + "\n";
        }
    }
}
