/*
 * Serializable save record for one checkpoint: index, unlock flag, best time and the number of
 * objectives completed.
 */
using System;

[Serializable]
public class SerializableCheckpoint
{
    public int Index;
    public bool Unlocked;
    public float BestTime;
    public int ObjectivesCompleted;

}
