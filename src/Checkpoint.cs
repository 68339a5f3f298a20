using UnityEngine;

/// <summary>
/// The trigger at the end of a run, on the level's checkpoint and on the boss race's finish line.
/// The first car through it ends the run: the tutorial, the checkpoint, or the boss race, won when
/// the player gets there first and lost when the boss does.
/// </summary>
public class Checkpoint : MonoBehaviour
{
    /// <summary>
    /// The checkpoint this one opens: RalvarexGenerator sets the current checkpoint + 1.
    /// </summary>
    public int checkPointId;

    private bool reached;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (reached)
        {
            return;
        }

        if (other.transform.root.CompareTag("Car Container"))
        {
            if (GameManager.IsDead)
            {
                return;
            }

            reached = true;

            if (GameInfo.BossBattle)
            {
                GameEvents.instance.FinishEpisode(true);
            }
            else if (GameInfo.Tutorial)
            {
                GameEvents.instance.FinishTutorial();
            }
            else
            {
                GameEvents.instance.FinishLevel(transform);
            }
        }
        else if (GameInfo.BossBattle && other.transform.root.GetComponentInChildren<AiCar>() != null)
        {
            reached = true;
            GameEvents.instance.FinishEpisode(false);
        }
    }
}
