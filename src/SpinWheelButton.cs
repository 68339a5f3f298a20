/*
 * Gives a button press feedback, either by squashing its target to 80% height or by swapping the
 * target for a pressed-state object, and restores it on release. The object named SpinButton also
 * records whether it is active.
 */
using UnityEngine;

public class SpinWheelButton : MonoBehaviour
{
    public Transform target;
    public Transform downTarget;

    private Vector3 originalSize;
    private float startY;

    public bool isActive;

    #region MonoBehaviour

    void Start()
    {
        originalSize = transform.localScale;
        // With no target set, the button scales itself. originalSize is taken from whichever
        // transform will be scaled.
        if(target != null)
        {
            originalSize = target.localScale;
        }
        else
        {
            target = transform;
        }

        NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinStarted");
        startY = transform.localPosition.y;
    }

    #endregion

    public void OnButtonDown()
    {
        if(downTarget == null)
        {
            // For example, a scale of (1, 1, 1) becomes (1, 0.8, 1) while pressed.
            target.localScale = new Vector3(originalSize.x, originalSize.y * 0.8f, originalSize.z);
        }
        else
        {
            if(!downTarget.gameObject.activeSelf)
            {
                downTarget.gameObject.SetActive(true);
            }

            if(target.gameObject.activeSelf)
            {
                target.gameObject.SetActive(false);
            }
        }
    }

    public void OnButtonUp()
    {
        if(downTarget == null)
        {
            target.localScale = originalSize;
        }
        else
        {
            if(!target.gameObject.activeSelf)
            {
                target.gameObject.SetActive(true);
            }

            if(downTarget.gameObject.activeSelf)
            {
                downTarget.gameObject.SetActive(false);
            }
        }
    }

    private void OnSpinStarted()
    {
        ToggleSpinButton(false);
    }

    public void ToggleSpinButton(bool active)
    {
        // Only the object named SpinButton reacts, so other buttons that receive OnSpinStarted
        // keep their state.
        if(gameObject.name != "SpinButton")
        {
            return;
        }

        isActive = active;
        Debug.Log(this.gameObject + "  " + transform.localPosition.y);
    }
}
