/*
 * Shows one of three content containers, Options, Services or Credits, and hides the other two.
 * OnEnable applies the stored activeTab; SwitchTab applies its argument. Only OnEnable's Services
 * case also chooses the platform services group.
 */
using UnityEngine;

public class OptionsDialog : MonoBehaviour 
{
	public GameObject TabContainer;
	public GameObject OptionsContainer;
	public GameObject ServicesContainer;
	public GameObject CreditsContainer;
	
	private Enums.OptionsTab activeTab;
	
	public GameObject androidServices;
	public GameObject iosServices;

	private void OnEnable()
	{
		// Each case turns one container on and the other two off, so only one is visible; a value
		// that matches no case changes nothing.
		switch(activeTab)
		{
		case Enums.OptionsTab.Options:
			OptionsContainer.SetActive(true);
			ServicesContainer.SetActive(false);
			CreditsContainer.SetActive(false);
			break;
		case Enums.OptionsTab.Services:
			ServicesContainer.SetActive(true);
			OptionsContainer.SetActive(false);
			CreditsContainer.SetActive(false);
			
			// Shows the Android group and hides the iOS group; SwitchTab leaves both groups as
			// they are.
			androidServices.SetActive(true);
			iosServices.SetActive(false);
			break;
		case Enums.OptionsTab.Credits:
			CreditsContainer.SetActive(true);
			OptionsContainer.SetActive(false);
			ServicesContainer.SetActive(false);
			break;
		}
	}
	
	public void SwitchTab(Enums.OptionsTab tab)
	{
		switch(tab)
		{
		case Enums.OptionsTab.Options:
			OptionsContainer.SetActive(true);
			ServicesContainer.SetActive(false);
			CreditsContainer.SetActive(false);
			break;
		case Enums.OptionsTab.Services:
			ServicesContainer.SetActive(true);
			OptionsContainer.SetActive(false);
			CreditsContainer.SetActive(false);
			break;
		case Enums.OptionsTab.Credits:
			CreditsContainer.SetActive(true);
			OptionsContainer.SetActive(false);
			ServicesContainer.SetActive(false);
			break;
		}
	}
}
