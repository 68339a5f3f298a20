using System;
using UnityEngine;

namespace Enums
{
    public enum Achievement
    {
        /// <summary>
        /// Member names differ from the id strings in Constants, for example Deaths here versus
        /// "Death" there. So ToString() on a member does not give an achievement id.
        /// </summary>
        FrontFlip,
        BackFlip,
        MetersTravelled,
        AirTime,
        Deaths,
        AllStarHillBilly,
        AllStarGhetto,
        AllStartFuturo,
        AllStarCommunism,
        AllStarSugar,
        RoadKills,
    }

    //generations of android, which will be used to choose the right resource quality folder when loading
	public enum AndroidFamily 
	{
	    Two, 
	    Four 
	}

    /// <summary>
    /// Members are numbered from 0 (Background) to 15 (Foreground) in declaration order. Inserting
    /// a layer renumbers every member after it.
    /// </summary>
    public enum SpriteLayer 
	{
		//Layer zero is sky background
	    Background, 

		/* this group follows the topology of the terrain */

		//elements here follow the terrain topology
	    StuffBehindRoad, 
		//collectible objects -- FIXED
		Coins, 
		//road, graound (asphalt, grass...) -- FIXED
		Road, 
		//side topology
	    StuffFrontOfRoad,

		/* this group does not follow topology but it collides with player */

		//"flexible" active objects that can interrupt the game (Based on player's reaction )
	    RoadActiveObjects,

		/* this group is the boss group and represents stuff that moves independently of the road*/
		//stuff behind boss.
        StuffBehindBoss,
	    //boss body -- PUT FIXED ELEMENTS IN FRONT, flexible in behind 
	    BossBody,
		//boos car / little car or any item of what the is composed... -- PUT FIXED ELEMENTS IN FRONT, flexible in behind 
	    BossCar,
		//elements in front of boss.
        StuffFrontOfBoss,

		/* this group represents stuff rendering in same topology as player, but it is not influenced by physical colissions*/
		//stuff behind player (flexible element just for matters of looks)
        StuffBehindPlayer,
		//player body -- PUT FIXED ELEMENTS IN FRONT, flexible in behind 
	    PlayerBody,
		//player car -- PUT FIXED ELEMENTS IN FRONT, flexible in behind 
	    PlayerCar,
		//stuff in front of player
        StuffFrontOfPlayer,

		/* this group is for objects that follow the topology but do not collide in the game. For instance..*/

		//static objects in the road game (Not representing competition)
        RoadForegroundStaticObjects,

        //Layer where everything in the map that doesn't influence the game is rendered (Road, Bosses, etc)
	    Foreground
	}

	//Block types for procedural generated levels
	public enum BlockType 
	{ 
		//No collision declaration
		Noise, 
		//Generated graphics from points
		Generated, 
		//Drawn levels by an artist
		Drawn 
	}

    /// <summary>
    /// These share names with TerrainLength but hold 0, 1 and 2, so converting one enum to the
    /// other by number does not carry the size.
    /// </summary>
    public enum BlockLength { Short, Medium, Long }
    /// <summary>
    /// Each length doubles the one before: 32768 = 2^15, 65536 = 2^16, 131072 = 2^17.
    /// </summary>
    public enum TerrainLength { Short = 32768, Medium = 65536, Long = 131072 }

	public enum FreakItem 
	{ 
		//Break the fall once per flight
		Helmet, 
		//Drives ghostly next to you
		GhostCar, 
		//Removes "spin control loss", allowing you to recover from a flip easier
		PowerGrip,
		//Boost
		Boost, 
		//Helmet wont end the flight 
		UnlimitedHelmet,
		//Treasure magnets
		Magnet, 
		//+3 seconds of treasure magnets
		Spring, 
		//+50 points for each passing silver coin
		ballon,
		//+30 seconds for time challenges
		ExtraTime, 
	}

    public enum BuyDialog
    {
        Car,
        Upgrade,
        FreakStuff
    }

    //drive type of a car
    public enum CarType
    {
        RearWheelDrive,
        FourWheelDrive,
        SixWheelDrive
    }

    //Type of item
    public enum ItemType
    {
	    //Item gets destroyed when used
        Consumable,
	    //You can use x amount of times
        Durable
    }

	public enum GraphicsQuality
	{
	    HD,
	    SD
	}

	public enum TutorialArrows
	{
	    BrakeSpin,
	    GasSpin
	}

	//steps of the shop tutorial
	public enum TutorialShopState
	{
		Tuning,
		FreakShop,
		Helmet,
		Done
	}

    //used for control purposes
	public enum GameMode { Normal, Challenge, Boss }

    //used for control purposes
	public enum Boss 
	{
	    /// <summary>
	    /// None is 0, so default(Boss) is None. Hillbilly through NorvaVel then carry 1 to 6,
	    /// the same numbers as the matching Episode members.
	    /// </summary>
	    None,
	    Hillbilly, 
	    Ghetto, 
	    Scifi, 
	    Communism, 
	    Escobar, 
	    NorvaVel 
	}

	//episodes of the game
	public enum Episode
	{
		/// <summary>
		/// Prologue is 0 and Holydriver is 11. Constants.Maps lists its twelve keys in this same
		/// order, so adding an episode means inserting its map key at the same position.
		/// </summary>
		Prologue,
		Hillbilly,
		Ghetto,
		Scifi,
		Communism,
		Escobar,
		NorvaVel,
		Pyroland,
		Dragrace,
		Madbilly,
		Winter,
		Holydriver
	}

