/*
 * Finds the TextMesh on the "Notification Text" child at Start; SetText ignores calls while that
 * reference is null.
 */
using UnityEngine;

public class Notification : MonoBehaviour 
{
	public TextMesh notificationText;

	private void Start()
	{
		notificationText = transform.FindChild("Notification Text").GetComponent<TextMesh>();
	}

	public void SetText(string text)
	{
		if(notificationText != null)
			notificationText.text = text;
	}
}
