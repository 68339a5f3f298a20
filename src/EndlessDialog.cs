/*
 * Fills the endless-mode dialog each time it is enabled. It shows the Facebook button or refreshes
 * the scoreboard depending on login, and writes the best endless score and fuel cost into child
 * text meshes found by path. It also swaps the helmet icon when the unlimited helmet is on. A
 * static accessor finds the instance in the scene lazily.
 */
using UnityEngine;

public class EndlessDialog : MonoBehaviour 
{
	private static EndlessDialog _instance;
	
	public GameObject FacebookContainer;
	public GameObject FacebookButton;
	public GameObject PlayEndlessButton;

	public static EndlessDialog instance
	{	
		get
		{
			// The instance is looked up on first access and cached; with no EndlessDialog in the
			// scene the getter returns null and searches again on later calls.
			if (_instance == null) 
				_instance = GameObject.FindObjectOfType<EndlessDialog>();
			
			return _instance;
		}
	}

	private void OnEnable()
	{
		if (FB.IsLoggedIn) 
		{
			FacebookButton.SetActive(false);
			FacebookContainer.GetComponent<ScoreBoard>().EndlessRefresh();
		}
		else
			FacebookButton.SetActive(true);

		//setup my best score
		GameObject bestScoreTextObject = transform.FindChild("Best Score Text").gameObject;
		GameObject bestScoreObject = transform.FindChild("Best Score").gameObject;
		// A score of zero counts as none recorded, so both labels are blanked; otherwise it shows
		// one decimal, e.g. 12.345 becomes 12.3.
		if (GameInfo.CurrentEpisodeData.EndlessScore != 0) 
		{
			bestScoreTextObject.GetComponent<TextMesh>().text = Translatable.GetTranslation("UI.Record");
			bestScoreObject.GetComponent<TextMesh>().text = GameInfo.CurrentEpisodeData.EndlessScore.ToString("F1");
		}
		else
		{
			bestScoreTextObject.GetComponent<TextMesh>().text = string.Empty;
			bestScoreObject.GetComponent<TextMesh>().text = string.Empty;
		}

		//setup FuelCost texts
		GameObject fuelCostTextObject = transform.FindChild("Play Button/Play Checkpoint Sprite/Fuel Cost Text").gameObject;
		GameObject fuelCostIconObject = transform.FindChild("Play Button/Play Checkpoint Sprite/Fuel Icon").gameObject;
		if (!PlayerProgression.UnlimitedFuel)
		 	fuelCostTextObject.GetComponent<TextMesh>().text = GameInfo.CurrentEpisodeData.EndlessFuelCost.ToString();
		else 
		{
			fuelCostTextObject.SetActive(false);
			fuelCostIconObject.SetActive(false);
		}

		PlayEndlessButton.SetActive(true);
		
		//hide helmet cell if unlimited?
		if (GameInfo.UnlimitedHelmetEnabled) 
		{
			transform.FindChild("Quick Shop/Helmet Cell/Helmet Icon").GetComponent<SpriteRenderer>().enabled = false;
			transform.FindChild("Quick Shop/Helmet Cell/UnlimitedHelmet Icon").GetComponent<SpriteRenderer>().enabled = true;
		}
	}
}
