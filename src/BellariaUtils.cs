using System;
using System.Collections.Generic;
using System.IO;
using FreakData;
using FullSerializer;
using UnityEngine;

/// <summary>
/// The game's bookkeeping: builds the new player's data, saves and loads the profile behind
/// PlayerProgression and the ghost cars, keeps the options and the language in PlayerPrefs,
/// refills fuel over time and formats times, stars and fuel for the UI.
/// </summary>
public static class BellariaUtils
{
    #region Profile

    /// <summary>
    /// Loads the saved profile, or starts a new one from BaseData when there is none (or it can't
    /// be read), then initializes GameInfo from it. Calling it again reloads the saved profile.
    /// </summary>
    public static void InitGame()
    {
        SerializablePlayerData data = LoadPlayerData(Constants.PLAYER_DATA_FILE);

        if (data != null)
        {
            ApplyPlayerData(data);
            Debug.Log("BellariaUtils: loaded the saved player data");
        }
        else
        {
            ApplyBaseData(new BaseData());
            Debug.Log("BellariaUtils: created a new player profile");
        }

        PlayerProgression.Initialized = true;
        GameInfo.Init();
    }

    /// <summary>
    /// One vehicle per Enums.Vehicle, in order, so Vehicles[(int)id] is that vehicle.
    /// </summary>
    public static List<Vehicle> CreateBaseVehicles()
    {
        List<Vehicle> vehicles = new List<Vehicle>();
        foreach (Enums.Vehicle id in Enum.GetValues(typeof(Enums.Vehicle)))
        {
            vehicles.Add(CreateVehicle(id));
        }
        return vehicles;
    }

    public static Vehicle CreateVehicle(Enums.Vehicle vehicle)
    {
        switch (vehicle)
        {
            case Enums.Vehicle.First:
                return new HillbillyCar();
            case Enums.Vehicle.Second:
                return new GhettoCar();
            case Enums.Vehicle.Third:
                return new ScifiCar();
            case Enums.Vehicle.Fourth:
                return new TankCar();
            case Enums.Vehicle.Fifth:
                return new EscobarCar();
            case Enums.Vehicle.Sixth:
                return new DolanCar();
            case Enums.Vehicle.Seventh:
                return new FiretruckCar();
            case Enums.Vehicle.Eighth:
                return new DragsterCar();
            case Enums.Vehicle.Ninth:
                return new SledCar();
            case Enums.Vehicle.Tenth:
                return new MadbillyCar();
            case Enums.Vehicle.Eleventh:
                return new PopemobileCar();
            default:
                return null;
        }
    }

    /// <summary>
    /// Every episode after Prologue, in Enums.Episode order, so Episodes[n - 1] is episode n.
    /// </summary>
    public static List<Episode> CreateBaseEpisodes()
    {
        List<Episode> episodes = new List<Episode>();
        foreach (Enums.Episode code in Enum.GetValues(typeof(Enums.Episode)))
        {
            if (code != Enums.Episode.Prologue)
            {
                episodes.Add(CreateEpisode(code));
            }
        }
        return episodes;
    }

    public static Episode CreateEpisode(Enums.Episode episode)
    {
        switch (episode)
        {
            case Enums.Episode.Prologue:
                return new Prologue();
            case Enums.Episode.Hillbilly:
                return new Hillbilly();
            case Enums.Episode.Ghetto:
                return new Ghetto();
            case Enums.Episode.Scifi:
                return new Scifi();
            case Enums.Episode.Communism:
                return new Communism();
            case Enums.Episode.Escobar:
                return new Escobar();
            case Enums.Episode.NorvaVel:
                return new NorvaVel();
            case Enums.Episode.Pyroland:
                return new Pyroland();
            case Enums.Episode.Dragrace:
                return new Dragrace();
            case Enums.Episode.Madbilly:
                return new Madbilly();
            case Enums.Episode.Winter:
                return new Winter();
            case Enums.Episode.Holydriver:
                return new HolyDriver();
            default:
                return null;
        }
    }

