/*
 * Each time the board is enabled, it fetches the episode's top endless scores and builds up to
 * five rows under the scroll container. Each row shows a rank, a name, the score to one decimal
 * place, and an 80x80 picture.
 */
using UnityEngine;
using System.Collections.Generic;

public class EndlessScoreboard : MonoBehaviour {
	public GameObject HighscorePrefab;
	public void OnEnable(){
		EndlessRefresh ();
	}

	public virtual void EndlessRefresh(){
		// Without a Backend instance, nothing is built.
		if (Backend.instance == null){
			return; // no Parse no highscores
		}

		List<Backend.EndlessScore> scores = Backend.instance.GetTopEndlessScores(GameInfo.CurrentEpisode);
		
		// With an empty list, the Not Available Text stays visible.
		if(scores.Count > 0){
			transform.FindChild ("Not Available Text").gameObject.SetActive (false);
			int max = 5;
			if(scores.Count < max){
				max = scores.Count;
			}
			for (int i = 0; i < max; i++) {
				GameObject row = Instantiate (HighscorePrefab, transform.FindChild ("Score Holder").transform.position, Quaternion.identity) as GameObject;
				ScoreBoardScroll scrollController = GetComponent<ScoreBoardScroll>();
				row.name = "HighscoreItem" + (i + 1).ToString ();
				row.transform.parent = scrollController.ScrollContainer.transform;
				// Rows are stacked 0.95 units apart. The third row (i = 2) sits at y -1.9 with
				// position 3.
				row.transform.localPosition = new Vector3(row.transform.parent.localPosition.x, -i * 0.95f, -0.1f);
				HighscoreItem scoreItem = row.GetComponent<HighscoreItem> ();
				scoreItem.Name.text = scores [i].user.name;
				scoreItem.Position.text = (i + 1).ToString ();
				scoreItem.Score.text = scores [i].score.ToString ("F1");
				scoreItem.ProfilePicture.sprite = Sprite.Create (scores[i].user.picture, new Rect(0,0,80,80),new Vector2 (0.5f, 0.5f));
			}
			
		
		}
	}
}
