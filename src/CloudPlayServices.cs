using UnityEngine;
using UnionAssets.FLE;

/// <summary>
/// The game's Google Play Games services: sign-in, achievements UI and achievement reports.
/// Reports are sent only while signed in; the reclaimed ones are sent again on a later sign-in
/// (MenuEvents.ReclaimAchievementsToSendForGooglePlay).
/// </summary>
public class CloudPlayServices : SA_Singleton<CloudPlayServices>
{
    private bool listening;
    private bool sendReclaimsOnConnect;

    /// <summary>
    /// Signs in to Google Play. With sendReclaims the reclaimed achievements are reported once the
    /// player is connected, as the achievements button does for a connected player.
    /// </summary>
    public void Init(bool sendReclaims)
    {
        if (!listening)
        {
            listening = true;
            GooglePlayConnection.instance.addEventListener(GooglePlayConnection.PLAYER_CONNECTED, OnPlayerConnected);
            GooglePlayConnection.instance.addEventListener(GooglePlayConnection.PLAYER_DISCONNECTED, OnPlayerDisconnected);
        }

        sendReclaimsOnConnect = sendReclaims;
        GooglePlayConnection.instance.connect();
    }

    public void ShowAchievementsUI()
    {
        if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
        {
            GooglePlayManager.instance.showAchievementsUI();
        }
    }

    public void ReportAchievement(string achievementId)
    {
        if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
        {
            GooglePlayManager.instance.reportAchievement(achievementId);
        }
    }

    /// <summary>
    /// Signs out, so the next Init asks for the account again.
    /// </summary>
    public void clearDefaultAccount()
    {
        GooglePlayConnection.instance.disconnect();
    }

    private void OnPlayerConnected(CEvent e)
    {
        // The curtain's loading indicator waits for this answer (CloudHandle shows it).
        CurtainPanel.TriedConnection = true;
        if (CurtainPanel.instance != null)
        {
            CurtainPanel.instance.ToggleLoadingIndicator(false);
        }

        SwitchButtons(true);

        if (sendReclaimsOnConnect && MenuEvents.instance != null)
        {
            sendReclaimsOnConnect = false;
            MenuEvents.instance.ReclaimAchievementsToSendForGooglePlay();
        }
    }

    private void OnPlayerDisconnected(CEvent e)
    {
        SwitchButtons(false);
    }

    private void SwitchButtons(bool connected)
    {
        foreach (PlayServicesButton button in FindObjectsOfType<PlayServicesButton>())
        {
            button.SwitchGraphics(connected);
        }
    }
}
