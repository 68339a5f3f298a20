using UnityEngine;

/// <summary>
/// One row of a scoreboard prefab: the scoreboards fill its texts and picture.
/// </summary>
public class HighscoreItem : MonoBehaviour
{
    public TextMesh Name;
    public TextMesh Position;
    public TextMesh Score;
    public SpriteRenderer ProfilePicture;

    private void OnDisable()
    {
        Destroy(gameObject);
    }
}
