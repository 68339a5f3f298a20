/*
 * Gathers the game's fixed values in one class: stored-setting and save keys, scene names, asset
 * paths, localization keys, colors, and per-episode tuning tables for fuel cost, checkpoints,
 * rewards and boss star requirements. Each table is a set of separate fields prefixed by episode
 * name rather than an array, so code picks a value by naming the field, and a new episode needs
 * one new field in every table. The static arrays keep enum order where it matters: Maps has
 * twelve keys in Enums.Episode order, so Maps[(int)Episode.Scifi], index 3, is Map.Scifi. No
 * member has logic; the static fields are set once by their initializers.
 */
using UnityEngine;

/// <summary>
/// Every const below is a compile-time constant that C# copies into each place that reads it, while
/// the static fields are read at run time; only the static fields can change while the game runs.
/// </summary>
public class Constants
{
    //serialization
    public const string SERIALIZATION_VERSION = "1.1";
    public const string SERIALIZATION_STRING = "SERIALIZATION";

    public const string ENCRYPTED = "ENCRYPTED";
    public const string SALAISUUS_1_0_0 = "SECRET_PLACEHOLDER";

    //scenes (Don't forget to update Build Settings scene order)
    public const string CUTSCENE = "CutScene";
    /// <summary>
    /// Scene names are literal strings with no link to Enums.Scene, so renaming a scene asset means
    /// editing the matching constant here by hand.
    /// </summary>
    public const string PRELOADER_SCENE = "PreloaderScene";
    public const string SPLASH_SCENE = "SplashScene";
    public const string MENU_SCENE = "MenuScene";
    public const string GAME_SCENE = "GameScene";
    public const string DAILY_SCENE = "DailyScene";
    public const string INIT_SCENE = "InitScene";

    public const string FACEBOOK_URL = "https://www.facebook.com/pages/Example-Page/100000000000000";

    /// <summary>
    /// Each key's value is its own name, so two constants holding equal strings would address the
    /// same stored entry.
    /// </summary>
    public const string PROLOGUE_SHOWN = "PROLOGUE_SHOWN";

    //date format for naming bellaria
	public const string BELLARIA_DATE = "yyyyMMdd";

    //playerprefs variables
	public const string CREDITS = "CREDITS";
	/// <summary>
	/// Kept apart from CREDITS so the two currencies, matching Enums.CreditType's Credits and
	/// PremiumCredits, sit under different keys.
	/// </summary>
	public const string PREMIUM_CREDITS = "PREMIUM_CREDITS";

	/// <summary>
	/// Boolean settings are stored as these upper-case strings; string equality is case-sensitive,
	/// so true.ToString(), which gives "True", does not equal TRUE.
	/// </summary>
	public const string TRUE = "TRUE";
	public const string FALSE = "FALSE";

	public const string SFX_ENABLED = "SFX_ENABLED";
	public const string MUSIC_ENABLED = "MUSIC_ENABLED";

	public const string GORE_ENABLED = "GORE_ENABLED";

	public const string VEHICLES = "VEHICLES";

	public const string PROGRESS_EPISODE = "PROGRESS_EPISODE";
	public const string PROGRESS_CHECKPOINT = "PROGRESS_CHECKPOINT";
	/// <summary>
	/// PROGRESS_EPISODE_CHECKPOINT is its own key, not built by joining the two above, so its
	/// stored value is independent of theirs.
	/// </summary>
	public const string PROGRESS_EPISODE_CHECKPOINT = "PROGRESS_EPISODE_CHECKPOINT";

    //android textures quality suffixes
    public const string HD_PREFIX = "-HD";
	/// <summary>
	/// Despite the names, both values start with a hyphen, so appending one to a base name such as
	/// Road gives Road-SD.
	/// </summary>
	public const string SD_PREFIX = "-SD";

    /// <summary>
    /// Platform tags are upper-case words with no hyphen, unlike the quality strings above.
    /// </summary>
    public const string IOS_PLATFORM_PREFIX = "IOS";
	public const string ANDROID_PLATFORM_PREFIX = "ANDROID";

    public const string CURRENT_LANGUAGE = "CURRENT_LANGUAGE";