    /// <summary>
    /// CheckpointData.Init takes the zero-based index and sets the objectives, the lock and the
    /// boss flag for it.
    /// </summary>
    public static List<CheckpointData> CreateBaseCheckpoints(Enums.Episode episode, int count)
    {
        List<CheckpointData> checkpoints = new List<CheckpointData>();
        for (int i = 0; i < count; i++)
        {
            CheckpointData checkpoint = new CheckpointData();
            checkpoint.Init(i, episode);
            checkpoints.Add(checkpoint);
        }
        return checkpoints;
    }

    /// <summary>
    /// One item per Enums.FreakItem.
    /// </summary>
    public static List<FreakItem> CreateFreakItems()
    {
        return new List<FreakItem>
        {
            new Helmet(),
            new GhostCar(),
            new PowerGrip(),
            new Boost(),
            new UnlimitedHelmet(),
            new Magnet(),
            new Spring(),
            new Ballon(),
            new ExtraTime()
        };
    }

    /// <summary>
    /// Upgrade prices: entry i is basePrice times the product of multipliers[0..i]. With
    /// Vehicle's multipliers that is 1.5, 2, 2.5, 3, 4 and 4.8 times basePrice.
    /// </summary>
    public static float[] CreatePriceList(int basePrice, float[] multipliers)
    {
        float[] prices = new float[multipliers.Length];
        float price = basePrice;
        for (int i = 0; i < multipliers.Length; i++)
        {
            price *= multipliers[i];
            prices[i] = price;
        }
        return prices;
    }

    /// <summary>
    /// The instance held in PlayerProgression.FreakItems, so changes to it are the player's.
    /// </summary>
    public static T GetFreakItem<T>() where T : FreakItem
    {
        foreach (FreakItem item in PlayerProgression.FreakItems)
        {
            if (item is T)
            {
                return (T)item;
            }
        }
        return null;
    }

    public static void AddPremiumCredits(int amount)
    {
        PlayerProgression.PremiumCredits += amount;
    }

    /// <summary>
    /// Levels already claimed for an achievement, 0 when none.
    /// </summary>
    public static int GetAchievementReclaims(Enums.Achievement achievement)
    {
        foreach (Reclaim reclaim in PlayerProgression.Reclaims)
        {
            if (reclaim.AchievementType == achievement)
            {
                return reclaim.Level;
            }
        }
        return 0;
    }

    private static void ApplyBaseData(BaseData data)
    {
        PlayerProgression.Level = data.Level;
        PlayerProgression.Experience = data.Experience;
        PlayerProgression.Credits = data.Credits;
        PlayerProgression.PremiumCredits = data.PremiumCredits;
        PlayerProgression.Fuel = data.Fuel;
        PlayerProgression.MaxFuel = data.MaxFuel;
        PlayerProgression.TutorialCompleted = data.TutorialCompleted;
        PlayerProgression.ShopTutorialCompleted = data.ShopTutorialCompleted;
        PlayerProgression.Vehicles = data.Vehicles;
        PlayerProgression.Episodes = data.Episodes;
        PlayerProgression.FreakItems = data.FreakItems;
        PlayerProgression.Reclaims = data.Reclaims;
        PlayerProgression.LastActiveVehicle = data.LastActiveVehicle;
        PlayerProgression.Stats = data.Stats;
        PlayerProgression.UnlimitedFuel = data.UnlimitedFuel;
        PlayerProgression.Paid = data.Paid;
        PlayerProgression.LastRefuel = data.LastRefuel;
        // A new player stands at the first checkpoint of the first episode.
        PlayerProgression.LastActiveEpisode = 1;
        PlayerProgression.LastActiveCheckpoint = 1;
    }

    #endregion

    #region Save and load

    /// <summary>
    /// Writes the profile to persistentDataPath/playerdata.dat through LauncherManager.WriteAsLocalData. Only an initialized profile is the player's, so nothing is written before InitGame.
    /// </summary>
    public static void SavePlayerData()
    {
        if (!PlayerProgression.Initialized)
        {
            return;
        }

        LauncherManager.WriteAsLocalData(CreatePlayerData(), Constants.PLAYER_DATA_FILE);

        // The same text goes to the cloud slot while Google Play is connected.
        if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
        {
            CloudDataManager.Instance.SaveGameData(File.ReadAllText(Application.persistentDataPath + Constants.PLAYER_DATA_FILE));
        }
    }

