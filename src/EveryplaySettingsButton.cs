/*
 * Settings toggle for Everyplay recording. It stays hidden until the manager is ready, then shows
 * a disabled overlay whenever recording is off, and a click flips both the overlay and the flag.
 */
using UnityEngine;

public class EveryplaySettingsButton : MonoBehaviour {

    public GameObject root;
    public GameObject disabled;

    void Start()
    {
        root.SetActive(false);
    }

    void Update()
    {
        if (EveryplayManager.Instance != null && EveryplayManager.Instance.IsReady())
        {
            if (!root.activeSelf)
            {
                root.SetActive(true);
                gameObject.GetComponent<BoxCollider2D>().enabled = true;
            }

            // Mirrors the flag every frame, so changes made elsewhere, such as by StopRecording,
            // show here.
            if (EveryplayManager.Instance.RecordingEnabled == true)
            {
                if (disabled.activeSelf == true)
                    disabled.SetActive(false);
            }
            else
            {
                if (disabled.activeSelf == false)
                    disabled.SetActive(true);
            }



        }
        else
        {
            if (root.activeSelf)
            {
                root.SetActive(false);
                gameObject.GetComponent<BoxCollider2D>().enabled = false;
            }
        }
    }

    void OnMouseDown()
    {
        disabled.SetActive(!disabled.activeSelf);
        // The flag is set from the overlay's new state, which keeps the two in step.
        EveryplayManager.Instance.RecordingEnabled = !disabled.activeSelf;
    }
}
