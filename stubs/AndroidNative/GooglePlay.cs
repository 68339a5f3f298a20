// Stand-in for the Android Native plugin's (Stan's Assets) Google Play parts: the Play Games connection,
// achievements (kept for the session, the UI printed), Google cloud save (slots kept as files under persistentDataPath/googlecloud/) and native popups (printed).
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public enum GPConnectionState
{
    STATE_UNINITIALIZED,
    STATE_CONNECTED,
    STATE_DISCONNECTED
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
    public const string PLAYER_CONNECTED = "player_connected";
    public const string PLAYER_DISCONNECTED = "player_disconnected";

    private static GPConnectionState connectionState = GPConnectionState.STATE_UNINITIALIZED;

    public static GPConnectionState state
    {
        get { return connectionState; }
    }

    // For the engine host's reset (a fresh start of the program).
    internal static void ResetState()
    {
        connectionState = GPConnectionState.STATE_UNINITIALIZED;
    }

    // Signs the player in (there is no account dialog here) and tells the listeners; a player who is
    // already connected is told so again.
    public void connect()
    {
        if (connectionState != GPConnectionState.STATE_CONNECTED)
        {
            connectionState = GPConnectionState.STATE_CONNECTED;
            Debug.Log("GooglePlayConnection: connected");
        }
        dispatch(PLAYER_CONNECTED, null);
    }

    public void disconnect()
    {
        if (connectionState != GPConnectionState.STATE_CONNECTED)
        {
            return;
        }
        connectionState = GPConnectionState.STATE_DISCONNECTED;
        Debug.Log("GooglePlayConnection: disconnected");
        dispatch(PLAYER_DISCONNECTED, null);
    }
}

// Achievements of the signed-in player; the Play Games UI is printed.
public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
    private readonly List<string> unlocked = new List<string>();

    public void reportAchievement(string achievementId)
    {
        if (!unlocked.Contains(achievementId))
        {
            unlocked.Add(achievementId);
        }
        Debug.Log("GooglePlayManager: achievement " + achievementId + " unlocked");
    }

    public void showAchievementsUI()
    {
        Debug.Log("GooglePlayManager: achievements UI (" + unlocked.Count + " unlocked: " + string.Join(", ", unlocked.ToArray()) + ")");
    }
}

public class GoogleCloudResult
{
    private readonly byte[] stateData;

    public GoogleCloudResult(string message, int stateKey, byte[] stateData)
    {
        this.message = message;
        this.stateKey = stateKey;
        this.stateData = stateData;
    }

    public string message { get; private set; }
    public int stateKey { get; private set; }

    public string stateDataString
    {
        get { return Encoding.UTF8.GetString(stateData); }
    }
}

// Cloud save needs a connected player; the answers come as "state_loaded" and "state_updated" events.
public class GoogleCloudManager : SA_Singleton<GoogleCloudManager>
{
    public void loadState(int stateKey)
    {
        if (GooglePlayConnection.state != GPConnectionState.STATE_CONNECTED)
        {
            Debug.Log("GoogleCloudManager: loadState(" + stateKey + ") needs a connected player");
            return;
        }
        string path = SlotPath(stateKey);
        GoogleCloudResult result = File.Exists(path)
            ? new GoogleCloudResult("STATUS_OK", stateKey, File.ReadAllBytes(path))
            : new GoogleCloudResult("STATUS_STATE_KEY_NOT_FOUND", stateKey, new byte[0]);
        dispatch("state_loaded", result);
    }

    public void updateState(int stateKey, byte[] val)
    {
        if (GooglePlayConnection.state != GPConnectionState.STATE_CONNECTED)
        {
            Debug.Log("GoogleCloudManager: updateState(" + stateKey + ") needs a connected player");
            return;
        }
        string path = SlotPath(stateKey);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllBytes(path, val);
        dispatch("state_updated", new GoogleCloudResult("STATUS_OK", stateKey, val));
    }

    private static string SlotPath(int stateKey)
    {
        return Path.Combine(Path.Combine(Application.persistentDataPath, "googlecloud"), stateKey + ".dat");
    }
}

public class AN_PoupsProxy
{
    public static void showMessage(string title, string message)
    {
        Debug.Log("[popup] " + title + ": " + message);
    }
}