    /// <summary>
    /// Reads a profile written by SavePlayerData; path is appended to persistentDataPath. Gives
    /// null when there is no file or its content is not a profile.
    /// </summary>
    public static SerializablePlayerData LoadPlayerData(string path)
    {
        return ReadJsonFile<SerializablePlayerData>(Application.persistentDataPath + path);
    }

    /// <summary>
    /// The object serialized in the file, or null when there is no file or it does not hold one.
    /// </summary>
    private static T ReadJsonFile<T>(string file) where T : class
    {
        if (!File.Exists(file))
        {
            return null;
        }

        try
        {
            fsData data = fsJsonParser.Parse(File.ReadAllText(file));
            object deserialized = null;
            new fsSerializer().TryDeserialize(data, typeof(T), ref deserialized).AssertSuccess();
            return deserialized as T;
        }
        catch (Exception ex)
        {
            Debug.Log("BellariaUtils: could not read " + file + ": " + ex.Message);
            return null;
        }
    }

    /// <summary>
    /// Keeps one ghost run per episode and checkpoint, replacing the earlier one.
    /// </summary>
    public static void SaveGhostCar(GhostCarData data, int episode, int checkpoint)
    {
        Directory.CreateDirectory(Application.persistentDataPath + Constants.GHOST_CAR_PATH);

        fsData serialized;
        new fsSerializer().TrySerialize(typeof(GhostCarData), data, out serialized).AssertSuccess();

        File.WriteAllText(GhostCarFile(episode, checkpoint), fsJsonPrinter.CompressedJson(serialized));
    }

    /// <summary>
    /// The saved ghost run of this episode and checkpoint, or null when there is none.
    /// </summary>
    public static GhostCarData LoadGhostCar(int episode, int checkpoint)
    {
        return ReadJsonFile<GhostCarData>(GhostCarFile(episode, checkpoint));
    }

    private static string GhostCarFile(int episode, int checkpoint)
    {
        return Application.persistentDataPath + Constants.GHOST_CAR_PATH + episode + "_" + checkpoint + ".dat";
    }

    private static SerializablePlayerData CreatePlayerData()
    {
        SerializablePlayerData data = new SerializablePlayerData();
        data.Level = PlayerProgression.Level;
        data.Experience = PlayerProgression.Experience;
        data.Credits = PlayerProgression.Credits;
        data.PremiumCredits = PlayerProgression.PremiumCredits;
        data.Fuel = PlayerProgression.Fuel;
        data.MaxFuel = PlayerProgression.MaxFuel;
        data.EpisodeProgression = PlayerProgression.LastActiveEpisode;
        data.CheckpointProgression = PlayerProgression.LastActiveCheckpoint;
        data.TutorialCompleted = PlayerProgression.TutorialCompleted;
        data.ShopTutorialComplete = PlayerProgression.ShopTutorialCompleted;
        data.Paid = PlayerProgression.Paid;
        data.UnlimitedFuel = PlayerProgression.UnlimitedFuel;
        data.UnlimitedHelmet = GetFreakItem<FreakData.UnlimitedHelmet>().Bought;
        data.LastActiveVehicle = PlayerProgression.LastActiveVehicle;
        data.LastRefuel = PlayerProgression.LastRefuel;
        data.Stats = PlayerProgression.Stats;
        data.Reclaims = PlayerProgression.Reclaims;

        data.BoughtVehicles = new List<SerializableVehicle>();
        foreach (Vehicle vehicle in PlayerProgression.Vehicles)
        {
            data.BoughtVehicles.Add(new SerializableVehicle
            {
                ID = vehicle.GetID(),
                Bought = vehicle.Bought,
                TopSpeedUpgrades = vehicle.TopSpeedUpgrades,
                TireUpgrades = vehicle.TireUpgrades,
                SuspensionUpgrades = vehicle.SuspensionUpgrades,
                SpinUpgrades = vehicle.SpinUpgrades
            });
        }

        data.BoughtFreakItems = new List<SerializableFreakItem>();
        foreach (FreakItem item in PlayerProgression.FreakItems)
        {
            data.BoughtFreakItems.Add(new SerializableFreakItem
            {
                ID = item.ID,
                Count = item.Count,
                Bought = item.Bought,
                Enabled = item.Enabled
            });
        }

        data.Episodes = new List<SerializableEpisode>();
        foreach (Episode episode in PlayerProgression.Episodes)
        {
            SerializableEpisode savedEpisode = new SerializableEpisode();
            savedEpisode.ID = episode.Code;
            savedEpisode.EndlessScore = episode.EndlessScore;
            savedEpisode.Checkpoints = new List<SerializableCheckpoint>();

            for (int i = 0; i < episode.Checkpoints.Count; i++)
            {
                CheckpointData checkpoint = episode.Checkpoints[i];
                // Bit n (Enums.ObjectivesCompleted.First << n) is set when objective n is done.
                int objectivesCompleted = 0;
                for (int n = 0; n < checkpoint.Objectives.Count; n++)
                {
                    if (checkpoint.Objectives[n].Done)
                    {
                        objectivesCompleted |= (int)Enums.ObjectivesCompleted.First << n;
                    }
                }

                savedEpisode.Checkpoints.Add(new SerializableCheckpoint
                {
                    Index = i,
                    Unlocked = checkpoint.Unlocked,
                    BestTime = checkpoint.BestTime,
                    ObjectivesCompleted = objectivesCompleted
                });
            }

            data.Episodes.Add(savedEpisode);
        }

        return data;
    }