    //values
	public const float NORMAL_GRAVITY = -9.81f;
	/// <summary>
	/// Declared float from an integer literal, so the value is exactly 10f and an int divided by it
	/// stays in floating point: 125 / DISTANCE_DIVIDER gives 12.5, not 12.
	/// </summary>
	public const float DISTANCE_DIVIDER = 10;
	public const float ENDLESS_SPAWNING_OFFSET = 20; //how far away endless road spawns when going forward

	/// <summary>
	/// 7 spans Episode values 0 to 6, Prologue through NorvaVel, out of the twelve members of
	/// Enums.Episode.
	/// </summary>
	public const int EPISODE_MAX_COUNT = 7;
	/// <summary>
	/// Seven vehicles covers First through Seventh, values 0 to 6, although Enums.Vehicle, the
	/// vehicle language keys and the vehicle paths below each have eleven entries.
	/// </summary>
	public const int VEHICLE_MAX_COUNT = 7;
	/// <summary>
	/// Upgrade levels lie between VEHICLE_MIN_UPGRADE, 1, and this top value, 7; it equals
	/// VEHICLE_MAX_COUNT only by value, so changing one does not change the other.
	/// </summary>
	public const int VEHICLE_TOP_UPGRADE = 7;
	public const int VEHICLE_MIN_UPGRADE = 1;


	//drives used per level
	public const int HILLBILLY_FUEL_COST = 1;
	/// <summary>
	/// One fuel cost per episode from Hillbilly to Holydriver, eleven in all, none for Prologue;
	/// costs go 1, 2, 2, then 3 for every episode from Communism on.
	/// </summary>
	public const int GHETTO_FUEL_COST = 2;
	public const int SCIFI_FUEL_COST = 2;
	public const int COMMUNISM_FUEL_COST = 3;
	public const int ESCOBAR_FUEL_COST = 3;
	public const int NORVAVEL_FUEL_COST = 3;
	public const int PYROLAND_FUEL_COST = 3;
	public const int DRAGRACE_FUEL_COST = 3;
	public const int MADBILLY_FUEL_COST = 3;
	public const int WINTER_FUEL_COST = 3;
	public const int HOLYDRIVER_FUEL_COST = 3;

	//fuel cost per level that player has 4.5 stars
	public const int HILLBILLY_ENDLESS_FUEL_COST = 2;
	/// <summary>
	/// Endless costs are never below the normal ones: Hillbilly goes from 1 to 2, Ghetto and Scifi
	/// from 2 to 3, and the rest stay at 3.
	/// </summary>
	public const int GHETTO_ENDLESS_FUEL_COST = 3;
	public const int SCIFI_ENDLESS_FUEL_COST = 3;
	public const int COMMUNISM_ENDLESS_FUEL_COST = 3;
	public const int ESCOBAR_ENDLESS_FUEL_COST = 3;
	public const int NORVAVEL_ENDLESS_FUEL_COST = 3;
	public const int PYROLAND_ENDLESS_FUEL_COST = 3;
	public const int DRAGRACE_ENDLESS_FUEL_COST = 3;
	public const int MADBILLY_ENDLESS_FUEL_COST = 3;
	public const int WINTER_ENDLESS_FUEL_COST = 3;
	public const int HOLYDRIVER_ENDLESS_FUEL_COST = 3;

	//checkpoints counts for all the episodes
	public const int HILLBILLY_CHECKPOINT_COUNT = 6;
	/// <summary>
	/// Counts do not follow episode order: Escobar has 10 checkpoints while NorvaVel has 5.
	/// </summary>
	public const int GHETTO_CHECKPOINT_COUNT = 7;
	/// <summary>
	/// Checkpoints from Hillbilly to NorvaVel total 6+7+8+9+10+5 = 45, and the five later episodes
	/// add 7+6+6+6+6 = 31.
	/// </summary>
	public const int SCIFI_CHECKPOINT_COUNT = 8;
	public const int COMMUNISM_CHECKPOINT_COUNT = 9;
	public const int ESCOBAR_CHECKPOINT_COUNT = 10;
	public const int NORVAVEL_CHECKPOINT_COUNT = 5;
	public const int PYROLAND_CHECKPOINT_COUNT = 7;
	public const int DRAGRACE_CHECKPOINT_COUNT = 6;
	public const int MADBILLY_CHECKPOINT_COUNT = 6;
	public const int WINTER_CHECKPOINT_COUNT = 6;
	public const int HOLYDRIVER_CHECKPOINT_COUNT = 6;

