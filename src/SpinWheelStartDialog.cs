/*
 * Shows a one-time intro dialog when the wheel finishes initialising and registers it with the
 * back button manager. Closing by button or back press hides it, unregisters it and stores a shown
 * flag, so later initialisations close it immediately.
 */
using UnityEngine;

public class SpinWheelStartDialog : MonoBehaviour, IBackButtonListener {

	public GameObject root;
	
	void Start() {
		NotificationCenter.DefaultCenter.AddObserver(this, "OnWheelInitDone");	
	}

	void OnWheelInitDone() {
		if (PlayerPrefs.GetInt("SpinWheelStartDialogShown", 0) == 0) {
			BackbuttonManager.Instance.AddListener(this);
			root.SetActive(true);
		} else CloseDialog();
	}
	
	public void CloseDialog() {
		if (!root.activeSelf) return;
		root.SetActive(false);
		BackbuttonManager.Instance.buttonListeners.Remove(this);
		PlayerPrefs.SetInt("SpinWheelStartDialogShown", 1);
	}
	
	public bool BackButtonPressed() {
		CloseDialog();
		return true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
