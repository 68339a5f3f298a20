using UnityEngine;

/// <summary>
/// A Facebook connect button. SetState labels it with the action it offers: logout while logged
/// in, login otherwise.
/// </summary>
public class FacebookButton : MonoBehaviour
{
    public TextMesh StateText;

    public void SetState(bool state)
    {
        string key = state ? "Facebook.Logout" : "Facebook.Login";

        StateText.text = Translatable.GetTranslation(key, false);
        // The Translatable key follows, so a language change keeps the same label.
        Translatable.SetTranslation(StateText.gameObject, key);
    }
}
