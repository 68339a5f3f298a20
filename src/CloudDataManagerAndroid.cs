/*
 * Overrides the cloud manager for Google Play: Init registers state listeners and, when the saved
 * connect preference allows automatic sign-in, defers finishing base Init until the connection
 * reports connected or disconnected. LoadData keeps its callback until a state event delivers slot
 * 0's data, while SaveGameData writes UTF-8 bytes to the same slot.
 */
using UnityEngine;

/// <summary>
/// CloudDataManager Android implementation
/// </summary>
public class CloudDataManagerAndroid : CloudDataManager
{
  private System.Action<string> loadCallback;
  private System.Action initCallback;

  public override void Init (System.Action cbDone)
  {
    Debug.Log ("CloudDataManagerAndroid Init. Set callbacks. current googleplaymanager state " + GooglePlayConnection.state);

    SA_Singleton<GoogleCloudManager>.instance.addEventListener("state_loaded", OnStateUpdated);
    SA_Singleton<GoogleCloudManager>.instance.addEventListener("state_resolved", OnStateUpdated);
    SA_Singleton<GoogleCloudManager>.instance.addEventListener("state_updated", OnStateUpdated);

    // A player who is signed in automatically (as CloudHandle decides) is signed in before the
    // cloud check, which goes on once the connection has answered.
    int lastGooglePlayState = PlayerPrefs.GetInt("Google_play_connect");
    // A missing preference reads as 0, so a first launch also waits for the connection.
    if (lastGooglePlayState == 2 || lastGooglePlayState == 0)
    {
      initCallback = cbDone;
      GooglePlayConnection.instance.addEventListener(GooglePlayConnection.PLAYER_CONNECTED, OnConnectionAnswered);
      GooglePlayConnection.instance.addEventListener(GooglePlayConnection.PLAYER_DISCONNECTED, OnConnectionAnswered);
      SA_Singleton<CloudPlayServices>.instance.Init(false);
    }
    else
    {
      base.Init(cbDone);
    }
  }

  private void OnConnectionAnswered(UnionAssets.FLE.CEvent e)
  {
    if (initCallback != null)
    {
      // The callback is cleared before base Init so that later connect or disconnect events, which
      // stay subscribed, finish nothing twice.
      System.Action cbDone = initCallback;
      initCallback = null;
      base.Init(cbDone);
    }
  }

  public override void LoadData (System.Action<string> cbDataLoaded)
  {
    Debug.Log ("CloudDataManagerAndroid LoadData");
    
    if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
    {
      Debug.Log ("gpconnection = connected. Call loadState ");
      loadCallback = cbDataLoaded;
      SA_Singleton<GoogleCloudManager>.instance.loadState(0);
    }
    else
    {
      Debug.Log ("Google Play Not Connected");
      // Without a connection the caller gets an empty string at once, the same as from the base
      // class.
      cbDataLoaded(string.Empty);
    }
  }

  public override void SaveGameData (string data, System.Action cbOk, System.Action cbError)
  {
    System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
    byte[] bytes = encoding.GetBytes(data);
    SA_Singleton<GoogleCloudManager>.instance.updateState(0, bytes);
  }

  private void OnStateUpdated(UnionAssets.FLE.CEvent e)
  {
    GoogleCloudResult result = e.data as GoogleCloudResult;
    // The popup shows for loaded, resolved and updated events alike, even when no load is waiting.
    AN_PoupsProxy.showMessage("State Updated", result.message + "\n State ID: " + result.stateKey +  "\n State Data: " + result.stateDataString);
    
    if (loadCallback != null)
    {//now we gon call recently received data and clear possible callback someone tried to register
      loadCallback(result.stateDataString);
      loadCallback = null;
    }
  }
}
