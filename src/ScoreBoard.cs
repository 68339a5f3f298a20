/*
 * Fills the scoreboard from Backend results. Refresh shows the fastest times for the current
 * episode and checkpoint. EndlessRefresh shows the best endless scores and also puts profile
 * pictures on the podium. Each creates one row per result, up to five, under the scroll container,
 * and hides the Facebook button once any result exists. An empty list changes nothing.
 */
using UnityEngine;
using Soomla;
using System;
using Enums;

public class ScoreBoard : MonoBehaviour 
{	
	public GameObject HighscorePrefab;
	public GameObject FacebookButton;
	public GameObject[] PodiumTop3;

	public virtual void Refresh()
	{
		var resultsList = Backend.instance.GetTopTimes(GameInfo.CurrentEpisode,GameInfo.CurrentCheckpoint);

		if(resultsList.Count > 0)
		{
			// Caps the rows at five, so three results give three rows.
			int count=5;

			if(resultsList.Count < count)
			{
				count=resultsList.Count;
			}

			for(int i=0;i<count;i++)
			{
				var row = Instantiate(HighscorePrefab, transform.FindChild("Score Holder").transform.position, Quaternion.identity) as GameObject;
				var scroll = GetComponent<ScoreBoardScroll>();
				row.name="HighscoreItem"+(i+1);
				row.transform.parent=scroll.ScrollContainer.transform;
				// Rows stack downward 0.95 units apart, e.g. row 1 at y 0 and row 3 at -1.9, all
				// at z -0.1.
				row.transform.localPosition=new Vector3(row.transform.parent.localPosition.x,-i*0.95f,-0.1f);
				
				var scoreItem=row.GetComponent<HighscoreItem>();
				scoreItem.Name.text=resultsList[i].user.name;
				scoreItem.Position.text=(i+1).ToString();
				scoreItem.Score.text=BellariaUtils.GetClockFormat(resultsList[i].time,ClockFormat.WatchClock);
				// The 80 by 80 rect from the bottom-left corner needs the picture to be at least
				// 80 pixels square.
				scoreItem.ProfilePicture.sprite=Sprite.Create(resultsList[i].user.picture,new Rect(0,0,80,80),new Vector2(0.5f,0.5f));
			}

			if(FacebookButton.activeSelf)
			{
				FacebookButton.SetActive(false);
			}
		}
	}

	public virtual void EndlessRefresh()
	{
		var resultsList = Backend.instance.GetTopEndlessScores(GameInfo.CurrentEpisode);

		if(resultsList.Count > 0)
		{
			var count=5;
			
			if(resultsList.Count < count)
			{
				count=resultsList.Count;
			}

			for(int i=0;i<count;i++)
			{
				GameObject row = Instantiate(HighscorePrefab, transform.FindChild("Score Holder").transform.position, Quaternion.identity) as GameObject;
				ScoreBoardScroll scroll = GetComponent<ScoreBoardScroll>();
				row.name="HighscoreItem"+(i+1);
				row.transform.parent=scroll.ScrollContainer.transform;
				row.transform.localPosition=new Vector3(row.transform.parent.localPosition.x,-i*0.95f,-0.1f);
				
				var scoreItem=row.GetComponent<HighscoreItem>();
				scoreItem.Name.text=resultsList[i].user.name;
				scoreItem.Position.text=(i+1).ToString();
				// Endless scores show one decimal place instead of the clock format used for
				// times.
				scoreItem.Score.text=resultsList[i].score.ToString("F1");
				scoreItem.ProfilePicture.sprite=Sprite.Create(resultsList[i].user.picture,new Rect(0,0,80,80),new Vector2(0.5f,0.5f));
			}

			if(FacebookButton.activeSelf)
			{
				FacebookButton.SetActive(false);
			}

			int index=0;
			var podiumSlots=PodiumTop3.Length;

			// The podium uses a second fetch of the same list and fills slots in order until slots
			// or scores run out. With two scores and three slots, the third slot keeps its sprite.
			// The value 42 is pixels per unit.
			var podiumList = Backend.instance.GetTopEndlessScores(GameInfo.CurrentEpisode);

			foreach(var score in podiumList)
			{
				PodiumTop3[index].GetComponentInChildren<SpriteRenderer>().sprite=Sprite.Create(score.user.picture,new Rect(0,0,80,80),new Vector2(0.5f,0.5f),42);
				index++;
				if(index>podiumSlots-1)
				{
					break;
				}
			}
		}
	}
}
