/*
 * Drives the shop tutorial as a chain of panels. ShowTutorial opens the Tuning panel, and each
 * ChangeState call hides the current panel, advances GameInfo.TutorialShop from Tuning to
 * FreakShop to Helmet to Done, and shows the next panel.
 */
using UnityEngine;

public class TutorialShopManager : MonoBehaviour
{
	private static TutorialShopManager _instance;
	public GameObject Tuning;
	public GameObject FreakShop;
	public GameObject Helmet;

	// Instance
	public static TutorialShopManager instance
	{
		get
		{
			if (_instance == null)
				_instance = FindObjectOfType<TutorialShopManager>();
			return _instance;
		}
	}

	public void ShowTutorial()
	{
		Tuning.SetActive(true);
	}

	public void ChangeState()
	{
		// In Done or any other state a call does nothing.
		if(GameInfo.TutorialShop == Enums.TutorialShopState.Tuning)
		{
			Tuning.SetActive(false);
			GameInfo.TutorialShop = Enums.TutorialShopState.FreakShop;
			UIManagerMenu.instance.UpdateStats();
			FreakShop.SetActive(true);
		}
		else if(GameInfo.TutorialShop == Enums.TutorialShopState.FreakShop)
		{
			FreakShop.SetActive(false);
			GameInfo.TutorialShop = Enums.TutorialShopState.Helmet;
			Helmet.SetActive(true);
		}
		else if(GameInfo.TutorialShop == Enums.TutorialShopState.Helmet)
		{
			// The last step awards 20 premium credits, marks the shop tutorial completed and saves
			// player data.
			Helmet.SetActive(false);
			GameInfo.TutorialShop = Enums.TutorialShopState.Done;
			PlayerProgression.PremiumCredits += 20;
			UIManagerMenu.instance.UpdateStats();
			PlayerProgression.ShopTutorialCompleted = true;
			BellariaUtils.SavePlayerData();
		}
	}

}
