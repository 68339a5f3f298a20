using System;
using System.Collections.Generic;

/**
 * Data class for all the game data that needs to
 * be serialized in a file
 */
[Serializable]
public class SerializablePlayerData
{
	
	public int Level;
	public int Experience;
	public int Credits;
	public int PremiumCredits;
	public int Fuel;
	public int MaxFuel;
	/// <summary>
	/// Progression is saved as two indices, which have no matching field in BaseData.
	/// </summary>
	public int CheckpointProgression;
	public int EpisodeProgression;

	public bool TutorialCompleted;
	/// <summary>
	/// Named ShopTutorialComplete here but ShopTutorialCompleted in BaseData, so copying between
	/// them must map the two names by hand.
	/// </summary>
	public bool ShopTutorialComplete;
	public bool Paid;

	public bool UnlimitedFuel;
	public bool UnlimitedHelmet;

	public int LastActiveVehicle;

	public DateTime LastRefuel;

	public Stats Stats;

	public List<Reclaim> Reclaims;

	public List<SerializableVehicle> BoughtVehicles;

	public List<SerializableFreakItem> BoughtFreakItems;

	public List<SerializableEpisode> Episodes;

}
