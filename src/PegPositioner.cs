/*
 * Drives the light images on the wheel's pegs. While the wheel is idle it blinks even and odd pegs
 * in turn, on a win it runs up to two chasing sweeps and then returns to the blink, and when a
 * spin starts it switches every light off. Each handler stops all coroutines before starting a new
 * pattern. It also calls Deactivate, because stopping cancels any pending per-peg switch-offs and
 * would leave lights on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PegPositioner : MonoBehaviour
{
    public GameObject pegTemplate;
    /// <summary>
    /// Each entry needs a child named "Image", which every routine here looks up by that name on
    /// each pass.
    /// </summary>
    public List<GameObject> pegs = new List<GameObject>();
    public int pegCount = 10;
    public float wheelRadius = 3f;
    public bool positionPegs;

    private bool winning;
    private int winPosition;
    public Transform wheelCenter;

    #region MonoBehaviour

    /// <summary>
    /// The names registered here match the handler methods below. The pegs start dark and the
    /// blinking begins at once.
    /// </summary>
    void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "OnShowSpinEffect");
        NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinStarted");
        NotificationCenter.DefaultCenter.AddObserver(this, "OnEndDialogClosed");
        NotificationCenter.DefaultCenter.AddObserver(this, "OnWheelMenuRoutine");
        NotificationCenter.DefaultCenter.AddObserver(this, "OnWatchAdClicked");
        Deactivate();
        StartCoroutine(IdleRoutine());
    }

    void OnWatchAdClicked()
    {
        StopAllCoroutines();
        StartCoroutine(IdleRoutine());
    }

    void Deactivate()
    {
        foreach (GameObject peg in pegs)
        {
            peg.transform.Find("Image").gameObject.SetActive(false);
        }
    }

    void OnWheelMenuRoutine()
    {
        StopAllCoroutines();
    }

    void OnSpinStarted()
    {
        winning = false;
        StopAllCoroutines();
        Deactivate();
    }

    void OnShowSpinEffect(NotificationCenter.Notification n)
    {
        Deactivate();
        StopAllCoroutines();
        winning = true;
        StartCoroutine(WinRoutine());
    }

    void OnEndDialogClosed()
    {
        StopAllCoroutines();
        Deactivate();
        StartCoroutine(IdleRoutine());
    }

    /// <summary>
    /// Flips the pattern every 0.6 s until the wheel reports spinning, then ends by itself. With on
    /// false, the first pass lights the odd indices and darkens the even ones, and the next pass
    /// swaps them.
    /// </summary>
    private IEnumerator IdleRoutine()
    {
        bool on = false;
        while(!SpinWheel.Instance.IsSpinning())
        {
            for(int i = 0; i < pegs.Count; i++)
            {
                GameObject image = pegs[i].transform.Find("Image").gameObject;
                if(i % 2 == 0)
                {
                    image.SetActive(on ? true : false);
                }
                else
                {
                    image.SetActive(!on ? true : false);
                }
            }
            yield return new WaitForSeconds(0.6f);
            on = !on;
        }
    }

    /// <summary>
    /// count starts at 1 and the loop runs while it is below 3, so there are at most two sweeps.
    /// winning is checked only between sweeps.
    /// </summary>
    private IEnumerator WinRoutine()
    {
        int count = 1;
        while(winning && count < 3)
        {
            for(int i = 0; i < pegs.Count; i++)
            {
                GameObject image = pegs[i].transform.Find("Image").gameObject;
                image.SetActive(true);
                // Each peg stays lit for pegs.Count × 0.025 s while the sweep moves on every 0.03
                // s. With 10 pegs a light lasts 0.25 s and a sweep takes 0.3 s, so a short trail
                // of lit pegs chases around the wheel.
                StartCoroutine(DeactivateSingle(image));
                yield return new WaitForSeconds(0.03f);
                image.SetActive(true);
            }
            count++;
        }
        // Falls back to the idle blink, which exits at once if the wheel is still spinning.
        StartCoroutine(IdleRoutine());
    }

    private IEnumerator DeactivateSingle(GameObject go)
    {
        yield return new WaitForSeconds(pegs.Count * 0.025f);
        go.SetActive(false);
    }

    void Update()
    {
        if (positionPegs)
        {
            PositionPegs();
        }
    }

    #endregion

    /// <summary>
    /// Replaces each of the first pegCount entries with a clone parented beside pegTemplate. The
    /// clone copies the old peg's local position and rotation and the template image's scale, and
    /// then the old peg is destroyed in its list slot. pegs must hold at least pegCount entries.
    /// </summary>
    void PositionPegs()
    {
        // Cleared first so that Update runs the rebuild only once each time the flag is set.
        positionPegs = false;

        for (int i = 0; i < pegCount; i++)
        {
            GameObject newPeg = Instantiate(pegs[i]) as GameObject;
            newPeg.transform.parent = this.pegTemplate.transform.parent;
            newPeg.transform.localScale = Vector3.one;
            Transform image = newPeg.transform.Find("Image");
            image.localScale = this.pegTemplate.transform.Find("Image").localScale;
            image.gameObject.SetActive(false);
            newPeg.transform.localEulerAngles = pegs[i].transform.localEulerAngles;
            newPeg.transform.localPosition = pegs[i].transform.localPosition;
            newPeg.SetActive(true);
            DestroyImmediate(pegs[i]);
            pegs[i] = newPeg;
        }
        pegTemplate.SetActive(false);
    }

    /// <summary>
    /// Maps a fraction of a turn to a point on a circle, measured clockwise from straight up. For
    /// example, position 0.25 gives 90°, so x = center.x + radius and y = center.y. z comes from
    /// the template peg.
    /// </summary>
    private Vector3 GetPositionOnCircle(float position, Vector3 center, float radius)
    {
        float angle = position * 360f;
        Vector3 pos;
        pos.x = center.x + radius * Mathf.Sin(angle * Mathf.Deg2Rad);
        pos.y = center.y + radius * Mathf.Cos(angle * Mathf.Deg2Rad);
        pos.z = pegTemplate.transform.localPosition.z;
        return pos;
    }
}
