/*
 * Serializable save record for one episode: ID, checkpoint records and endless score.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class SerializableEpisode
{

    public Enums.Episode ID;

    public List<SerializableCheckpoint> Checkpoints;

    public float EndlessScore;

}
