using UnityEngine;

/// <summary>
/// The fire truck's hose. Its spray is a trigger that only fires reach (by layer); each fire it
/// reaches is put out and counted for the FireWindows objective.
/// </summary>
public class Firehose : MonoBehaviour
{
    public static Firehose instance;

    public int ExtunguishedFiresCount;

    void Awake()
    {
        instance = this;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        other.gameObject.SetActive(false);
        ExtunguishedFiresCount++;
    }
}