    /// <summary>
    /// Starts from the base vehicles, episodes and items and lays the saved states over them,
    /// matched by ID. Available and BossBeaten are not in the record: an episode is available once
    /// its first checkpoint is unlocked, and its boss is beaten once the next episode is.
    /// </summary>
    private static void ApplyPlayerData(SerializablePlayerData data)
    {
        PlayerProgression.Level = data.Level;
        PlayerProgression.Experience = data.Experience;
        PlayerProgression.Credits = data.Credits;
        PlayerProgression.PremiumCredits = data.PremiumCredits;
        PlayerProgression.Fuel = data.Fuel;
        PlayerProgression.MaxFuel = data.MaxFuel;
        PlayerProgression.LastActiveEpisode = data.EpisodeProgression;
        PlayerProgression.LastActiveCheckpoint = data.CheckpointProgression;
        PlayerProgression.TutorialCompleted = data.TutorialCompleted;
        PlayerProgression.ShopTutorialCompleted = data.ShopTutorialComplete;
        PlayerProgression.Paid = data.Paid;
        PlayerProgression.UnlimitedFuel = data.UnlimitedFuel;
        PlayerProgression.LastActiveVehicle = data.LastActiveVehicle;
        PlayerProgression.LastRefuel = data.LastRefuel;
        PlayerProgression.Stats = data.Stats ?? new Stats();
        PlayerProgression.Reclaims = data.Reclaims ?? new List<Reclaim>();

        PlayerProgression.Vehicles = CreateBaseVehicles();
        if (data.BoughtVehicles != null)
        {
            foreach (SerializableVehicle saved in data.BoughtVehicles)
            {
                foreach (Vehicle vehicle in PlayerProgression.Vehicles)
                {
                    if (vehicle.GetID() == saved.ID)
                    {
                        vehicle.Bought = saved.Bought;
                        vehicle.TopSpeedUpgrades = saved.TopSpeedUpgrades;
                        vehicle.TireUpgrades = saved.TireUpgrades;
                        vehicle.SuspensionUpgrades = saved.SuspensionUpgrades;
                        vehicle.SpinUpgrades = saved.SpinUpgrades;
                    }
                }
            }
        }

        PlayerProgression.FreakItems = CreateFreakItems();
        if (data.BoughtFreakItems != null)
        {
            foreach (SerializableFreakItem saved in data.BoughtFreakItems)
            {
                foreach (FreakItem item in PlayerProgression.FreakItems)
                {
                    if (item.ID == saved.ID)
                    {
                        item.Bought = saved.Bought;
                        item.Enabled = saved.Enabled;
                        item.Count = saved.Count;
                    }
                }
            }
        }

        PlayerProgression.Episodes = CreateBaseEpisodes();
        if (data.Episodes != null)
        {
            foreach (SerializableEpisode saved in data.Episodes)
            {
                foreach (Episode episode in PlayerProgression.Episodes)
                {
                    if (episode.Code == saved.ID)
                    {
                        ApplyEpisode(episode, saved);
                    }
                }
            }
        }

        List<Episode> episodes = PlayerProgression.Episodes;
        for (int i = 0; i < episodes.Count; i++)
        {
            episodes[i].Available = episodes[i].Available || episodes[i].Checkpoints[0].Unlocked;
            episodes[i].BossBeaten = i + 1 < episodes.Count && episodes[i + 1].Checkpoints[0].Unlocked;
        }
    }