	public enum DeathType 
	{
	    TimeUp, //Player died from time running out
	    Damage, //Player died from hitting too much
	    Explode, //Player died from exploding
	    BossLose //Player died from boss lost
	}

	//Different cars
	public enum Vehicle 
	{
	    /// <summary>
	    /// Eleven members, numbered 0 to 10. Constants has a language key and a description key for
	    /// all eleven.
	    /// </summary>
	    First, 
	    Second, 
	    Third,
	    Fourth,
	    Fifth,
	    Sixth,
	    Seventh,
	    Eighth,
	    Ninth,
	    Tenth,
	    Eleventh
	}

	//game mode modes for notifications
	public enum NotificationType
	{
		/// <summary>
		/// These explicit values, spaced 100 apart, stay fixed if members are reordered, unlike the
		/// implicitly numbered enums here.
		/// </summary>
		DailyChallenge = 100,
		Refilled = 200,
		BossAvailable = 300,
		LongTimeNoSee = 400,
		SpinWheel = 500
	}
	
	//enums for upgrade slider
	public enum CarUpgrade
	{
		/// <summary>
		/// Suspension comes before Tires here, while the UPGRADE_*_LANGUAGE_KEY constants list
		/// Tires first, so positions do not pair the two lists.
		/// </summary>
		TopSpeed, //Upgrade engine 
		Spin, //Upgrade spin
        Suspension, //Upgrade suspension
	    Tires //Upgrade tires
	}

	// Enum for language, used in language manager class
	public enum Language
	{
		/// <summary>
		/// Auto is 0, so an unset Language reads as Auto. Constants.AvailableLanguages is not
		/// index-aligned with this enum: it has no Auto entry and includes "de", which has no
		/// member here.
		/// </summary>
		Auto,
		English,
		Finnish,
		Spanish,
		Russian,
		Italy,
		Chinese,
		Korean
	}

	//Window types, basically scenes but not used in Unity
    public enum Window 
	{
	    Splash, 
	    Start, 
	    EpisodeSelector, 
	    Garage, 
	    LevelPreview, 
	    Tuning, 
	    Game, 
	    Pause, 
	    Options,
	    BuyDialog, 
	    Shop, 
	    Fuel, 
	    Retry, 
	    Result, 
	    Controls,
	    Stats, 
	    Daily, 
	    UseGems, 
	    BuyGems, 
	    Rate, 
	    HowTo, 
	    Credits, 
	    QuitConfirmation, 
	    Dead, 
	    Victory, 
	    OutOfFuel,
		BossPreview,
		EndlessPreview,
		SpinWheel,
		FacebookConnectDialog,
		UpgradeNotificationDialog,
		GoreNotificationDialog,
		ExtraLevels
	}

	//options category
    public enum OptionsTab 
	{ Options, 
	    Services, 
	    Credits 
	}

	//stats category
	public enum StatsTab
	{
		Achievements,
		Stats
	}

	//game currency type
	public enum CreditType
	{
		All,
		Credits,
		PremiumCredits
	}

	//car upgrades
    public enum Tab 
	{ 
		Car, 
		Character, 
		FreakStuff 
	}

	//Direction
    public enum Direction 
	{ 
		Left, 
		Right, 
		Up, 
		Down 
	}

	//objectives of a level
	public enum Objective
    {
        None,
        Completed,
        FastTime, 
        NoDamage,  
        BallSackCount
    }

	//time scale option
	public enum TimeScale
	{
		Slow,
		Normal,
		Stop
	}

	//Objectvies that are completed on boss level
    public enum ObjectivesCompleted
    {
        /// <summary>
        /// Each member is one bit: 1, 2, 4, 8, 16. Combine them with |, so First | Third = 5 and
        /// all five together = 31. Test a bit with (value &amp; Third) != 0. There is no [Flags]
        /// attribute, so ToString on a combination prints the number, such as "5".
        /// </summary>
        None = 0,
        First = 1 << 0,
        Second = 1 << 1,
        Third = 1 << 2,
        Fourth = 1 << 3,
        Fifth = 1 << 4
    }

	//clock time format options
    public enum ClockFormat
    {
        Basic,
        WatchClock,
        Casual
    }

	//scenes
    public enum Scene 
	{ 
		Init,
		Menu, 
	    Preloader, 
	    Game, 
	    Daily, 
	    CutScene,
		SpinWheel 
	}
	//cutscene determines when the scene happens, pre- or end scene
	public enum CutScene
	{
		PreScene,
		AfterScene
	}

	//score board types
    public enum ScoreBoardType
    {
        Normal,
        Endless
    }

	// Ui sounds used in SoundManager
    public enum UISounds 
	{ 
	    Default, 
	    Tab, 
	    Curtain, 
	    CashRegister, 
	    CheckpointChing, 
	    UpgradeSound, 
	    Gasoline, 
	    Splitter,
		Jingle,
		CheckpointJingle
	}
	
	//available guis every direction
	public enum GUIPosition
	{
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight
	}
	
	//scroll type
	public enum ScrollDirection
	{
		Horizontal,
		Vertical
	}
}
