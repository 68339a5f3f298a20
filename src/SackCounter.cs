using UnityEngine;

/// <summary>
/// The counting area in the back of the delivery car. The layer set-up lets only sacks reach its
/// trigger, so SackCount is the number of sacks aboard, which the BallSack objective checks.
/// </summary>
public class SackCounter : MonoBehaviour
{
    public static SackCounter instance;

    public int SackCount;

    void Awake()
    {
        instance = this;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        SackCount++;
    }

    void OnTriggerExit2D(Collider2D other)
    {
        SackCount--;
    }
}
