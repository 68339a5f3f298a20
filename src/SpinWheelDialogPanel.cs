/*
 * Animates a dialog panel each time it is enabled. The panel jumps up by dist, drops to a point
 * below its rest position and then settles back, while its background fades in from transparent to
 * its designed alpha. Disabling hides the background and resets it to transparent for the next
 * show.
 */
using UnityEngine;

public class SpinWheelDialogPanel : WindowAnimation 
{
    public UnityEngine.UI.Image bg;

    public float dist = 20.0f;

    private bool bounceBack;
    private bool animating;

    private Vector3 startPos;
    private bool startCaptured;

    private Vector3 tempPos;
    private Vector3 vel;
    private Vector3 vel2;

    private Color originalColor;
    private float fader = 0.0f;


    #region MonoBehaviour

    void Awake()
    {
    }

    public void Start()
    {
        // Keeps the designed alpha as the fade-in target before making the background transparent.
        originalColor = bg.color;
        bg.color = new Color(originalColor.r, originalColor.g, originalColor.b, 0);
    }

    void OnEnable()
    {
        bg.gameObject.SetActive(true);

        // The rest position is captured on the first enable only, also for a panel resting exactly
        // at the local origin.
        if(!startCaptured)
        {
            startPos = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
            startCaptured = true;
        }
        transform.Translate(Vector3.up * dist);

        // The overshoot point sits OffLap × 20 units below the rest position.
        tempPos = new Vector3(startPos.x, startPos.y - OffLap * 20f, startPos.z);

        fader = 0;

        bounceBack = false;
        animating = true;
    }

    void OnDisable()
    {
        bg.color = new Color(originalColor.r, originalColor.g, originalColor.b, 0);
        bg.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if(animating)
        {
            if(bounceBack == false)
            {
                transform.localPosition = Vector3.SmoothDamp(transform.localPosition, tempPos, ref vel, Slow);
    
                // Within 0.1 units of the overshoot point, the panel switches to damping back
                // toward its rest position and keeps that target from then on.
                if(Vector3.Distance(transform.localPosition, tempPos) < 0.1f)
                {
                    bounceBack = true;
                }
            }
            else
            {
                transform.localPosition = Vector3.SmoothDamp(transform.localPosition, startPos, ref vel2, Slow);
            }
        }

        if(bg.gameObject.activeSelf)
        {
            // fader counts seconds since enable and is used directly as the alpha, so an original
            // alpha of 0.6 is reached after about 0.6 s.
            fader += Time.deltaTime;
            if(bg.color.a < originalColor.a)
            {
                bg.color = new Color(originalColor.r, originalColor.g, originalColor.b, fader);
            }
        }
    }
    #endregion
}
