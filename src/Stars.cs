/*
 * Shows the three star slices for the current checkpoint's objectives. At Start, unless this is
 * the tutorial or an endless level, each objective that is not done hides its slice. The bottom
 * slice gets an icon chosen by objective type. SetStar later sets one slice's visibility from an
 * objective's Done. The static accessor finds the scene's instance lazily.
 */
using UnityEngine;

public class Stars : MonoBehaviour
{
    private static Stars _instance;

    public static Stars instance
    {
        get
        {
            // The first lookup searches the scene and caches the result; if no Stars exists, it
            // returns null and will search again on the next access.
            if (_instance == null)
                _instance = FindObjectOfType<Stars>();

            return _instance;
        }
    }

    public GameObject SliceRight, SliceBottom, SliceTop, SpecialDeliveryText;

    public Sprite[] Icons;

    private void Start()
    {
        if (!GameInfo.Tutorial)
        {
            if (!GameInfo.EndlessLevel)
            {
                // An objective's runtime type picks its slice: Completed is the top slice and
                // FastTime the right one, while NoDamage, BallSack and FireWindows all share the
                // bottom slice.
                for (int i = 0; i < GameInfo.CurrentCheckpointData.Objectives.Count; i++)
                {
                    if (GameInfo.CurrentCheckpointData.Objectives[i] is Completed)
                    {
                        if (!GameInfo.CurrentCheckpointData.Objectives[i].Done)
                            SliceTop.GetComponent<SpriteRenderer>().enabled = false;
                    }

                    if (GameInfo.CurrentCheckpointData.Objectives[i] is FastTime)
                    {
                        if (!GameInfo.CurrentCheckpointData.Objectives[i].Done)
                            SliceRight.GetComponent<SpriteRenderer>().enabled = false;
                    }

                    if (GameInfo.CurrentCheckpointData.Objectives[i] is NoDamage)
                    {
                        if (!GameInfo.CurrentCheckpointData.Objectives[i].Done)
                            SliceBottom.GetComponent<SpriteRenderer>().enabled = false;

                        // The icon is set whether or not the objective is done, so the bottom slot
                        // always shows its type.
                        SliceBottom.transform.FindChild("Icon").GetComponent<SpriteRenderer>().sprite = UIManagerGame.instance.NoDamageIcon;
                    }

                    if (GameInfo.CurrentCheckpointData.Objectives[i] is BallSack)
                    {
                        if (!GameInfo.CurrentCheckpointData.Objectives[i].Done)
                            SliceBottom.GetComponent<SpriteRenderer>().enabled = false;

                        SliceBottom.transform.FindChild("Icon").GetComponent<SpriteRenderer>().sprite = UIManagerGame.instance.BallSackIcon;

                        // Only BallSack and FireWindows turn the special delivery text on here.
                        SpecialDeliveryText.transform.GetComponent<MeshRenderer>().enabled = true;
                    }
                    else if (GameInfo.CurrentCheckpointData.Objectives[i] is FireWindows)
                    {
                        if (!GameInfo.CurrentCheckpointData.Objectives[i].Done)
                            SliceBottom.GetComponent<SpriteRenderer>().enabled = false;

                        SliceBottom.transform.FindChild("Icon").GetComponent<SpriteRenderer>().sprite = UIManagerGame.instance.FireWindowsIcon;

                        SpecialDeliveryText.transform.GetComponent<MeshRenderer>().enabled = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sets enabled straight from Done, so it can hide a slice as well as show it. It handles
    /// Completed, FastTime, NoDamage and BallSack; other objective types change nothing.
    /// </summary>
    public void SetStar(Objective objective)
    {
        if (objective is Completed)
        {
            SliceTop.GetComponent<SpriteRenderer>().enabled = objective.Done;
        }

        if (objective is FastTime)
        {
            SliceRight.GetComponent<SpriteRenderer>().enabled = objective.Done;
        }

        if (objective is NoDamage)
        {
            SliceBottom.GetComponent<SpriteRenderer>().enabled = objective.Done;
        }

        if (objective is BallSack)
        {
            SliceBottom.GetComponent<SpriteRenderer>().enabled = objective.Done;
        }
    }
}
