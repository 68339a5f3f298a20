/*
 * Sets up the boss dialog each time it is enabled, choosing between a playable view and a locked
 * view for the current episode. The boss is available only when the current checkpoint is unlocked
 * and the episode's unlocked stars reach its star requirement. Otherwise each requirement tick
 * shows its own state and the star progress is written. SelectReward fills the reward block, and
 * for the Escobar episode SetEscobarDialog may swap the play button for a bonus requirement, which
 * OnDisable undoes.
 */
using UnityEngine;

public class BossDialog : MonoBehaviour {

	public GameObject AvailableContainer;
	public GameObject NotAvailableContainer;
	public GameObject BlockContainer;
	public GameObject BlockContainerLastBoss;
	
	public SpriteRenderer StarOkIcon;
	public SpriteRenderer LevelOkIcon;

	public Sprite[] CarIcons;
	
	private GameObject fuelCostText;
	private GameObject starRequirementsText;
	
	void OnEnable () {
	
		// The block is shown first and is hidden again only for a beaten boss or by SelectReward
		// for episode 5.
		BlockContainer.SetActive(true);
		transform.FindChild("Boss Name Text").GetComponent<TextMesh>().text = GameInfo.CurrentEpisodeData.BossName;
	
		if (GameInfo.CurrentCheckpointData.Unlocked && GameInfo.CurrentEpisodeData.GetStarsUnlocked() >= GameInfo.CurrentEpisodeData.BossStarRequirements)  {

			NotAvailableContainer.SetActive(false);
			AvailableContainer.SetActive(true);

			// The cost text is written only when fuel is limited; with unlimited fuel the label
			// and its icon are hidden instead.
			if(!PlayerProgression.UnlimitedFuel)
			{
				fuelCostText = AvailableContainer.transform.FindChild("Play Button/Fuel Cost Text").gameObject;
				fuelCostText.GetComponent<TextMesh>().text = (GameInfo.CurrentEpisodeData.FuelCost).ToString();
			}
			else
			{
				AvailableContainer.transform.FindChild("Play Button/Fuel Cost Text").gameObject.SetActive(false);
				AvailableContainer.transform.FindChild("Play Button/Fuel Icon").gameObject.SetActive(false);
			}
			
			

			// A beaten boss shows the translated notice and no reward block, so SelectReward is
			// skipped.
			if(GameInfo.CurrentEpisodeData.BossBeaten == true)
			{
				transform.FindChild("Boss Already Beaten Text").gameObject.SetActive(true);
				transform.FindChild("Boss Already Beaten Text").GetComponent<TextMesh>().text = Translatable.GetTranslation("UI.BossAlreadyBeaten",false);
				BlockContainer.SetActive(false);
			}
			else
			{
				transform.FindChild("Boss Already Beaten Text").gameObject.SetActive(false);
				SelectReward();
			}
		}
		else
		{
			NotAvailableContainer.SetActive(true);	
			AvailableContainer.SetActive(false);	
			
			// Each condition shows its own tick icon only while it is met, and both can be off at
			// once.
			if(!GameInfo.CurrentCheckpointData.Unlocked)
			{
				LevelOkIcon.enabled = false;
			}
			else
			{
				LevelOkIcon.enabled = true;
			}
			
			if(GameInfo.CurrentEpisodeData.GetStarsUnlocked() < GameInfo.CurrentEpisodeData.BossStarRequirements)
			{
				StarOkIcon.enabled = false;	
			}
			else
			{
				StarOkIcon.enabled = true;
			}
			

			// The locked view still fills the reward block through SelectReward.
			transform.FindChild("Boss Already Beaten Text").gameObject.SetActive(false);
			SelectReward();

			starRequirementsText = NotAvailableContainer.transform.FindChild("Star Cell/Star Text").gameObject;
			starRequirementsText.GetComponent<TextMesh>().text = BellariaUtils.GetStarText(GameInfo.CurrentEpisodeData.GetStarsUnlocked()
			                                                                        ,GameInfo.CurrentEpisodeData.BossStarRequirements);
		}
		
		// This check runs after either branch, so it also runs when the boss is locked, but it
		// only touches controls inside the available container.
		if(GameInfo.CurrentEpisodeData is FreakData.Escobar)
		{
			SetEscobarDialog();
		}
	}
	
	void SelectReward()
	{
		
		// Episode 5 shows the last-boss block and fills none of the reward fields.
		if(GameInfo.CurrentEpisode == 5)
		{
			BlockContainer.SetActive(false);
			BlockContainerLastBoss.SetActive(true);
		}else
		{
			BlockContainer.SetActive(true);
			BlockContainerLastBoss.SetActive(false);
			
			// Car icons are indexed from episode 1, so episode 3 uses CarIcons[2].
			transform.FindChild("Block Container/1st Reward Sprite/Car Reward Sprite").GetComponent<SpriteRenderer>().sprite = CarIcons[(GameInfo.CurrentEpisode - 1)];
			transform.FindChild("Block Container/2nd Reward Sprite/Token Reward Text").GetComponent<TextMesh>().text = GameInfo.CurrentEpisodeData.CreditsReward.ToString();
			
			// A premium-credit reward of zero puts the key reward in the third slot; any other
			// value shows the token sprite with that amount.
			if(GameInfo.CurrentEpisodeData.PremiumCreditsReward == 0)
			{
				transform.FindChild("Block Container/3rd Reward Sprite/Key Reward Sprite").gameObject.SetActive(true);
				transform.FindChild("Block Container/3rd Reward Sprite/Key Reward Text").gameObject.SetActive(true);
				transform.FindChild("Block Container/3rd Reward Sprite/Token Reward Text").gameObject.SetActive(false);
				transform.FindChild("Block Container/3rd Reward Sprite/Token Reward Sprite").gameObject.SetActive(false);
			}else
			{
				transform.FindChild("Block Container/3rd Reward Sprite/Key Reward Sprite").gameObject.SetActive(false);
				transform.FindChild("Block Container/3rd Reward Sprite/Key Reward Text").gameObject.SetActive(false);
				transform.FindChild("Block Container/3rd Reward Sprite/Token Reward Text").gameObject.SetActive(true);
				transform.FindChild("Block Container/3rd Reward Sprite/Token Reward Sprite").gameObject.SetActive(true);
				transform.FindChild("Block Container/3rd Reward Sprite/Token Reward Text").GetComponent<TextMesh>().text = GameInfo.CurrentEpisodeData.PremiumCreditsReward.ToString();
			}
		}
	}

	void SetEscobarDialog()
	{
		// Unless the current vehicle is the Escobar car, the play button is hidden and the bonus
		// requirement is shown.
		if (!(GameInfo.CurrentVehicle is FreakData.EscobarCar)) {
			AvailableContainer.transform.FindChild("Play Button").gameObject.SetActive(false);
			AvailableContainer.transform.FindChild("Bonus Requirement").gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Puts the play button back and hides the bonus requirement, so the next OnEnable starts from
	/// the default layout; SetEscobarDialog only ever hides the button.
	/// </summary>
	void OnDisable()
	{
		AvailableContainer.transform.FindChild("Play Button").gameObject.SetActive(true);
		AvailableContainer.transform.FindChild("Bonus Requirement").gameObject.SetActive(false);
	}	
}
