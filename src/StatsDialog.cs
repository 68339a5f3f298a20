/*
 * SwitchTab shows either the Achievements or the Stats container and hides the other. OnEnable
 * only sets the services groups, showing the Android group and hiding the iOS group.
 */
using UnityEngine;

public class StatsDialog : MonoBehaviour 
{
	public GameObject TabContainer;
	public GameObject AchievementsContainer;
	public GameObject StatsContainer;
	
	private Enums.StatsTab activeTab;
	
	public GameObject iosServices;
	public GameObject androidServices;

	private void OnEnable()
	{
		androidServices.SetActive(true);
		iosServices.SetActive(false);
	}
	
	public void SwitchTab(Enums.StatsTab tab)
	{
		// A tab that matches neither case leaves both containers as they were.
		switch(tab)
		{
		case Enums.StatsTab.Achievements:
			AchievementsContainer.SetActive(true);
			StatsContainer.SetActive(false);
			break;
		case Enums.StatsTab.Stats:
			StatsContainer.SetActive(true);
			AchievementsContainer.SetActive(false);
			break;
		}
	}
}
