/*
 * Once SpinTimeManager is ready, each frame leaves exactly one hint bubble active to match the
 * wheel state: spinning, ready to spin, ad available, or waiting for the daily spin. While the end
 * dialog is open, it only hides the watch and wait bubbles and leaves the other two as they are.
 * Every SetActive call is guarded by an activeSelf check, so an object is toggled only when its
 * state changes.
 */
using UnityEngine;

public class SpinWheelDirector : MonoBehaviour
{
    public GameObject spinBubble;
    public GameObject spinningBubble;
    public GameObject watchBubble;
    public GameObject waitBubble;

    public SpinWheelEndDialog endDialog;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Checked before readiness, so it applies even while SpinTimeManager is not yet ready.
        if(endDialog.root.activeSelf)
        {
            HideWatchAndWaitBubbles();
            return;
        }

	    if(SpinWheel.Instance != null && SpinTimeManager.Instance.IsReady)
        {
            // A running spin counts here even when the last free spin was just spent, so the
            // spinning bubble shows instead of the watch or wait bubble.
            if(SpinWheel.Instance.wheelInfo.FreeSpins > 0 || SpinWheel.Instance.IsSpinning())
            {
                if(SpinWheel.Instance.IsSpinning())
                {
                    if(spinBubble.activeSelf)
                    {
                        spinBubble.SetActive(false);
                    }

                    if(!spinningBubble.activeSelf)
                    {
                        spinningBubble.SetActive(true);
                    }
                }
                else
                {
                    if(!spinBubble.activeSelf)
                    {
                        spinBubble.SetActive(true);
                    }

                    if(spinningBubble.activeSelf)
                    {
                        spinningBubble.SetActive(false);
                    }
                }

                if(watchBubble.activeSelf)
                {
                    watchBubble.SetActive(false);
                }

                if(waitBubble.activeSelf)
                {
                    waitBubble.SetActive(false);
                }
            }
            else if(SpinWheel.Instance.wheelInfo.AdWatchable)
            {
                if(!watchBubble.activeSelf)
                {
                    watchBubble.SetActive(true);
                }

                if(waitBubble.activeSelf)
                {
                    waitBubble.SetActive(false);
                }

                if(spinningBubble.activeSelf)
                {
                    spinningBubble.SetActive(false);
                }

                if(spinBubble.activeSelf)
                {
                    spinBubble.SetActive(false);
                }
            }
            else
            {
                if(watchBubble.activeSelf)
                {
                    watchBubble.SetActive(false);
                }

                if(!waitBubble.activeSelf)
                {
                    waitBubble.SetActive(true);
                }

                if(spinningBubble.activeSelf)
                {
                    spinningBubble.SetActive(false);
                }

                if(spinBubble.activeSelf)
                {
                    spinBubble.SetActive(false);
                }
            }
        }
	}

    private void HideWatchAndWaitBubbles()
    {
        if(watchBubble.activeSelf)
        {
            watchBubble.SetActive(false);
        }

        if(waitBubble.activeSelf)
        {
            waitBubble.SetActive(false);
        }
    }
}
