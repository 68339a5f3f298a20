/*
 * Fills a scoreboard with up to five top-time rows for the current episode and checkpoint whenever
 * the object is enabled. Refresh asks the Backend singleton for the list, hides the placeholder
 * text when it has entries, and creates one prefab row per entry under the ScoreBoardScroll
 * container, filling in rank, name, formatted time and profile picture.
 */
using UnityEngine;
using System.Collections.Generic;

public class BasicScoreboard : MonoBehaviour
{
	public GameObject HighscorePrefab;

	public void OnEnable ()
	{
		Refresh ();
	}
	
	public virtual void Refresh ()
	{
		// With no backend instance nothing is fetched, so the placeholder text is left as it is.
		if (Backend.instance == null) {
			return;
		}
		
		List<Backend.TopTime> topTimes = Backend.instance.GetTopTimes (GameInfo.CurrentEpisode, GameInfo.CurrentCheckpoint);
		
		if (topTimes.Count > 0) {
			GameObject notAvailableText = transform.FindChild ("Not Available Text").gameObject;
			notAvailableText.SetActive (false);
			
			int hsCount;
			const int maxScoreItemsToShow = 5;
			// Caps the row count at five, so 8 entries give 5 rows and 3 entries give 3.
			if (topTimes.Count >= maxScoreItemsToShow) {
				hsCount = maxScoreItemsToShow;
			} else {
				hsCount = topTimes.Count;
			}
		
			// Each row sits 0.95 units below the one before it, so three entries land at y 0,
			// -0.95 and -1.9 inside the container.
			for(int i = 0; i < hsCount; i++) {
				GameObject row = (GameObject)GameObject.Instantiate(HighscorePrefab, transform.FindChild("Score Holder").transform.position, Quaternion.identity);
				ScoreBoardScroll scroll = GetComponent<ScoreBoardScroll>();
				row.name = "HighscoreItem" + (i+1).ToString();
				// Set the parent of this object
				row.transform.parent = scroll.ScrollContainer.transform;
			    // Move it ON TOP of the frame
				row.transform.localPosition = new Vector3(row.transform.parent.localPosition.x, -i * 0.95f, -0.1f);
				
				HighscoreItem item = row.GetComponent<HighscoreItem>();
			
				item.Name.text = topTimes[i].user.name;
				item.Position.text = (i + 1).ToString();
				item.Score.text = BellariaUtils.GetClockFormat(topTimes[i].time,Enums.ClockFormat.WatchClock);
				
				// Takes an 80 by 80 pixel region of the user's picture, with the pivot at its
				// centre.
				item.ProfilePicture.sprite = Sprite.Create(topTimes[i].user.picture, new Rect(0, 0, 80, 80), new Vector2(0.5f, 0.5f));
			}
		}
	}
}