	//credits for all the episodes
	public const int HILLBILLY_CREDITS_REWARD = 10000;
	/// <summary>
	/// Premium rewards are zero for Hillbilly and Ghetto. From Scifi to NorvaVel each premium
	/// reward is the credit reward divided by 1000, so 20000 gives 20. Every later episode pays
	/// 50000 and 50.
	/// </summary>
	public const int HILLBILLY_PREMIUM_CREDITS_REWARD = 0;
	/// <summary>
	/// Across the first six episodes the credit rewards sum to 10000+15000+20000+30000+40000+50000
	/// = 165000 and the premium rewards to 0+0+20+30+40+50 = 140.
	/// </summary>
	public const int GHETTO_CREDITS_REWARD = 15000;
	public const int GHETTO_PREMIUM_CREDITS_REWARD = 0;
	public const int SCIFI_CREDITS_REWARD = 20000;
	public const int SCIFI_PREMIUM_CREDITS_REWARD = 20;
	public const int COMMUNISM_CREDITS_REWARD = 30000;
	public const int COMMUNISM_PREMIUM_CREDITS_REWARD = 30;
	public const int ESCOBAR_CREDITS_REWARD = 40000;
	public const int ESCOBAR_PREMIUM_CREDITS_REWARD = 40;
	public const int NORVAVEL_CREDITS_REWARD = 50000;
	public const int NORVAVEL_PREMIUM_CREDITS_REWARD = 50;
	public const int PYROLAND_CREDITS_REWARD = 50000;
	public const int PYROLAND_PREMIUM_CREDITS_REWARD = 50;
	public const int DRAGRACE_CREDITS_REWARD = 50000;
	public const int DRAGRACE_PREMIUM_CREDITS_REWARD = 50;
	public const int MADBILLY_CREDITS_REWARD = 50000;
	public const int MADBILLY_PREMIUM_CREDITS_REWARD = 50;
	public const int WINTER_CREDITS_REWARD = 50000;
	public const int WINTER_PREMIUM_CREDITS_REWARD = 50;
	public const int HOLYDRIVER_CREDITS_REWARD = 50000;
	public const int HOLYDRIVER_PREMIUM_CREDITS_REWARD = 50;

    //requirements needed for unlocking bosses
	public const int HILLBILLY_BOSS_STAR_REQUIREMENTS = 9;
	/// <summary>
	/// Requirements rise 9, 15, 16, 21, 24, 28 from Hillbilly to NorvaVel. The five later
	/// episodes all use 15.
	/// </summary>
	public const int GHETTO_BOSS_STAR_REQUIREMENTS = 15;
	public const int SCIFI_BOSS_STAR_REQUIREMENTS = 16;
	public const int COMMUNISM_BOSS_STAR_REQUIREMENTS = 21;
	public const int ESCOBAR_BOSS_STAR_REQUIREMENTS = 24;
	public const int NORVAVEL_BOSS_STAR_REQUIREMENTS = 28;
	public const int PYROLAND_BOSS_STAR_REQUIREMENTS = 15;
	public const int DRAGRACE_BOSS_STAR_REQUIREMENTS = 15;
	public const int MADBILLY_BOSS_STAR_REQUIREMENTS = 15;
	public const int WINTER_BOSS_STAR_REQUIREMENTS = 15;
	public const int HOLYDRIVER_BOSS_STAR_REQUIREMENTS = 15;

