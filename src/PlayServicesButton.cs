/*
 * Shows the Google Play connection state on a button in one of two ways. Without ConnectionStatus,
 * it toggles the child objects "Enabled" and "Disabled". With ConnectionStatus, it rewrites the
 * shared menu button's text and sprite through UIManagerMenu.instance, and sets the Translatable
 * key on ConnectionStatus. OnEnable reads the state from PlayerPrefs, while SwitchGraphics takes
 * it as an argument; both apply the same mapping.
 */
using UnityEngine;

public class PlayServicesButton : MonoBehaviour
{
	public TextMesh ConnectionStatus;

	private void OnEnable()
	{
		// GetInt returns 0 when the key is absent, so only a stored 2 counts as connected; 0, 1 or
		// a missing key all show the disconnected state.
		int connectStatus = PlayerPrefs.GetInt("Google_play_connect");

		// In this mode both children, "Enabled" and "Disabled", must exist; if FindChild finds no
		// child, reading gameObject from its result fails.
		if(ConnectionStatus == null)
		{
			if(connectStatus == 2)
			{
				transform.FindChild("Enabled").gameObject.SetActive(true);
				transform.FindChild("Disabled").gameObject.SetActive(false);
			}
			else
			{
				transform.FindChild("Enabled").gameObject.SetActive(false);
				transform.FindChild("Disabled").gameObject.SetActive(true);
			}
		}
		else
		{
			if(connectStatus == 2)
			{
				Debug.Log("Set disconnect");

				// When connected, the button offers logout: the text comes from the
				// "Facebook.Logout" translation and the disconnect sprite is used. The same key is
				// stored on ConnectionStatus's Translatable, so it matches the text just written.
				UIManagerMenu.instance.GooglePlayConnectButton.text = Translatable.GetTranslation("Facebook.Logout", false);
				ConnectionStatus.GetComponent<Translatable>().Key = "Facebook.Logout";
				UIManagerMenu.instance.GooglePlayConnectButtonGO.GetComponent<SpriteRenderer>().sprite = UIManagerMenu.instance.GooglePlayDisconnect;
			}
			else
			{
				Debug.Log("Set connect");

				UIManagerMenu.instance.GooglePlayConnectButton.text = Translatable.GetTranslation("Facebook.Login", false);
				ConnectionStatus.GetComponent<Translatable>().Key = "Facebook.Login";
				UIManagerMenu.instance.GooglePlayConnectButtonGO.GetComponent<SpriteRenderer>().sprite = UIManagerMenu.instance.GooglePlayConnect;
			}
		}
	}

	/// <summary>
	/// Same mapping as OnEnable, but taken from a bool: true here corresponds to a stored value of
	/// 2.
	/// </summary>
	public void SwitchGraphics(bool connected)
	{
		if(ConnectionStatus == null)
		{
			if(connected)
			{
				transform.FindChild("Enabled").gameObject.SetActive(true);
				transform.FindChild("Disabled").gameObject.SetActive(false);
			}
			else
			{
				transform.FindChild("Enabled").gameObject.SetActive(false);
				transform.FindChild("Disabled").gameObject.SetActive(true);
			}
		}
		else
		{
			if(connected)
			{
				Debug.Log("Set disconnect");
				
				UIManagerMenu.instance.GooglePlayConnectButton.text = Translatable.GetTranslation("Facebook.Logout", false);
				ConnectionStatus.GetComponent<Translatable>().Key = "Facebook.Logout";
				UIManagerMenu.instance.GooglePlayConnectButtonGO.GetComponent<SpriteRenderer>().sprite = UIManagerMenu.instance.GooglePlayDisconnect;
			}
			else
			{
				Debug.Log("Set connect");
				
				UIManagerMenu.instance.GooglePlayConnectButton.text = Translatable.GetTranslation("Facebook.Login", false);
				ConnectionStatus.GetComponent<Translatable>().Key = "Facebook.Login";
				UIManagerMenu.instance.GooglePlayConnectButtonGO.GetComponent<SpriteRenderer>().sprite = UIManagerMenu.instance.GooglePlayConnect;
			}
		}
	}
}
