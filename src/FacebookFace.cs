using UnityEngine;

/// <summary>
/// One leaderboard face: a friend's (or the player's) name, picture and score.
/// </summary>
public class FacebookFace
{
    public string Name;
    public Texture2D ProfilePicture;
    public float Score;
}
