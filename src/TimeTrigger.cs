/*
 * Slows or restores game time once, the first time a collider tagged front_tire, rear_tire, Body
 * or Head enters this trigger.
 */
using UnityEngine;

public class TimeTrigger : TerrainObject
{
    public Enums.TimeScale ScaleMode;
    public float Timer;
    bool trigged;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (!trigged)
        {
            if (other.CompareTag("front_tire") ||
                other.CompareTag("rear_tire") ||
                other.CompareTag("Body") ||
                other.CompareTag("Head"))
            {
                // The flag is set before the coroutine starts, so later contacts, such as the
                // second tire arriving, do nothing.
                trigged = true;
                switch (ScaleMode)
                {
                    case Enums.TimeScale.Slow:
						StartCoroutine(GameManager.TimeSlower(Timer, 2f));
                        break;
                    // Normal calls TimeFastener with 1f and does not use Timer.
                    case Enums.TimeScale.Normal:
                        StartCoroutine(GameManager.TimeFastener(1f));
                        break;
                }
            }
        }
    }
    #region Editor only
    void Reset()
    {
    }
    #endregion
}