    //boss names
	public const string HILLBILLY_BOSS_NAME = "Silly-Bob MacClownfield";
	/// <summary>
	/// Boss names are literal display strings with spaces, not dotted keys like the Vehicle. and
	/// Upgrade. entries below; the Scifi entry names two characters in one string.
	/// </summary>
	public const string GHETTO_BOSS_NAME = "Hookie";
	public const string SCIFI_BOSS_NAME = "StarBunny and RoboLoL";
	public const string COMMUNISM_BOSS_NAME = "Jim Kung-On";
	public const string ESCOBAR_BOSS_NAME = "Pablo Energybar";
	public const string PYROLAND_BOSS_NAME = "Pyro Pera";
	public const string DRAGRACE_BOSS_NAME = "Drag Queen";
	public const string MADBILLY_BOSS_NAME = "Mo Lester";
	public const string WINTER_BOSS_NAME = "Frozen Visionary";
	public const string HOLYDRIVER_BOSS_NAME = "Pope Blusack";

	/// <summary>
	/// Color components run from 0 to 1; FADE_COLOR is mid gray at full alpha. These Color fields
	/// are static but not readonly, so an assignment anywhere changes the value for every later
	/// reader.
	/// </summary>
	public static Color FADE_COLOR = new Color(0.5f, 0.5f, 0.5f, 1.0f);
	/// <summary>
	/// DENIED_COLOR and GRANTED_COLOR are pure red and pure green, both opaque.
	/// </summary>
	public static Color DENIED_COLOR = new Color(1.0f, 0.0f, 0.0f, 1.0f);
	public static Color GRANTED_COLOR = new Color(0.0f, 1.0f, 0.0f, 1.0f);
	/// <summary>
	/// TEXT_RED is an orange-red, 0.9, 0.26, 0.09, distinct from the pure red of DENIED_COLOR.
	/// </summary>
	public static Color TEXT_RED = new Color(0.9f, 0.26f, 0.09f, 1.0f);
	public static Color TEXT_WHITE = new Color(1.0f, 1.0f, 1.0f, 1.0f);

	//start point for player
	public const float LEVEL_START_OFFSET = 45;

	//how long time does fuel refill take
	public const int FUEL_REFILL_TIME = 5;
	//after how many game overs ads are shown
	public const int VIDEO_AD_INTERVAL = 6;
	//how many times ads can be skipped
	public const int ADS_UNTIL_FORCED = 3;

	//tips
	public static string[] Tips = { "Tip.Boost", "Tip.ChangeCar", "Tip.Default", "Tip.GhostCar", "Tip.Headphone", "Tip.Helmet",
		"Tip.NutsFlight", "Tip.SlowSpeedAccidents", "Tip.Speed", "Tip.UnlimitedFuel", "Tip.Upgrade",
		"Tip.UpgradeEvenly", "Tip.WatchHead" };

	//random messages during gameplay
	public static string[] RandomMessages = { "Message.Chuck", "Message.WatchHead", "Message.CircusThisWay" };

	//names of episodes
	public static string[] Maps = { "Map.Prologue", "Map.Hillbilly", "Map.Ghetto", "Map.Scifi", "Map.Communism", "Map.Escobar", "Map.NorvaVel", "Map.PyroLand",
		"Map.Dragrace", "Map.Madbilly", "Map.Winter", "Map.Holydriver" };

	//engine sounds paths
	public const string FIRST_CAR_SOUND = "Sounds/Engine Sounds/hillbilly";
	/// <summary>
	/// Sound paths carry no file extension; the ordinal words First to Tenth give ten engine
	/// entries.
	/// </summary>
	public const string SECOND_CAR_SOUND = "Sounds/Engine Sounds/lowrider";
	public const string THIRD_CAR_SOUND = "Sounds/Engine Sounds/hovercar";
	public const string FOURTH_CAR_SOUND = "Sounds/Engine Sounds/communism";
	public const string FIFTH_CAR_SOUND = "Sounds/Engine Sounds/sugar_engine";
	/// <summary>
	/// SIXTH through TENTH all point at the same 313 clip, so those five vehicles share one engine
	/// sound until a path is changed.
	/// </summary>
	public const string SIXTH_CAR_SOUND = "Sounds/Engine Sounds/313";
	public const string SEVENTH_CAR_SOUND = "Sounds/Engine Sounds/313";
	public const string EIGHTH_CAR_SOUND = "Sounds/Engine Sounds/313";
	public const string NINTH_CAR_SOUND = "Sounds/Engine Sounds/313";
	public const string TENTH_CAR_SOUND = "Sounds/Engine Sounds/313";

