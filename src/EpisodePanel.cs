using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The episode map. Refresh puts each Facebook friend's picture on the checkpoint their
/// leaderboard row has reached ("episode" and "checkpoint", written by Backend.PlayerProgressed),
/// and takes the pictures off while nobody is logged in.
/// </summary>
public class EpisodePanel : MonoBehaviour
{
    public GameObject FriendFacePrefab;

    private List<GameObject> faces = new List<GameObject>();

    private void OnEnable()
    {
        Refresh();
    }

    public void Refresh()
    {
        foreach (GameObject face in faces)
        {
            Destroy(face);
        }
        faces.Clear();

        if (!FB.IsLoggedIn || Backend.instance == null)
        {
            return;
        }

        // Checkpoint buttons carry the checkpoint as Parameter and sit under their episode, whose
        // name holds the episode number (as MenuEvents reads them).
        GameObject[] checkpointButtons = GameObject.FindGameObjectsWithTag("checkpoint_button");

        foreach (Backend.User friend in Backend.instance.friends)
        {
            if (friend.gameData == null || !friend.gameData.ContainsKey("episode") || !friend.gameData.ContainsKey("checkpoint"))
            {
                continue;
            }

            int episode = friend.gameData.Get<int>("episode");
            int checkpoint = friend.gameData.Get<int>("checkpoint");

            foreach (GameObject button in checkpointButtons)
            {
                if (button.GetComponent<Button>().Parameter == checkpoint && BellariaUtils.ParseNumber(button.transform.parent.name) == episode)
                {
                    GameObject face = Instantiate(FriendFacePrefab, button.transform.position, Quaternion.identity) as GameObject;
                    face.name = "Friend " + friend.name;
                    face.transform.parent = button.transform;

                    if (friend.picture != null)
                    {
                        face.GetComponent<SpriteRenderer>().sprite = Sprite.Create(friend.picture, new Rect(0, 0, 80, 80), new Vector2(0.5f, 0.5f));
                    }

                    faces.Add(face);
                }
            }
        }
    }
}
