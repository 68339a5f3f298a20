/*
 * Holds game-wide session state in static members: the current episode, checkpoint, vehicle,
 * window navigation and run flags. Most item properties read and write the records returned by
 * BellariaUtils.GetFreakItem directly, so changes land in the player's item data rather than in a
 * copy held here. BoostCount and GripCount are the exception: they cache a clamped value and
 * mirror it into the record. Init expects PlayerProgression to be loaded; it resets the run
 * position, copies item counts, starts achievements and loads the sound, music and gore options,
 * whose setters later cache and persist each change.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;


/// <summary>
/// Used for storing the game's common data.
/// </summary>
public static class GameInfo {

	/// <summary>
	/// Initialize game data
	/// </summary>
	public static void Init () {

		// Every call restarts from the first episode and checkpoint.
		CurrentEpisode = 1;
		CurrentCheckpoint = 1;
		CurrentVehicle = PlayerProgression.Vehicles[PlayerProgression.LastActiveVehicle];
		// Counts are copied only for bought boosts and springs and for power grips with a positive
		// count; otherwise BoostCount and GripCount keep their earlier values, which are zero
		// before any assignment.
		if (BellariaUtils.GetFreakItem<FreakData.Boost>().Bought) {
			BoostCount = BellariaUtils.GetFreakItem<FreakData.Boost>().Count;
		}
		if (BellariaUtils.GetFreakItem<FreakData.PowerGrip>().Count > 0) {
			GripCount = BellariaUtils.GetFreakItem<FreakData.PowerGrip>().Count;
		}
		if (BellariaUtils.GetFreakItem<FreakData.Spring>().Bought) {
			SpringCount =  BellariaUtils.GetFreakItem<FreakData.Spring>().Count;
		}

		AchievementManager.Init(PlayerProgression.Stats);

		_sfxEnabled = BellariaUtils.GetSFXEnabled();
		_musicEnabled = BellariaUtils.GetMusicEnabled();
		_goreEnabled = BellariaUtils.GetGoreEnabled();
	}

	/// <summary>
	/// Gives 5 when the extra time item is enabled and 0 otherwise.
	/// </summary>
	public static float ExtraTime {
		get {
			if (ExtraTimeEnabled) {
				return 5;
			}
			return 0;
		}
	}

	public static string ExtraTimeText {
		get {
			if(ExtraTimeEnabled) {
				return Translatable.GetTranslation("UI.ExtraTime");
			} else {
				return string.Empty;
			}
		}
	}

	/// <summary>
	/// Maps each listed item enum to its record; any other value returns null, so callers must
	/// check the result before use.
	/// </summary>
	public static FreakData.FreakItem GetFreakItem(Enums.FreakItem itemID) {
		switch (itemID) {
		case Enums.FreakItem.Boost:
			return BellariaUtils.GetFreakItem<FreakData.Boost>();
		case Enums.FreakItem.GhostCar:
			return BellariaUtils.GetFreakItem<FreakData.GhostCar>();
		case Enums.FreakItem.Helmet:
			return BellariaUtils.GetFreakItem<FreakData.Helmet>();
		case Enums.FreakItem.Magnet:
			return BellariaUtils.GetFreakItem<FreakData.Magnet>();
		case Enums.FreakItem.PowerGrip:
			return BellariaUtils.GetFreakItem<FreakData.PowerGrip>();
		case Enums.FreakItem.Spring:
			return BellariaUtils.GetFreakItem<FreakData.Spring>();
		case Enums.FreakItem.ballon:
			return BellariaUtils.GetFreakItem<FreakData.Ballon>();
		case  Enums.FreakItem.ExtraTime:
			return BellariaUtils.GetFreakItem<FreakData.ExtraTime>();
		default:
			return null;
		}


	}

	
	/// <summary>
	/// Reads and writes only the extra time record's Enabled flag, leaving Bought untouched;
	/// GhostEnabled, BoostEnabled, PowerGripEnabled and SpringEnabled work the same way.
	/// </summary>
	public static bool ExtraTimeEnabled {
			get {
				return BellariaUtils.GetFreakItem<FreakData.ExtraTime>().Enabled;
			}
			set {
				BellariaUtils.GetFreakItem<FreakData.ExtraTime>().Enabled = value;
		}
	}

	
	
	/// <summary>
	/// The Magnet, Ballon and Helmet setters also copy the value into Bought, so switching one off
	/// also marks it as not bought.
	/// </summary>
	public static bool MagnetEnabled {
			get {
				return BellariaUtils.GetFreakItem<FreakData.Magnet>().Enabled;
			}
			set {
				BellariaUtils.GetFreakItem<FreakData.Magnet>().Enabled = value;
				BellariaUtils.GetFreakItem<FreakData.Magnet>().Bought = value;
		}
	}

	public static bool BallonEnabled {
				get {
						return BellariaUtils.GetFreakItem<FreakData.Ballon>().Enabled;
				}
				set {
						BellariaUtils.GetFreakItem<FreakData.Ballon>().Enabled = value;
						BellariaUtils.GetFreakItem<FreakData.Ballon>().Bought = value;
				}
		}
	
	public static bool GhostEnabled {
			get {
				return BellariaUtils.GetFreakItem<FreakData.GhostCar>().Enabled;
			}
			set {
				BellariaUtils.GetFreakItem<FreakData.GhostCar>().Enabled = value;
		}
	}
	public static bool BoostEnabled {
			get {
				return BellariaUtils.GetFreakItem<FreakData.Boost>().Enabled;
			}
			set {
				BellariaUtils.GetFreakItem<FreakData.Boost>().Enabled = value;
		}
	}
	public static bool HelmetEnabled {
			get {
				return BellariaUtils.GetFreakItem<FreakData.Helmet>().Enabled;
			}
			set {
				BellariaUtils.GetFreakItem<FreakData.Helmet>().Enabled = value;
				BellariaUtils.GetFreakItem<FreakData.Helmet>().Bought = value;
		}
	}
	/// <summary>
	/// Setting this flag also sets Enabled and Bought on the plain helmet, so turning it off
	/// switches off and un-buys that helmet too.
	/// </summary>
	public static bool UnlimitedHelmetEnabled
		{
				get {
						return BellariaUtils.GetFreakItem<FreakData.UnlimitedHelmet>().Enabled;
				}

				set {
						BellariaUtils.GetFreakItem<FreakData.UnlimitedHelmet>().Enabled = value;
						BellariaUtils.GetFreakItem<FreakData.UnlimitedHelmet>().Bought = value;

						BellariaUtils.GetFreakItem<FreakData.Helmet>().Enabled = value;
						BellariaUtils.GetFreakItem<FreakData.Helmet>().Bought = value;
				}
		}
	public static bool PowerGripEnabled {
			get {
				return BellariaUtils.GetFreakItem<FreakData.PowerGrip>().Enabled;
			}
			set {
				BellariaUtils.GetFreakItem<FreakData.PowerGrip>().Enabled= value;
		}
	}
	public static GameObject CarPrefab;
	public static GameObject GarageSlot;

	public static bool SplashShown{get;set;}
	public static bool Tutorial{get;set;}
	public static bool StartShown{get;set;}
	public static bool BossBattle{get;set;}
	public static bool EndlessLevel{get;set;}
	public static bool PlayEndlesOpenAnimation{get;set;}
	public static int CurrentEpisode{get;set;}
	public static int CurrentCheckpoint{get;set;}
	public static int CurrentFuelCost{get;set;}
	public static bool IsRetry;
	public static bool FullTank;
	private static int _boostCount;
	private static int _gripCount;

	/// <summary>
	/// Reads the cached value; the setter clamps negatives to zero and writes the result into the
	/// boost record, so setting -3 stores 0 in both places.
	/// </summary>
	public static int BoostCount {
		get{return _boostCount;} 
		set {
			_boostCount = value;
			if(_boostCount<=0)	
			{
			_boostCount = 0;
			}
			BellariaUtils.GetFreakItem<FreakData.Boost>().Count = _boostCount;
		}
	}
	
	/// <summary>
	/// Uses the same clamping and mirroring as BoostCount, writing into the power grip record.
	/// </summary>
	public static int GripCount {
		get{return _gripCount;} 
		set {
			_gripCount=value;
			if(_gripCount<=0)
			{
				_gripCount = 0;
			}
			BellariaUtils.GetFreakItem<FreakData.PowerGrip>().Count = _gripCount;
		}
	}

	
	public static bool SpringEnabled {
		get {
			return BellariaUtils.GetFreakItem<FreakData.Spring>().Enabled;
		}
		set {
			BellariaUtils.GetFreakItem<FreakData.Spring>().Enabled= value;
		}
	}

	/// <summary>
	/// Unlike the other counts, nothing is cached or clamped here: the spring record's Count is
	/// read and written directly.
	/// </summary>
	public static int SpringCount {
		get{return BellariaUtils.GetFreakItem<FreakData.Spring>().Count;} 
		set {
			BellariaUtils.GetFreakItem<FreakData.Spring>().Count=value;
		}
	}

	private static bool _ghostEnabled = false;
	
	public static FreakData.Episode CurrentEpisodeData {
		get;
		set;
	}
	public static CheckpointData CurrentCheckpointData{get;set;}

	public static CheckpointData ActiveCheckpoint{get;set;}
	public static float PreviousMapPosition{get;set;}
	
	public static FreakData.Vehicle CurrentVehicle{get;set;}
	public static Enums.Scene NextScene;
	public static Enums.Window NextWindow;
	public static Enums.Window CurrentWindow;
	public static Enums.Window PreviousWindow;
	public static Enums.Tab CurrentTab;
	public static Enums.GameMode CurrentGameMode;
	public static Enums.AndroidFamily AndroidFamily;
	public static Enums.CutScene CutScene;
	public static Enums.TutorialShopState TutorialShop;

	public static DateTime TimeForFullTank{get;set;}
	public static DateTime TimeForNextStoreRewardAd{get;set;}

	public static bool IsPaused;
	public static bool IsDead;
	public static bool AutomaticShare {get;set;}
	public static bool Debugging;

	/// <summary>
	/// These defaults apply until Init loads the stored options.
	/// </summary>
	private static bool _sfxEnabled = true;
	private static bool _musicEnabled = true;
    private static bool _goreEnabled;

	/// <summary>
	/// The getter returns the cached value; the setter updates it and persists Constants.TRUE or
	/// Constants.FALSE under the SFX key through SetOption.
	/// </summary>
	public static bool SFXEnabled {
		get {
			return _sfxEnabled;
		}
		set {
			_sfxEnabled = value;
			if (value) {
				BellariaUtils.SetOption(Constants.SFX_ENABLED, Constants.TRUE);
			}
			else {
				BellariaUtils.SetOption(Constants.SFX_ENABLED, Constants.FALSE);
			}
		}
	}
	/// <summary>
	/// Caches and persists the same way as SFXEnabled, under the music key.
	/// </summary>
	public static bool MusicEnabled {
		get {
			return _musicEnabled;
		}
		set {
			_musicEnabled = value;
			if (value) {
				BellariaUtils.SetOption(Constants.MUSIC_ENABLED, Constants.TRUE);
			}
			else {
				BellariaUtils.SetOption(Constants.MUSIC_ENABLED, Constants.FALSE);
			}
		}
	}

    /// <summary>
    /// Caches and persists the same way as SFXEnabled, under the gore key.
    /// </summary>
    public static bool GoreEnabled
    {
        get
        {
            return _goreEnabled;
        }
        set
        {
            _goreEnabled = value;
            if (value)
            {
                BellariaUtils.SetOption(Constants.GORE_ENABLED, Constants.TRUE);
            }
            else
            {
                BellariaUtils.SetOption(Constants.GORE_ENABLED, Constants.FALSE);
            }
        }
    }
	/// <summary>
	/// Returns exp needed for the next level
	/// </summary>
	public static int ExpNeededForNextLevel {
		// Grows by 5000 per level: at level 3 this gives 15000.
		get {
			return PlayerProgression.Level * 5 * 1000;
		}
	}
	/// <summary>
	/// Threshold of the level below, so level 3 gives 10000 and level 1 gives 0.
	/// </summary>
	public static int ExpNeededForPreviousLevel {
		get {
			return (PlayerProgression.Level - 1) * 5 * 1000;
		}
	}

	public static bool NotificationVisible {get;set;}

	public static Enums.Episode CurrentBoss{get;set;}
	public static DateTime BossAvailableDate{get;set;}
}
