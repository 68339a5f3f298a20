/*
 * Checks that the player profile, options, language, fuel refill, car settings, achievements and
 * ghost runs come back after a restart, and that two text helpers follow their rules. Most tests
 * change state, save it (directly, through the menu, or through a pause), call Restart, and then
 * reload with InitGame or StartMenu, so a passing assertion means the value came back from disk.
 * The fuel tests move PlayerProgression.LastRefuel backwards to stand in for time passing.
 * StartMenu, Button, OptionButton, Tap, FlagSelectorObject and CarObject build the scene objects
 * that the menu and the ghost code look up by name or component.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class PlayerDataTests : GameHost
{
    /// <summary>
    /// One fuel refill period, with Constants.FUEL_REFILL_TIME read as minutes. Moving LastRefuel
    /// back by n times this value acts like n periods passing.
    /// </summary>
    static readonly TimeSpan Period = TimeSpan.FromMinutes(Constants.FUEL_REFILL_TIME);
    /// <summary>
    /// Taken when each test instance is made. The language tests set other cultures, and Dispose
    /// restores this one so they don't affect later tests.
    /// </summary>
    readonly CultureInfo culture = CultureInfo.CurrentUICulture;

    public override void Dispose()
    {
        CultureInfo.CurrentUICulture = culture;
        base.Dispose();
    }

    [Fact]
    public void FirstStartMakesTheBaseProfileAndAChangeOutlivesARestart()
    {
        // A first start with no save yields the base profile. These numbers are the defaults the
        // other tests rely on, for example 5000 credits and a full tank of 10.
        BellariaUtils.InitGame();
        Assert.Equal(1, PlayerProgression.Level);
        Assert.Equal(5000, PlayerProgression.Credits);
        Assert.Equal(100, PlayerProgression.PremiumCredits);
        Assert.Equal(10, PlayerProgression.Fuel);
        Assert.Equal(10, PlayerProgression.MaxFuel);

        PlayerProgression.Credits = 1234;
        PlayerProgression.Vehicles[0].TopSpeedUpgrades = 3;
        BellariaUtils.SavePlayerData();
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "playerdata.dat")));

        // After Restart, only the file written by SavePlayerData can bring back 1234 and 3
        // upgrades.
        Restart();
        BellariaUtils.InitGame();
        Assert.Equal(1234, PlayerProgression.Credits);
        Assert.Equal(3, PlayerProgression.Vehicles[0].TopSpeedUpgrades);
    }

    [Fact] // J2: the menu saves the profile when the game goes to the background
    public void PausingTheGameInTheMenuSavesTheProfile()
    {
        // This uses the plain scene builder without StartMenu's extra nodes. Nothing calls
        // SavePlayerData here, so 777 surviving the restart shows that Pause(true) saved the
        // profile.
        EngineHost.CreateScene = Program.CreateScene;
        EngineHost.StartScene("MenuScene");
        EngineHost.Frame();
        PlayerProgression.Credits = 777;
        EngineHost.Pause(true);

        Restart();
        BellariaUtils.InitGame();
        Assert.Equal(777, PlayerProgression.Credits);
    }

    [Theory]
    [InlineData("")]
    [InlineData("{not json")]
    public void AnEmptyOrCorruptSaveGivesANewProfile(string content)
    {
        // Both an empty file and text that does not parse must give the default 5000 credits
        // instead of failing.
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "playerdata.dat"), content);
        BellariaUtils.InitGame();
        Assert.Equal(5000, PlayerProgression.Credits);
    }

    // J4
    [Fact]
    public void OptionButtonsToggleSoundMusicAndGoreAndTheChoiceOutlivesARestart()
    {
        StartMenu();
        // Defaults: sound and music on, gore off. Each tap below flips one of them.
        Assert.True(GameInfo.SFXEnabled && GameInfo.MusicEnabled && !GameInfo.GoreEnabled);

        Tap(OptionButton("SFX", "sfx_button"));
        Tap(OptionButton("Music", "music_button"));
        Tap(OptionButton("Gore", "gore_button"));

        // With SFX now off, its Disabled sprite is shown. With gore now on, the Gore Disabled
        // sprite is hidden and the Map Bunny collider is off.
        Assert.True(GameObject.Find("SFX Button/SFX Sprite/Disabled").GetComponent<SpriteRenderer>().enabled);
        Assert.False(GameObject.Find("Gore Button/Gore Sprite/Disabled").GetComponent<SpriteRenderer>().enabled);
        Assert.False(UIManagerMenu.instance.MapHolder.FindChild("Map Bunny Container/Map Bunny").collider2D.enabled);

        Restart();
        // The values left in memory are turned around, so only reading the saved choice back gives them.
        foreach (string field in new[] { "_sfxEnabled", "_musicEnabled", "_goreEnabled" })
            SetStatic(typeof(GameInfo), field, !(bool)typeof(GameInfo).GetField(field, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null));
        // Only the saved choice can give sound off, music off and gore on here, because the fields
        // in memory were flipped back.
        BellariaUtils.InitGame();
        Assert.False(GameInfo.SFXEnabled);
        Assert.False(GameInfo.MusicEnabled);
        Assert.True(GameInfo.GoreEnabled);
    }

    // J5
    [Fact]
    public void NextFlagChangesTheLanguageOfTheTextsAndTheChoiceOutlivesARestart()
    {
        // ja-JP is not a supported language, so the menu starts in "en".
        CultureInfo.CurrentUICulture = new CultureInfo("ja-JP");
        Restart();
        StartMenu();
        Assert.Equal("en", BellariaUtils.GetLanguageString());
        // The text object exists before the tap, so the assertion after the tap shows that an
        // existing Translatable takes the new language.
        GameObject text = new GameObject();
        text.AddComponent<Translatable>().Key = "UI.ExtraTime";
        FlagSelector flags = FlagSelectorObject();

        Tap(Button("Next Flag Button", "next_flag_button"));

        Assert.Equal("fi", BellariaUtils.GetLanguageString());
        // "fi" is the second available language, so the flag sprite must be Flags[1].
        Assert.Same(flags.Flags[1], flags.CurrentFlag.sprite);
        Assert.Equal("Lisäaika", text.GetComponent<TextMesh>().text);

        // The culture is still ja-JP, so "fi" after the restart can only come from the saved
        // choice.
        Restart();
        StartMenu();
        Assert.Equal("fi", BellariaUtils.GetLanguageString());
        Assert.Equal("Lisäaika", Translatable.GetTranslation("UI.ExtraTime"));
        flags = FlagSelectorObject();
        Assert.Same(flags.Flags[1], flags.CurrentFlag.sprite);
    }

    [Fact]
    public void FirstStartTakesTheSystemLanguageIfSupportedElseEnglish()
    {
        // es-ES is supported, so the first start takes "es" and its translations.
        CultureInfo.CurrentUICulture = new CultureInfo("es-ES");
        Restart();
        Translatable.Init();
        Assert.Equal("es", BellariaUtils.GetLanguageString());
        Assert.Equal("Tiempo extra", Translatable.GetTranslation("UI.ExtraTime"));

        CultureInfo.CurrentUICulture = new CultureInfo("ja-JP");
        Restart();
        // Deleting the prefs file removes the "es" saved by the first half, so the second start
        // again decides from the system language and falls back to "en".
        File.Delete(Path.Combine(DataPath, "playerprefs.json"));
        Translatable.Init();
        Assert.Equal("en", BellariaUtils.GetLanguageString());
        Assert.Equal("Extra time", Translatable.GetTranslation("UI.ExtraTime"));
    }

    // J6
    [Fact]
    public void FuelUsedComesBackOneUnitPerRefillPeriodInTheMenu()
    {
        StartMenu();
        // 10 - 3 = 7. A full tank is one period per missing unit, so 3 periods after LastRefuel.
        BellariaUtils.UseFuel(3);
        Assert.Equal(7, PlayerProgression.Fuel);
        Assert.Equal(PlayerProgression.LastRefuel + 3 * Period, GameInfo.TimeForFullTank);

        // One period back plus a second of menu updates refills one unit: 7 to 8, and the label
        // reads "8/10".
        PlayerProgression.LastRefuel -= Period;
        EngineHost.RunSeconds(1);

        Assert.Equal(8, PlayerProgression.Fuel);
        Assert.Equal("8/10", UIManagerMenu.instance.FuelContainer.transform.FindChild("Fuel Text").GetComponent<TextMesh>().text);
    }

    [Fact]
    public void ALongPauseInTheMenuIsPaidBackOneUnitPerPeriodButNeverAboveMaxFuel()
    {
        StartMenu();
        BellariaUtils.UseFuel(5);

        // 10 - 5 = 5. Two periods and one minute give two units, so 7. The extra minute is not
        // enough for a third unit.
        PlayerProgression.LastRefuel -= Period + Period + TimeSpan.FromMinutes(1);
        EngineHost.RunSeconds(3);
        Assert.Equal(7, PlayerProgression.Fuel);

        // Twenty more periods would refill far more than the 3 missing units, but fuel stops at
        // MaxFuel 10.
        PlayerProgression.LastRefuel -= 20 * Period;
        EngineHost.RunSeconds(5);
        Assert.Equal(10, PlayerProgression.Fuel);
    }

    [Fact]
    public void TimeAwayFromTheGameIsPaidBackAtTheNextStartButNeverAboveMaxFuel()
    {
        BellariaUtils.InitGame();
        BellariaUtils.UseFuel(6);
        // 10 - 6 = 4. The moved clock is saved before the restart, so two periods and two minutes
        // give 6 at the next start, with 4 units and 4 periods still missing.
        PlayerProgression.LastRefuel -= Period + Period + TimeSpan.FromMinutes(2);
        BellariaUtils.SavePlayerData();

        Restart();
        StartMenu();
        Assert.Equal(6, PlayerProgression.Fuel);
        Assert.Equal(PlayerProgression.LastRefuel + 4 * Period, GameInfo.TimeForFullTank);

        PlayerProgression.LastRefuel -= 20 * Period;
        BellariaUtils.SavePlayerData();
        Restart();
        StartMenu();
        Assert.Equal(10, PlayerProgression.Fuel);
    }

    // J8 (settings part)
    [Fact]
    public void AVehiclesUpgradesMoveItsCarSettingsFromMinToMax()
    {
        // GetSettings fills the settings by ref from the vehicle's upgrade counts within the
        // ranges in CarSettings. With no upgrades, torque and grip sit at their minimums, while
        // maxTorque is copied as it stands.
        BellariaUtils.InitGame();
        FreakData.Vehicle vehicle = GameInfo.CurrentVehicle;
        BaseCarSettings range = vehicle.CarSettings;
        Car.CarSettings settings = new Car.CarSettings();
        range.GetSettings(ref settings, vehicle);
        Assert.Equal(range.minTorque, settings.torque);
        Assert.Equal(range.minGrip, settings.tire);
        Assert.Equal(range.maxTorque, settings.maxTorque);

        // Full top-speed upgrades put torque and speed at their maximums. Four tire upgrades put
        // grip halfway between minGrip and maxGrip, compared to 4 decimal places. Spin and
        // suspension were not upgraded and stay at their minimums.
        vehicle.TopSpeedUpgrades = Constants.VEHICLE_TOP_UPGRADE;
        vehicle.TireUpgrades = 4;
        range.GetSettings(ref settings, vehicle);

        Assert.Equal(range.maxTorque, settings.torque);
        Assert.Equal(range.maxSpeed, settings.speedMultiplier);
        Assert.Equal((range.minGrip + range.maxGrip) / 2, settings.tire, 4);
        Assert.Equal(range.minSpin, settings.spinMultiplier);
        Assert.Equal(range.minSuspensionFrequency, settings.suspensionFrequency);
    }

    // J12 (unlocking)
    [Fact]
    public void AStatPastARequirementCompletesItsAchievementAndStaysCompletedAfterARestart()
    {
        BellariaUtils.InitGame();
        Assert.False(AchievementManager.IsUnreclaimedAchievements);
        // Reaching exactly the first requirement is enough to complete level 1 of FrontFlip.
        PlayerProgression.Stats.FrontFlips = AchievementManager.FrontFlipSpecs.Requirements[0];

        Achievement done = AchievementManager.IsCompleted(PlayerProgression.Stats);

        Assert.IsType<FrontFlip>(done);
        Assert.Equal(1, done.LevelsCompleted);
        Assert.True(AchievementManager.IsUnreclaimedAchievements);

        BellariaUtils.SavePlayerData();
        Restart();
        BellariaUtils.InitGame();
        Assert.Equal(1, AchievementManager.Achievements.OfType<FrontFlip>().Single().LevelsCompleted);
    }

    // J25
    [Fact]
    public void AGhostRunIsSavedPerCheckpointAndReplayedAfterARestart()
    {
        // Recording needs ghosts enabled and an episode and checkpoint to store the run under.
        // Here that is episode 2, checkpoint 3.
        BellariaUtils.InitGame();
        GameInfo.GhostEnabled = true;
        GameInfo.CurrentEpisode = 2;
        GameInfo.CurrentCheckpoint = 3;
        GameObject car = CarObject();
        GhostCarScript recorder = new GameObject().AddComponent<GhostCarScript>();
        // The disabled car is moved by hand, one frame per position: (1,2), (2,4), (3,6).
        for (int x = 1; x <= 3; x++)
        {
            car.transform.position = new Vector3(x, 2 * x, 0);
            EngineHost.Frame();
        }
        recorder.enabled = false;

        Restart();
        BellariaUtils.InitGame();
        GameInfo.GhostEnabled = true;
        // Nothing was recorded for checkpoint 4, so runs are kept apart by checkpoint.
        Assert.Null(BellariaUtils.LoadGhostCar(2, 4));
        GameInfo.CurrentEpisode = 2;
        GameInfo.CurrentCheckpoint = 3;
        CarObject();
        new GameObject().AddComponent<GhostCarScript>();
        // After two frames the ghost stands at the second recorded position, and all three
        // positions were stored.
        EngineHost.RunFrames(2);

        Assert.Equal(new Vector3(2, 4, 0), GameObject.Find("Ghost(Clone)").transform.position);
        Assert.Equal(3, BellariaUtils.LoadGhostCar(2, 3).Positions.Count);
    }

    // Rules
    [Fact]
    public void GetClockFormatWritesEachFormat()
    {
        // Basic drops the fraction, so 90.7 gives 1:30. WatchClock pads minutes and seconds to two
        // digits and adds hundredths. Casual leaves out leading zero units and truncates, so 3723
        // gives 1h 2m 3s and 12.9 gives 12s.
        Assert.Equal("1:30", BellariaUtils.GetClockFormat(90.7f, Enums.ClockFormat.Basic));
        Assert.Equal("01:30.25", BellariaUtils.GetClockFormat(90.25f, Enums.ClockFormat.WatchClock));
        Assert.Equal("1h 2m 3s", BellariaUtils.GetClockFormat(3723f, Enums.ClockFormat.Casual));
        Assert.Equal("2m 5s", BellariaUtils.GetClockFormat(125f, Enums.ClockFormat.Casual));
        Assert.Equal("12s", BellariaUtils.GetClockFormat(12.9f, Enums.ClockFormat.Casual));
    }

    [Fact]
    public void ParseNumberReadsTheNumberInAName()
    {
        Assert.Equal(2, BellariaUtils.ParseNumber("Episode 2"));
        Assert.Equal(12, BellariaUtils.ParseNumber("Checkpoint 12"));
        // A name without a number gives 0.
        Assert.Equal(0, BellariaUtils.ParseNumber("Map Holder"));
    }

    // ---- the menu scene as its file holds it, and its buttons ----

    void StartMenu()
    {
        // This wraps the real scene builder. For MenuScene it also adds the named child nodes and
        // components that the menu code finds by path, such as the fuel label that the fuel tests
        // read.
        EngineHost.CreateScene = name =>
        {
            Program.CreateScene(name);
            if (name != "MenuScene") return;
            UIManagerMenu ui = Object.FindObjectOfType<UIManagerMenu>();
            Node(ui.EpisodePanel, "Map Holder/Map Bunny Container/Map Bunny").AddComponent<BoxCollider2D>();
            Node(ui.FuelContainer, "Fuel Text").AddComponent<TextMesh>();
            Node(ui.FuelContainer, "Fuel Icon").AddComponent<FuelNotification>();
            Node(ui.FuelContainer, "Fuel Progress Bar");
            Node(ui.StatsContainer, "Progress Bar");
            Node(ui.StatsContainer, "Level Text").AddComponent<TextMesh>();
            Node(ui.LoadingMask, "Text").AddComponent<TextMesh>();
        };
        EngineHost.StartScene("MenuScene");
        // One second of frames lets the menu start up and run its updates before the test acts.
        EngineHost.RunSeconds(1);
    }

    static void SetStatic(Type type, string field, object value)
    {
        // Writes a private static field. GetField returns null for a wrong name, so a typo fails
        // here.
        type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);
    }

    static Button Button(string name, string tag)
    {
        GameObject go = new GameObject();
        // The name matters because assertions find child nodes by paths that start with it, such
        // as "SFX Button/SFX Sprite/Disabled".
        go.name = name;
        go.tag = tag;
        return go.AddComponent<Button>();
    }

    static Button OptionButton(string option, string tag)
    {
        Button button = Button(option + " Button", tag);
        // Adds the Disabled sprite child whose enabled flag the options test checks after each
        // toggle.
        Node(button.gameObject, option + " Sprite/Disabled").AddComponent<SpriteRenderer>();
        return button;
    }

    // What the engine sends when a finger lifts on the button's collider; the handler must not throw.
    static void Tap(Button button)
    {
        // The freshly built button goes through a frame before the message is sent.
        EngineHost.Frame();
        EngineHost.SendMessage(button.gameObject, "OnMouseUpAsButton");
        // Any exception the engine caught during the tap fails the test here.
        Assert.Empty(EngineHost.Exceptions);
    }

    static FlagSelector FlagSelectorObject()
    {
        GameObject go = new GameObject();
        // The object stays inactive while CurrentFlag and Flags are set, so the selector has both
        // once it becomes active. Flags holds one 1x1 sprite per available language, so Flags[i]
        // lines up with language i.
        go.SetActive(false);
        FlagSelector selector = go.AddComponent<FlagSelector>();
        selector.CurrentFlag = go.AddComponent<SpriteRenderer>();
        selector.Flags = Constants.AvailableLanguages.Select(l => Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero)).ToArray();
        go.SetActive(true);
        return selector;
    }

    static GameObject CarObject()
    {
        GameObject car = new GameObject();
        // The Car is disabled so that only the test moves the object, by setting its position
        // directly.
        car.AddComponent<Car>().enabled = false;
        return car;
    }
}
