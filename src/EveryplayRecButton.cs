/*
 * Record toggle that stays hidden and unclickable until the Everyplay manager exists and is ready.
 * Each click then flips the manager's RecordingEnabled flag and swaps the rec and stop graphics to
 * match.
 */
using UnityEngine;

public class EveryplayRecButton : MonoBehaviour {

    public GameObject root;
    public GameObject rec;
    public GameObject stop;

	void Start () {
	    // Hidden as Update hides it, so Update keeps running and shows it once the manager is ready.
	    if (EveryplayManager.Instance == null)
        {
            root.SetActive(false);
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
        }
        else if (!EveryplayManager.Instance.IsReady())
        {
            root.SetActive(false);
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
        }

	    // The stop graphic starts hidden, matching recording being off.
	    stop.SetActive(false);
    }
	
	void Update () {
	    if (EveryplayManager.Instance != null && EveryplayManager.Instance.IsReady())
	    {
            // Changes state only on a transition, so a frame with no change touches nothing.
            if (!root.activeSelf)
            {
                root.SetActive(true);
                gameObject.GetComponent<BoxCollider2D>().enabled = true;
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

    public void OnMouseDown()
    {
        EveryplayManager.Instance.RecordingEnabled = !EveryplayManager.Instance.RecordingEnabled;
        // The rec graphic shows while recording is off, and the stop graphic shows while it is on.
        rec.SetActive(!EveryplayManager.Instance.RecordingEnabled);
        stop.SetActive(EveryplayManager.Instance.RecordingEnabled);
        Debug.Log("Everyplay Recording enabled: " + EveryplayManager.Instance.RecordingEnabled);
    }
}