	//vehicle language keys
	public const string VEHICLE_FIRST_LANGUAGE_KEY = "Vehicle.First";
	/// <summary>
	/// Name keys follow Vehicle. plus an ordinal word, eleven of them, one per Enums.Vehicle
	/// member.
	/// </summary>
	public const string VEHICLE_SECOND_LANGUAGE_KEY = "Vehicle.Second";
	public const string VEHICLE_THIRD_LANGUAGE_KEY = "Vehicle.Third";
	public const string VEHICLE_FOURTH_LANGUAGE_KEY = "Vehicle.Fourth";
	public const string VEHICLE_FIFTH_LANGUAGE_KEY = "Vehicle.Fifth";
	public const string VEHICLE_SIXTH_LANGUAGE_KEY = "Vehicle.Sixth";
	public const string VEHICLE_SEVENTH_LANGUAGE_KEY = "Vehicle.Seventh";
	public const string VEHICLE_EIGHTH_LANGUAGE_KEY = "Vehicle.Eighth";
	public const string VEHICLE_NINTH_LANGUAGE_KEY = "Vehicle.Ninth";
	public const string VEHICLE_TENTH_LANGUAGE_KEY = "Vehicle.Tenth";
	public const string VEHICLE_ELEVENTH_LANGUAGE_KEY = "Vehicle.Eleventh";
	/// <summary>
	/// Each description key is its name key with Description appended, so Vehicle.First becomes
	/// Vehicle.FirstDescription.
	/// </summary>
	public const string VEHICLE_FIRST_DESCRIPTION_KEY = "Vehicle.FirstDescription";
	public const string VEHICLE_SECOND_DESCRIPTION_KEY = "Vehicle.SecondDescription";
	public const string VEHICLE_THIRD_DESCRIPTION_KEY = "Vehicle.ThirdDescription";
	public const string VEHICLE_FOURTH_DESCRIPTION_KEY = "Vehicle.FourthDescription";
	public const string VEHICLE_FIFTH_DESCRIPTION_KEY = "Vehicle.FifthDescription";
	public const string VEHICLE_SIXTH_DESCRIPTION_KEY = "Vehicle.SixthDescription";
	public const string VEHICLE_SEVENTH_DESCRIPTION_KEY = "Vehicle.SeventhDescription";
	public const string VEHICLE_EIGHTH_DESCRIPTION_KEY = "Vehicle.EighthDescription";
	public const string VEHICLE_NINTH_DESCRIPTION_KEY = "Vehicle.NinthDescription";
	public const string VEHICLE_TENTH_DESCRIPTION_KEY = "Vehicle.TenthDescription";
	public const string VEHICLE_ELEVENTH_DESCRIPTION_KEY = "Vehicle.EleventhDescription";

	//upgrade language keys
	public const string UPGRADE_TOPSPEED_LANGUAGE_KEY = "Upgrade.TopSpeed";
	/// <summary>
	/// Four keys for the four Enums.CarUpgrade members, listed here with Tires before Suspension
	/// while the enum puts Suspension third.
	/// </summary>
	public const string UPGRADE_SPIN_LANGUAGE_KEY = "Upgrade.Spin";
	public const string UPGRADE_TIRES_LANGUAGE_KEY = "Upgrade.Tires";
	public const string UPGRADE_SUSPENSION_LANGUAGE_KEY = "Upgrade.Suspension";
	
	//ambience sounds paths
	public const string PROLOGUE_AMBIENT = "Sounds/Ambience/Circus_audience_excitement";
	/// <summary>
	/// Escobar reuses the Ghetto clip and NorvaVel reuses the Prologue clip, so replacing a
	/// shared file changes both episodes.
	/// </summary>
	public const string HILLBILLY_AMBIENT = "Sounds/Ambience/hillbilly_audience_excitement";
	public const string GHETTO_AMBIENT = "Sounds/Ambience/ghetto_jump_excitement";
	public const string SCIFI_AMBIENT = "Sounds/Ambience/scifi_air";
	public const string COMMUNISM_AMBIENT = "Sounds/Ambience/dictator_alarm";
	public const string ESCOBAR_AMBIENT = "Sounds/Ambience/ghetto_jump_excitement";
	public const string NORVAVEL_AMBIENT = "Sounds/Ambience/Circus_audience_excitement";

