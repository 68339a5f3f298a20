/*
 * Fills the pre-level dialog from the current checkpoint's data each time it is enabled. It
 * updates the Facebook area, the star and challenge icons, the best time, the checkpoint title,
 * the fuel cost, the quick shop helmet icon and the upcoming-ad warning. Every element is located
 * by child path under this transform, so renaming a child in the hierarchy breaks the lookup.
 * Icons are first reset and then switched on per finished objective, so a dialog re-enabled for
 * another checkpoint shows nothing left over.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class LevelDialog : MonoBehaviour
{
	public GameObject FacebookContainer;
	public GameObject FacebookButton;
	public Sprite NoDamageIcon;
	public Sprite BallSackIcon;
		
	private void OnEnable()
	{
		// Logged-in players see the score board refreshed in place of the login button.
		if(FB.IsLoggedIn) 
		{	
			FacebookButton.SetActive(false);
			FacebookContainer.GetComponent<ScoreBoard>().Refresh();
		}
		else 
		{
			FacebookButton.SetActive(true);
		}
		
		// All stars and tick icons start hidden, and only completed objectives below turn them
		// back on.
		transform.FindChild("1st Star Sprite").GetComponent<SpriteRenderer>().enabled = false;
		transform.FindChild("2nd Star Sprite").GetComponent<SpriteRenderer>().enabled = false;
		transform.FindChild("3rd Star Sprite").GetComponent<SpriteRenderer>().enabled = false;
		transform.FindChild("Challenge 1/Challenge OK Icon").GetComponent<SpriteRenderer>().enabled = false;
		transform.FindChild("Challenge 2/Challenge OK Icon").GetComponent<SpriteRenderer>().enabled = false;
		transform.FindChild("Challenge 3/Challenge OK Icon").GetComponent<SpriteRenderer>().enabled = false;
		int objectiveCount = 0;
		// Objective types map to slots: Completed fills slot 1, FastTime fills slot 2, and both
		// NoDamage and BallSack fill slot 3, so whichever of those two comes later decides slot
		// 3's text and icon.
		foreach(Objective obj in GameInfo.CurrentCheckpointData.Objectives) 
		{
			if(obj is Completed)
			{
				if(obj.Done) 
				{
					transform.FindChild("1st Star Sprite").GetComponent<SpriteRenderer>().enabled = true;
					transform.FindChild("Challenge 1/Challenge OK Icon").GetComponent<SpriteRenderer>().enabled = true;
				}
			}
			else if(obj is FastTime)
			{
				if(obj.Done) 
				{
					transform.FindChild("2nd Star Sprite").GetComponent<SpriteRenderer>().enabled = true;
					transform.FindChild("Challenge 2/Challenge OK Icon").GetComponent<SpriteRenderer>().enabled = true;
				}
				// The challenge text is the translated label plus the required time in the basic
				// clock format.
				transform.FindChild("Challenge 2/Challenge Text").GetComponent<TextMesh>().text = 
					Translatable.GetTranslation("Challenge.BeatTime") + " " + 
						BellariaUtils.GetClockFormat((obj as FastTime).Requirement, Enums.ClockFormat.Basic);
			}
			else if(obj is NoDamage)
			{
				if(obj.Done) 
				{
					transform.FindChild("3rd Star Sprite").GetComponent<SpriteRenderer>().enabled = true;
					transform.FindChild("Challenge 3/Challenge OK Icon").GetComponent<SpriteRenderer>().enabled = true;
				}
				Translatable.SetTranslation(transform.FindChild("Challenge 3/Challenge Text").gameObject,"Challenge.NoDamage");
				transform.FindChild("Challenge 3/Challenge Icon").GetComponent<SpriteRenderer>().sprite = NoDamageIcon;
			}
			else if(obj is BallSack)
			{
				if(obj.Done) 
				{
					transform.FindChild("3rd Star Sprite").GetComponent<SpriteRenderer>().enabled = true;
					transform.FindChild("Challenge 3/Challenge OK Icon").GetComponent<SpriteRenderer>().enabled = true;
				}
				// A requirement outside 1 to 3 matches no case, so requirementKey keeps its
				// initial value when passed on.
				string requirementKey = string.Empty;
				int requirement = (int)(obj as BallSack).Requirement;
				switch(requirement)
				{
					case 1:
						requirementKey = "Challenge.DeliverOneSack";
						break;
					case 2:
						requirementKey = "Challenge.DeliverTwoSacks";
						break;
					case 3:
						requirementKey = "Challenge.DeliverThreeSacks";
						break;
				}
				Translatable.SetTranslation(transform.FindChild("Challenge 3/Challenge Text").gameObject, requirementKey);
				transform.FindChild("Challenge 3/Challenge Icon").GetComponent<SpriteRenderer>().sprite = BallSackIcon;
			}
			else if(obj is FireWindows)
			{
				print ("TODO JANE");
			}
			objectiveCount ++;
		}
		
		GameObject buyCreditsButton = transform.FindChild("Buy Credits Button").gameObject;
		GameObject buyItemButton = transform.FindChild("Buy Item Button").gameObject;
		GameObject playButton = transform.FindChild("Play Button").gameObject;
		GameObject bestTimeText = transform.FindChild("Best Time Text").gameObject;
		GameObject bestTime = transform.FindChild("Best Time").gameObject;
		GameObject checkpointText = transform.FindChild("Checkpoint Text").gameObject;
		
		// A best time of 0 is treated as "no recorded run", so both labels are blanked.
		if(GameInfo.CurrentCheckpointData.BestTime != 0)
		{
			bestTimeText.GetComponent<TextMesh>().text = Translatable.GetTranslation("UI.BestTime");
			bestTime.GetComponent<TextMesh>().text = BellariaUtils.GetClockFormat(GameInfo.CurrentCheckpointData.BestTime, Enums.ClockFormat.WatchClock);
		}
		else
		{
			bestTimeText.GetComponent<TextMesh>().text = string.Empty;
			bestTime.GetComponent<TextMesh>().text = string.Empty;
		}
		
		// The title is the translated map name of the current episode, followed by the checkpoint
		// number.
		checkpointText.GetComponent<TextMesh>().text = 
			Translatable.GetTranslation(Constants.Maps[GameInfo.CurrentEpisode]) + " " + GameInfo.CurrentCheckpoint;
		
		GameObject fuelCostText = transform.FindChild("Play Button/Play Checkpoint Sprite/Fuel Cost Text").gameObject;		
		GameObject fuelIcon = transform.FindChild("Play Button/Play Checkpoint Sprite/Fuel Icon").gameObject;
		
		// With unlimited fuel, the cost text and icon are hidden instead of showing a number.
		if(!PlayerProgression.UnlimitedFuel) 
		{
			fuelCostText.GetComponent<TextMesh>().text = GameInfo.CurrentEpisodeData.FuelCost.ToString();
		}
		else
		{
			fuelCostText.SetActive(false);
			fuelIcon.SetActive(false);
		}
		
		// Buy buttons are hidden and the play button shown on every enable, whatever an earlier
		// state left.
		buyCreditsButton.SetActive(false);
		buyItemButton.SetActive(false);
		playButton.SetActive(true);
		
		// The icon is only swapped toward unlimited here, and nothing in this method swaps it
		// back.
		if(GameInfo.UnlimitedHelmetEnabled)
		{
			transform.FindChild("Quick Shop/Helmet Cell/Helmet Icon").GetComponent<SpriteRenderer>().enabled = false;
			transform.FindChild("Quick Shop/Helmet Cell/UnlimitedHelmet Icon").GetComponent<SpriteRenderer>().enabled = true;
		}
		
		// Only unpaid players are handled, so for paid players the ad dialog keeps whatever state
		// it had. After 6 plays without an ad the warning can show. At 3 or more plays without a
		// forced ad it depends on the noSkipAd placement; otherwise it depends on the default
		// placement. Boss battles never show it.
		if(!PlayerProgression.Paid)
		{
			if(PlayerProgression.TimesPlayedWithoutAd >= 6 )
			{
				if(PlayerProgression.TimesPlayedWithoutForcedAd >= 3)
				{
					if(!GameInfo.BossBattle && Advertisement.isReady("noSkipAd") && PlayerProgression.Paid == false) 
					{
						transform.FindChild("Ad Coming Dialog").gameObject.SetActive(true);
					}
					else
					{
						transform.FindChild("Ad Coming Dialog").gameObject.SetActive(false);
					}
				}
				else if(!GameInfo.BossBattle && Advertisement.isReady(null)) 
				{
					transform.FindChild("Ad Coming Dialog").gameObject.SetActive(true);
				}
				else
				{
					transform.FindChild("Ad Coming Dialog").gameObject.SetActive(false);
				}
			}
			else
			{
				transform.FindChild("Ad Coming Dialog").gameObject.SetActive(false);
			}
		}
	}
	
}
