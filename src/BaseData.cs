/*
 * Holds the player's whole game state: level, experience, both currencies, fuel, tutorial and
 * purchase flags, vehicles, episodes, items, reclaims, stats and timing fields. The constructor
 * sets up a fresh game at level 1 with 5000 credits, 100 premium credits and 10 of 10 fuel. It
 * starts the refuel clock at the current local time, builds the vehicle, episode and item lists
 * through BellariaUtils, and starts with no reclaims.
 */
using System;
using System.Collections.Generic;
using FreakData;

/**
 * Data class for all data related to the game
 */
public class BaseData {

	public int Level;
	public int Experience;
	public int Credits;
	public int PremiumCredits;

	public int Fuel;

	public int MaxFuel;

	public bool TutorialCompleted;
	public bool ShopTutorialCompleted;
	
	public List<Vehicle> Vehicles { get; set; }

	public List<Episode> Episodes { get; set; }

	public List<FreakItem> FreakItems { get; set; }

	public List<Reclaim> Reclaims { get; set; }

	public int LastActiveVehicle { get; set; }

	public Stats Stats { get; set; }

	public bool UnlimitedFuel;
	public bool UnlimitedHelmet;

	public bool Paid;

	public DateTime LastRefuel;

	public DateTime LastDailyChallenge;
	
	public BaseData()
	{
		Level = 1;
		Experience = 0;
		Credits = 5000;
		PremiumCredits = 100;
		Stats = new Stats();
		Fuel = 10;
		MaxFuel = 10;
		LastRefuel = DateTime.Now;
		Vehicles = BellariaUtils.CreateBaseVehicles();
		Episodes =  BellariaUtils.CreateBaseEpisodes();
		FreakItems = BellariaUtils.CreateFreakItems();
		Reclaims = new List<Reclaim>();
	}

}
