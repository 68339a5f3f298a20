using System;

/// <summary>
/// Lifetime counters of the player, fed by StatsCounter and read by AchievementManager and the
/// stats screen. Times are in seconds and distances in metres. Saved inside
/// SerializablePlayerData.
/// </summary>
[Serializable]
public class Stats
{
    public int FrontFlips;
    public int BackFlips;
    public float AirTime;
    public int Deaths;
    public float MetersTravelled;
    public int RoadKills;
    public float OverallGametime;
}
