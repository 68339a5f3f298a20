/*
 * While playing, the object's scale grows by 0.5 per second on each axis, and growth pauses while
 * GameManager.IsDead. Stop ends growth and restores the scale recorded at Start. Restart restores
 * the scale but leaves growth running.
 */
using UnityEngine;

public class ScoreEffect : MonoBehaviour
{
    private Transform myTransform;

    private bool isPlaying;
    private Vector3 startSize;

    private void Start()
    {
        myTransform = transform;
        startSize = myTransform.localScale;
    }

    private void Update()
    {
        if (isPlaying && !GameManager.IsDead)
        {
            myTransform.localScale += new Vector3(0.5f, 0.5f, 0.5f) * Time.deltaTime;
        }
    }

    public void Restart()
    {
        myTransform.localScale = startSize;
    }

    public void Play()
    {
        isPlaying = true;
    }

    public void Stop()
    {
        isPlaying = false;
        Restart();
    }
}