	//music paths
	public const string PROLOGUE_MUSIC = "Sounds/GameplayMusic/Circus_jazz";
	/// <summary>
	/// Each episode from Hillbilly to Escobar has a main track and a boss track; Prologue has a
	/// main track only, and Enums.Boss has no Prologue member either.
	/// </summary>
	public const string HILLBILLY_MUSIC = "Sounds/GameplayMusic/Hillbilly";
	public const string HILLBILLY_BOSS_MUSIC = "Sounds/GameplayMusic/Hillbilly_boss";
	public const string GHETTO_MUSIC = "Sounds/GameplayMusic/ghetto";
	public const string GHETTO_BOSS_MUSIC = "Sounds/GameplayMusic/ghetto_boss";
	public const string SCIFI_MUSIC = "Sounds/GameplayMusic/scifi2_demo";
	public const string SCIFI_BOSS_MUSIC = "Sounds/GameplayMusic/scifi_boss";
	public const string COMMUNISM_MUSIC = "Sounds/GameplayMusic/dictator";
	public const string COMMUNISM_BOSS_MUSIC = "Sounds/GameplayMusic/dictator_boss";
	public const string ESCOBAR_MUSIC = "Sounds/GameplayMusic/Colombiano";
	public const string ESCOBAR_BOSS_MUSIC = "Sounds/GameplayMusic/Colombiano_boss";
	
	//skidfx paths
	public const string GRAVEL_EFFECT = "Sounds/FX/suti_gravel";
	public const string ASPHALT_EFFECT = "Sounds/FX/tyres_screeching";

	//brake paths
	public const string GRAVEL_BRAKE_EFFECT = "Sounds/FX/jarrutus_gravel";
	public const string ASPHALT_BRAKE_EFFECT = "Sounds/FX/jarrutus_asfaltti";

	//destructions paths
	public const string PROLOGUE_DESTRUCTABLE = "Sounds/FX/FX_haystack";
	/// <summary>
	/// All four destruction entries, Prologue through Scifi, name the same haystack clip.
	/// </summary>
	public const string HILLBILLY_DESTRUCTABLE = "Sounds/FX/FX_haystack";
	public const string GHETTO_DESTRUCTABLE = "Sounds/FX/FX_haystack";
	public const string SCIFI_DESTRUCTABLE = "Sounds/FX/FX_haystack";

	//episode paths
	public const string PROLOGUE_FOLDER = "Episodes/Prologue";
	/// <summary>
	/// Twelve episode roots, one per Enums.Episode member in the same order; the level, art, object
	/// and material tables repeat each root with a fixed subfolder, so ESCOBAR_FOLDER plus /Levels
	/// equals ESCOBAR_LEVELS_FOLDER, and renaming a root means editing five tables.
	/// </summary>
	public const string HILLBILLY_FOLDER = "Episodes/Hillbilly";
	public const string GHETTO_FOLDER = "Episodes/Ghetto";
	public const string SCIFI_FOLDER = "Episodes/Scifi";
	public const string COMMUNISM_FOLDER = "Episodes/Communism";
	public const string ESCOBAR_FOLDER = "Episodes/Escobar";
	public const string NORVAVEL_FOLDER = "Episodes/NorvaVel";
	/// <summary>
	/// The folder is spelled Pyroland while the Maps array uses Map.PyroLand; folder strings and
	/// localization keys are spelled independently.
	/// </summary>
	public const string PYROLAND_FOLDER = "Episodes/Pyroland";
	public const string DRAGRACE_FOLDER = "Episodes/Dragrace";
	public const string MADBILLY_FOLDER = "Episodes/Madbilly";
	public const string WINTER_FOLDER = "Episodes/Winter";
	public const string HOLYDRIVER_FOLDER = "Episodes/Holydriver";
	