    private static void ApplyEpisode(Episode episode, SerializableEpisode saved)
    {
        episode.EndlessScore = saved.EndlessScore;
        if (saved.Checkpoints == null)
        {
            return;
        }

        foreach (SerializableCheckpoint savedCheckpoint in saved.Checkpoints)
        {
            if (savedCheckpoint.Index < episode.Checkpoints.Count)
            {
                CheckpointData checkpoint = episode.Checkpoints[savedCheckpoint.Index];
                checkpoint.Unlocked = savedCheckpoint.Unlocked;
                checkpoint.BestTime = savedCheckpoint.BestTime;
                for (int n = 0; n < checkpoint.Objectives.Count; n++)
                {
                    checkpoint.Objectives[n].Done = (savedCheckpoint.ObjectivesCompleted & ((int)Enums.ObjectivesCompleted.First << n)) != 0;
                }
            }
        }
    }

    #endregion

    #region Options and language

    /// <summary>
    /// Stores an option under its Constants key; values are Constants.TRUE or Constants.FALSE.
    /// </summary>
    public static void SetOption(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// On unless turned off.
    /// </summary>
    public static bool GetSFXEnabled()
    {
        return PlayerPrefs.GetString(Constants.SFX_ENABLED) != Constants.FALSE;
    }

    /// <summary>
    /// On unless turned off.
    /// </summary>
    public static bool GetMusicEnabled()
    {
        return PlayerPrefs.GetString(Constants.MUSIC_ENABLED) != Constants.FALSE;
    }

    /// <summary>
    /// Off until the player turns it on.
    /// </summary>
    public static bool GetGoreEnabled()
    {
        return PlayerPrefs.GetString(Constants.GORE_ENABLED) == Constants.TRUE;
    }

    /// <summary>
    /// The chosen language code, empty before the first choice.
    /// </summary>
    public static string GetLanguageString()
    {
        return PlayerPrefs.GetString(Constants.CURRENT_LANGUAGE);
    }

    public static void SetLanguage(string languageCode)
    {
        PlayerPrefs.SetString(Constants.CURRENT_LANGUAGE, languageCode);
        PlayerPrefs.Save();
    }

    public static bool IsLanguageSupported(string languageCode)
    {
        return Array.IndexOf(Constants.AvailableLanguages, languageCode) >= 0;
    }

    #endregion

    #region Fuel

    private static TimeSpan RefillPeriod
    {
        get { return TimeSpan.FromMinutes(Constants.FUEL_REFILL_TIME); }
    }

    /// <summary>
    /// Gives back the fuel earned since LastRefuel (one unit per refill period, up to MaxFuel) and
    /// sets GameInfo.TimeForFullTank. With notify, the "tank full" notification (200) is scheduled
    /// for that time. A full tank restarts the refill period from now.
    /// </summary>
    public static void InitFuel(bool notify)
    {
        DateTime now = DateTime.Now;

        if (!PlayerProgression.UnlimitedFuel && PlayerProgression.Fuel < PlayerProgression.MaxFuel)
        {
            long earned = (now - PlayerProgression.LastRefuel).Ticks / RefillPeriod.Ticks;
            if (earned > 0)
            {
                if (PlayerProgression.Fuel + earned >= PlayerProgression.MaxFuel)
                {
                    PlayerProgression.Fuel = PlayerProgression.MaxFuel;
                }
                else
                {
                    PlayerProgression.Fuel += (int)earned;
                    PlayerProgression.LastRefuel += TimeSpan.FromTicks(RefillPeriod.Ticks * earned);
                }
            }
        }

        if (PlayerProgression.UnlimitedFuel || PlayerProgression.Fuel >= PlayerProgression.MaxFuel)
        {
            PlayerProgression.LastRefuel = now;
            GameInfo.TimeForFullTank = now;
            return;
        }

        GameInfo.TimeForFullTank = PlayerProgression.LastRefuel + TimeSpan.FromTicks(RefillPeriod.Ticks * (PlayerProgression.MaxFuel - PlayerProgression.Fuel));

        if (notify)
        {
            LocalNotificationService.Instance.ScheculeLocalNotification((int)Enums.NotificationType.Refilled, Constants.GAME_TITLE,
                "Your fuel tank is full!", (int)(GameInfo.TimeForFullTank - now).TotalSeconds);
        }
    }

    /// <summary>
    /// Time left until the next fuel unit; negative once it is due. While the tank is full (or
    /// fuel is unlimited) nothing is due and the refill period keeps restarting from now.
    /// </summary>
    public static TimeSpan UpdateFuelTimer()
    {
        if (PlayerProgression.UnlimitedFuel || PlayerProgression.Fuel >= PlayerProgression.MaxFuel)
        {
            PlayerProgression.LastRefuel = DateTime.Now;
            return RefillPeriod;
        }

        return PlayerProgression.LastRefuel + RefillPeriod - DateTime.Now;
    }

    /// <summary>
    /// Spends fuel for a run; nothing with unlimited fuel. Using a full tank starts the refill
    /// period.
    /// </summary>
    public static void UseFuel(int amount)
    {
        if (PlayerProgression.UnlimitedFuel)
        {
            return;
        }

        if (PlayerProgression.Fuel >= PlayerProgression.MaxFuel)
        {
            PlayerProgression.LastRefuel = DateTime.Now;
        }
        PlayerProgression.Fuel -= amount;

        InitFuel(true);
    }

    /// <summary>
    /// For example "7/10".
    /// </summary>
    public static string GetFuelText()
    {
        return PlayerProgression.Fuel + "/" + PlayerProgression.MaxFuel;
    }

    #endregion

    #region Text

    /// <summary>
    /// time is in seconds. Basic gives "1:30", WatchClock "01:30.25" (hundredths), Casual
    /// "1h 2m 3s" without the leading zero units ("2m 5s", "12s").
    /// </summary>
    public static string GetClockFormat(float time, Enums.ClockFormat format)
    {
        switch (format)
        {
            case Enums.ClockFormat.WatchClock:
                int hundredths = (int)Math.Round(time * 100);
                return string.Format("{0:00}:{1:00}.{2:00}", hundredths / 6000, hundredths / 100 % 60, hundredths % 100);
            case Enums.ClockFormat.Casual:
                int seconds = (int)time;
                if (seconds >= 3600)
                {
                    return string.Format("{0}h {1}m {2}s", seconds / 3600, seconds / 60 % 60, seconds % 60);
                }
                if (seconds >= 60)
                {
                    return string.Format("{0}m {1}s", seconds / 60, seconds % 60);
                }
                return seconds + "s";
            default:
                int wholeSeconds = (int)time;
                return string.Format("{0}:{1:00}", wholeSeconds / 60, wholeSeconds % 60);
        }
    }

    /// <summary>
    /// For example "5/9".
    /// </summary>
    public static string GetStarText(int unlocked, int required)
    {
        return unlocked + "/" + required;
    }

    /// <summary>
    /// The number in a name, read from its digits: "Episode 2" gives 2, "Car 3" gives 3, a name
    /// without digits 0.
    /// </summary>
    public static int ParseNumber(string s)
    {
        string digits = string.Empty;
        foreach (char c in s)
        {
            if (char.IsDigit(c))
            {
                digits += c;
            }
        }
        return digits.Length > 0 ? int.Parse(digits) : 0;
    }

    #endregion

    #region Screen

    /// <summary>
    /// The engine stand-in's screen has only the size the host gives it, so there is nothing to
    /// set here.
    /// </summary>
    public static void SetScreenSettings()
    {
    }

    /// <summary>
    /// The engine stand-in has no frame-rate setting (the host's frame loop sets the pace), so
    /// there is nothing to set here.
    /// </summary>
    public static void SetFrameCap()
    {
    }

    #endregion
}
