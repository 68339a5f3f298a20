/*
 * Confirms leaving the wheel for the menu, and toggles the confirmation on Escape.
 */
using UnityEngine;

public class SpinWheelExitDialog : MonoBehaviour {

    public GameObject root;

	void Start ()
	{
	    root.SetActive(false);
	}

    public void YesClicked()
    {
        root.SetActive(false);
        SpinWheel.Instance.MenuClicked();
    }

    public void NoClicked()
    {
        root.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () 
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape opens the dialog only when no back-button listener, such as an open reward
            // dialog, is registered.
            if(!root.activeSelf && BackbuttonManager.Instance.buttonListeners.Count == 0)
            {
                root.SetActive(true);
            }
            else if(root.activeSelf)
            {
                root.SetActive(false);
            }
        }
	}
}