	//levels paths
	public const string PROLOGUE_LEVELS_FOLDER = "Episodes/Prologue/Levels";
	public const string HILLBILLY_LEVELS_FOLDER = "Episodes/Hillbilly/Levels";
	public const string GHETTO_LEVELS_FOLDER = "Episodes/Ghetto/Levels";
	public const string SCIFI_LEVELS_FOLDER = "Episodes/Scifi/Levels";
	public const string COMMUNISM_LEVELS_FOLDER = "Episodes/Communism/Levels";
	public const string ESCOBAR_LEVELS_FOLDER = "Episodes/Escobar/Levels";
	public const string NORVAVEL_LEVELS_FOLDER = "Episodes/NorvaVel/Levels";
	public const string PYROLAND_LEVELS_FOLDER = "Episodes/Pyroland/Levels";
	public const string DRAGRACE_LEVELS_FOLDER = "Episodes/Dragrace/Levels";
	public const string MADBILLY_LEVELS_FOLDER = "Episodes/Madbilly/Levels";
	public const string WINTER_LEVELS_FOLDER = "Episodes/Winter/Levels";
	public const string HOLYDRIVER_LEVELS_FOLDER = "Episodes/Holydriver/Levels";
	
	//game title
    public const string GAME_TITLE = "NorvaVel Racing";

    //last refuel adjustment
    public const string LAST_REFUEL = "LAST_REFUEL";

    //Art paths
    public const string PROLOGUE_ART_FOLDER = "Episodes/Prologue/Art";
    public const string HILLBILLY_ART_FOLDER = "Episodes/Hillbilly/Art";
    public const string GHETTO_ART_FOLDER = "Episodes/Ghetto/Art";
    public const string SCIFI_ART_FOLDER = "Episodes/Scifi/Art";
    public const string COMMUNISM_ART_FOLDER = "Episodes/Communism/Art";
    public const string ESCOBAR_ART_FOLDER = "Episodes/Escobar/Art";
    public const string NORVAVEL_ART_FOLDER = "Episodes/NorvaVel/Art";
    public const string PYROLAND_ART_FOLDER = "Episodes/Pyroland/Art";
    public const string DRAGRACE_ART_FOLDER = "Episodes/Dragrace/Art";
    public const string MADBILLY_ART_FOLDER = "Episodes/Madbilly/Art";
    public const string WINTER_ART_FOLDER = "Episodes/Winter/Art";
    public const string HOLYDRIVER_ART_FOLDER = "Episodes/Holydriver/Art";

    //Objects paths
    public const string PROLOGUE_OBJECTS_FOLDER = "Episodes/Prologue/Objects";
    public const string HILLBILLY_OBJECTS_FOLDER = "Episodes/Hillbilly/Objects";
    public const string GHETTO_OBJECTS_FOLDER = "Episodes/Ghetto/Objects";
    public const string SCIFI_OBJECTS_FOLDER = "Episodes/Scifi/Objects";
    public const string COMMUNISM_OBJECTS_FOLDER = "Episodes/Communism/Objects";
    public const string ESCOBAR_OBJECTS_FOLDER = "Episodes/Escobar/Objects";
    public const string NORVAVEL_OBJECTS_FOLDER = "Episodes/NorvaVel/Objects";
    public const string PYROLAND_OBJECTS_FOLDER = "Episodes/Pyroland/Objects";
    public const string DRAGRACE_OBJECTS_FOLDER = "Episodes/Dragrace/Objects";
    public const string MADBILLY_OBJECTS_FOLDER = "Episodes/Madbilly/Objects";
    public const string WINTER_OBJECTS_FOLDER = "Episodes/Winter/Objects";
    public const string HOLYDRIVER_OBJECTS_FOLDER = "Episodes/Holydriver/Objects";

    //Vehicle paths
    public const string HILLBILLY_VEHICLE_PATH = "Vehicles/Hillbilly";
    /// <summary>
    /// Vehicle folders live under Vehicles/, apart from the Episodes tree, and several differ from
    /// their field names: GHETTO points to LowRider, SCIFI to HoverCar, COMMUNISM to Tank and
    /// HOLYCAR to Popemobile. There are eleven paths, as many as Enums.Vehicle has members.
    /// </summary>
    public const string GHETTO_VEHICLE_PATH = "Vehicles/LowRider";
    public const string SCIFI_VEHICLE_PATH = "Vehicles/HoverCar";
    public const string COMMUNISM_VEHICLE_PATH = "Vehicles/Tank";
    public const string ESCOBAR_VEHICLE_PATH = "Vehicles/Escobar";
    public const string DOLAN_VEHICLE_PATH = "Vehicles/Dolan";
    public const string FIRETRUCK_VEHICLE_PATH = "Vehicles/Firetruck";
    public const string DRAGSTER_VEHICLE_PATH = "Vehicles/Dragster";
    public const string MADBILLY_VEHICLE_PATH = "Vehicles/Madbilly";
    public const string SLED_VEHICLE_PATH = "Vehicles/Sled";
    public const string HOLYCAR_VEHICLE_PATH = "Vehicles/Popemobile";

    //Material paths
    public const string PROLOGUE_MATERIAL_FOLDER = "Episodes/Prologue/Materials";
    public const string HILLBILLY_MATERIAL_FOLDER = "Episodes/Hillbilly/Materials";
    public const string GHETTO_MATERIAL_FOLDER = "Episodes/Ghetto/Materials";
    public const string SCIFI_MATERIAL_FOLDER = "Episodes/Scifi/Materials";
    public const string COMMUNISM_MATERIAL_FOLDER = "Episodes/Communism/Materials";
    public const string ESCOBAR_MATERIAL_FOLDER = "Episodes/Escobar/Materials";
    public const string NORVAVEL_MATERIAL_FOLDER = "Episodes/NorvaVel/Materials";
    public const string PYROLAND_MATERIAL_FOLDER = "Episodes/Pyroland/Materials";
    /// <summary>
    /// This field uses the DRAGSTER prefix, as in DRAGSTER_VEHICLE_PATH, yet points into
    /// Episodes/Dragrace like the other Dragrace folders.
    /// </summary>
    public const string DRAGSTER_MATERIAL_FOLDER = "Episodes/Dragrace/Materials";
    public const string MADBILLY_MATERIAL_FOLDER = "Episodes/Madbilly/Materials";
    public const string WINTER_MATERIAL_FOLDER = "Episodes/Winter/Materials";
    public const string HOLYDRIVER_MATERIAL_FOLDER = "Episodes/Holydriver/Materials";
    
    //Data paths
    public const string PLAYER_DATA_FILE = "/playerdata.dat";
    /// <summary>
    /// Test data has its own file name, so with the same directory it writes a different file from
    /// PLAYER_DATA_FILE.
    /// </summary>
    public const string PLAYER_TEST_DATA_FILE = "/playertestdata.dat";
    public const string GAME_DATA_FILE = "/gamedata.dat";
    /// <summary>
    /// Unlike the file names, this folder string also ends in a slash, so a file name can be
    /// appended directly: D + GHOST_CAR_PATH + name.
    /// </summary>
    public const string GHOST_CAR_PATH = "/GhostCars/";

	//achievement ids

	public const string ACHIEVEMENT_FRONT_FLIP_ID = "FrontFlip";
	/// <summary>
	/// Ids are plain strings with no link to Enums.Achievement: Achievement.Deaths.ToString() gives
	/// Deaths while ACHIEVEMENT_DEATH_ID is Death, so moving between the two needs explicit mapping
	/// code.
	/// </summary>
	public const string ACHIEVEMENT_BACK_FLIP_ID = "BackFlip";
	public const string ACHIEVEMENT_DEATH_ID = "Death";
	public const string ACHIEVEMENT_AIR_TIME_ID = "AirTime";
	public const string ACHIEVEMENT_METERS_TRAVELLED_ID = "MetersTravelled";
    public const string ACHIEVEMENT_ROADKILLS_ID = "RoadKills";

	/// <summary>
	/// Ends in a dot, so appending an id such as FrontFlip yields one dotted identifier ending in
	/// .FrontFlip.
	/// </summary>
	public const string ACHIEVEMENT_ID_START = "com.talvino.ach.";

	/// <summary>
	/// A plain count of 2, independent of the eleven per-episode endless fuel costs above.
	/// </summary>
	public const int NUMBER_OF_ENDLESS_LEVELS = 2;

	// All of the available languages.
	public static string[] AvailableLanguages = { "en", "fi", "es", "ru", "de" };
}
