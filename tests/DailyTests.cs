using System;
using System.Linq;
using System.Reflection;
using FMOD.Studio;
using LocalNotifications;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The daily scenes (J17 spin wheel, J18 daily challenge) and the cutscenes (J27), issue 6. Each
/// scene is made by the start host's scene table (Program.CreateScene) plus the objects its scene
/// file holds that the job touches (the game scene is left empty). Physics is
/// not simulated: the cannon ball is placed as its prefab would be and the engine's trigger and
/// tap messages are sent to the scripts.
/// </summary>
public class DailyTests : GameHost
{
    static readonly TimeSpan Day = TimeSpan.FromDays(1), Minute = TimeSpan.FromMinutes(1);

    public DailyTests()
    {
        BellariaUtils.InitGame();
        NotificationDevice.CancelAll();
        EngineHost.CreateScene = CreateScene;
    }

    static void CreateScene(string name)
    {
        if (name == "GameScene") return;
        Program.CreateScene(name);
        if (name == "MenuScene") MenuScene();
        if (name == "SpinWheelScene") SpinWheelScene();
        if (name == "DailyScene") DailyScene();
        if (name == "CutScene") CutScene();
    }

    static Camera Cam(string name, float depth)
    {
        Camera camera = Add<Camera>(null, name);
        camera.depth = depth;
        return camera;
    }

    static Sprite[] Sprites(int n)
    {
        return Enumerable.Range(0, n).Select(i => Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero)).ToArray();
    }

    // The menu's sound manager, and the texts and bars its first set-up fills.
    static void MenuScene()
    {
        EngineHost.Spawn<MenuSoundManager>();
        UIManagerMenu ui = Object.FindObjectOfType<UIManagerMenu>();
        Node(ui.EpisodePanel, "Map Holder");
        Add<TextMesh>(ui.FuelContainer, "Fuel Text");
        Add<FuelNotification>(ui.FuelContainer, "Fuel Icon");
        Node(ui.FuelContainer, "Fuel Progress Bar");
        Node(ui.StatsContainer, "Progress Bar");
        Add<TextMesh>(ui.StatsContainer, "Level Text");
        Add<TextMesh>(ui.LoadingMask, "Text");
    }

    // The wheel: four sectors (Credit, Premium, Ghost, Boost) a quarter turn apart under the flipper
    // at its top, the dialogs (the prize dialog with its gems icon), the ad button's clock and two
    // blinking pegs.
    static void SpinWheelScene()
    {
        Cam("Main Camera", 0).gameObject.tag = "MainCamera";
        SpinWheel wheel = Object.FindObjectOfType<SpinWheel>();
        SpinWheelSectorManager sectors = Object.FindObjectOfType<SpinWheelSectorManager>();
        wheel.animationCurve = new AnimationCurve(new Keyframe(0, 0, 1, 1), new Keyframe(1, 1, 1, 1));
        wheel.minAngle = wheel.maxAngle = 720 + 90; // two turns and a quarter, clockwise
        wheel.gameObject.AddComponent<Rigidbody2D>();
        Object.DestroyImmediate(wheel.flipper.gameObject);
        wheel.flipper = sectors.flipper;
        wheel.flipper.gameObject.AddComponent<Rigidbody2D>();
        EngineHost.FillReferences(wheel.flipper);
        wheel.flipper.checkPoint.position = new Vector3(0, 2, 0);
        foreach (SpinPrizeType type in new[] { SpinPrizeType.Credit, SpinPrizeType.Premium, SpinPrizeType.Ghost, SpinPrizeType.Boost })
        {
            SpinWheelSector sector = Add<SpinWheelSector>(wheel.gameObject, type.ToString());
            sector.prizeType = type;
            sector.prize = 3;
            Node(sector.gameObject, "checkPoint").transform.localPosition = new Vector3(0, 1, 0);
            sectors.tempSectors.Add(sector);
        }
        Add<SpriteRenderer>(sectors.winEffect.gameObject, "prize");
        EngineHost.FillReferences(wheel.exitDialog);
        WatchAdButton ad = Object.FindObjectOfType<WatchAdButton>();
        EngineHost.FillReferences(ad.endDialog);
        SpinWheelPrizeIcon gems = Add<SpinWheelPrizeIcon>(ad.endDialog.root, "Gems Icon");
        gems.prizeType = SpinPrizeType.Premium;
        ad.endDialog.icons = new[] { gems };
        foreach (string digit in new[] { "minutes1", "minutes2", "seconds1", "seconds2" }) Add<Text>(ad.timeRoot, digit);
        EngineHost.Spawn<SpinWheelStartDialog>();
        PegPositioner pegs = EngineHost.Spawn<PegPositioner>();
        for (int i = 0; i < 2; i++)
        {
            pegs.pegs.Add(Node(pegs.gameObject, "Peg " + i));
            Node(pegs.pegs[i], "Image");
        }
    }

    // The cannon with its pipe and camera spot, the boom button, the two cameras and the texts.
    static void DailyScene()
    {
        Object.FindObjectOfType<DailySoundManager>().name = "SoundManager";
        GameObject cannon = Object.FindObjectOfType<CannonPlayer>().gameObject;
        cannon.name = "Cannon";
        foreach (string path in new[] { "pipe/head", "pipe/CannonballSpawn", "CameraSpot" }) Add<SpriteRenderer>(cannon, path);
        Add<SpriteRenderer>(null, "Boom_button/button");
        Camera main = Cam("Main Camera", 0);
        main.gameObject.tag = "MainCamera";
        main.gameObject.AddComponent<SmoothCameraDailyBonus>();
        Cam("GUI Camera", 1);
        Add<TextMesh>(null, "Daily Bonus Text");
        Add<TextMesh>(null, "Introduction Text");
        Add<BoxCollider2D>(null, "SafetyNet");
    }

    // The NorvaVel episode's strips and music, and the button's collider and mesh.
    static void CutScene()
    {
        CutSceneManager cut = Object.FindObjectOfType<CutSceneManager>();
        cut.NorvaVelStartStrips = Sprites(3);
        CutSceneSoundManager sound = Object.FindObjectOfType<CutSceneSoundManager>();
        sound.NorvaVelPreMusic = new FMODAsset();
        GameObject button = Object.FindObjectOfType<ButtonCutScene>().gameObject;
        button.AddComponent<BoxCollider2D>();
        button.AddComponent<MeshRenderer>();
    }

    // A daily_challenge_button in its container on the menu (loaded first if another scene is up).
    static Button DailyButton(string name)
    {
        if (Application.loadedLevelName != "MenuScene") EngineHost.StartScene("MenuScene");
        Button button = Add<Button>(Node(null, "Daily Container"), name);
        button.gameObject.tag = "daily_challenge_button";
        EngineHost.Frame();
        return button;
    }

    static void Tap(Component c) { EngineHost.SendMessage(c.gameObject, "OnMouseUpAsButton"); }

    static void Press(KeyCode key) { EngineHost.PressKey(key); EngineHost.Frame(); }

    static EventInstance Music(Object manager)
    {
        return (EventInstance)manager.GetType().GetField("music", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(manager);
    }

    static PLAYBACK_STATE State(EventInstance e) { PLAYBACK_STATE s; e.getPlaybackState(out s); return s; }

    // ---- J17 spin wheel ----

    [Fact] // J17
    public void TheFreeDailySpinPaysTheSectorUnderTheFlipperAndStartsTheDayLongWait()
    {
        Tap(DailyButton("Spin Button"));
        EngineHost.RunSeconds(2);
        Assert.Equal("SpinWheelScene", Application.loadedLevelName);
        SpinWheel wheel = SpinWheel.Instance;
        PegPositioner pegs = Object.FindObjectOfType<PegPositioner>();
        Func<int> lit = () => pegs.pegs.Count(peg => peg.transform.Find("Image").gameObject.activeSelf);
        Assert.Equal(1, lit()); // blinking while idle

        wheel.SpinClicked();
        Assert.Equal(0, lit()); // the OnSpinStarted post reached the pegs
        EngineHost.RunSeconds(13);

        Assert.False(wheel.IsSpinning());
        Assert.Equal(100 + 3 * 5, PlayerProgression.PremiumCredits); // the Premium sector came to the top
        Assert.Equal(5000, PlayerProgression.Credits);
        Assert.Equal("15", Object.FindObjectOfType<WatchAdButton>().endDialog.prizeText.text);
        Assert.InRange(wheel.wheelInfo.NextDailyTime - DateTime.UtcNow, Day - Minute, Day);
        Assert.InRange(NotificationDevice.Get(500).FireTime - DateTime.Now, Day - Minute, Day);
        wheel.SpinClicked();
        Assert.False(wheel.IsSpinning());

        Restart();
        EngineHost.CreateScene = CreateScene;
        EngineHost.StartScene("SpinWheelScene");
        EngineHost.RunSeconds(1);
        Assert.False(SpinWheel.Instance.IsSpinPossible());
        Assert.InRange(SpinWheel.Instance.wheelInfo.NextDailyTime - DateTime.UtcNow, Day - Minute, Day); // the wait was read back
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact] // J17: the daily wait's clock, and a spin for a watched ad (the Unity Ads stand-in finishes it)
    public void WhileTheDayRunsTheClockShowsItAndAWatchedAdGivesOneSpinThenTheTenMinuteAdWait()
    {
        PlayerPrefs.SetInt("freeSpins", 0);
        PlayerPrefs.SetString("nextDailyTime", new DateTime(DateTime.UtcNow.Ticks).Add(new TimeSpan(0, 5, 30, 0, 900)).ToString("o"));
        EngineHost.StartScene("SpinWheelScene");
        EngineHost.RunSeconds(2);
        SpinWheel wheel = SpinWheel.Instance;
        WatchAdButton ad = Object.FindObjectOfType<WatchAdButton>();
        Assert.Equal("05:30:00", SpinTimeManager.Instance.DailyTimeStr); // read within the first 0.9 s
        Assert.False(wheel.IsSpinPossible());
        Assert.True(ad.buttonRoot.activeSelf);

        ad.WatchAdClicked();
        wheel.SpinClicked();
        EngineHost.RunSeconds(13);

        Assert.Equal(115, PlayerProgression.PremiumCredits);
        Assert.False(wheel.IsSpinPossible());
        Assert.True(ad.timeRoot.activeSelf);
        Assert.Equal("09", ad.timeRoot.transform.Find("minutes1").GetComponent<Text>().text + ad.timeRoot.transform.Find("minutes2").GetComponent<Text>().text);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact] // J17: the back key goes to the open dialog first, then opens the exit dialog
    public void TheBackKeyClosesTheStartDialogFirstThenAsksBeforeLeavingForTheMenu()
    {
        EngineHost.StartScene("SpinWheelScene");
        EngineHost.RunSeconds(1);
        SpinWheel wheel = SpinWheel.Instance;
        GameObject start = Object.FindObjectOfType<SpinWheelStartDialog>().root;
        Assert.True(start.activeSelf);

        Press(KeyCode.Escape);
        Assert.False(start.activeSelf);
        Assert.False(wheel.exitDialog.root.activeSelf);
        Press(KeyCode.Escape);
        Assert.True(wheel.exitDialog.root.activeSelf);

        EventInstance music = Music(SpinSoundManager.Instance);
        wheel.exitDialog.YesClicked();
        EngineHost.RunSeconds(2);
        Assert.Equal(PLAYBACK_STATE.STOPPED, State(music)); // the OnWheelMenuRoutine post reached the sound manager
        Assert.Equal("MenuScene", Application.loadedLevelName);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact] // J17: a dialog that slides in, closed halfway and opened again
    public void TheExitDialogClosedWhileItSlidesInComesToRestInItsPlaceWhenOpenedAgain()
    {
        EngineHost.StartScene("SpinWheelScene");
        EngineHost.RunSeconds(1);
        Press(KeyCode.Escape); // the start dialog closes
        GameObject root = SpinWheel.Instance.exitDialog.root; // resting at the origin
        root.AddComponent<SpinWheelDialogPanel>().bg = Add<Image>(root, "Background");

        Press(KeyCode.Escape);
        EngineHost.RunFrames(3);
        Press(KeyCode.Escape);
        Press(KeyCode.Escape);
        EngineHost.RunSeconds(3);
        Assert.True(root.activeSelf);
        Assert.Equal(0, root.transform.localPosition.y, 2);
        Assert.Empty(EngineHost.Exceptions);
    }

    // ---- J18 daily challenge ----

    [Fact] // J18
    public void TheDailyCannonTurnsItsCaughtDiamondsIntoGemsAndItsOkButtonReturnsToTheMenu()
    {
        EngineHost.StartScene("DailyScene");
        EngineHost.RunSeconds(4); // the camera goes to the cannon, which gets ready to fire
        GameObject head = Node(null, "CannonBall(Clone)/Head"); // as the cannon ball prefab holds it
        head.AddComponent<Rigidbody2D>();
        head.AddComponent<CannonBall_Control>();
        EngineHost.Frame();

        for (int i = 0; i < 2; i++)
        {
            GameObject diamond = Node(null, "Diamond");
            diamond.AddComponent<SpriteRenderer>();
            Add<ParticleSystem>(diamond, "Sparkle");
            EngineHost.SendMessage(head, "OnTriggerEnter2D", diamond.AddComponent<CircleCollider2D>());
        }
        EngineHost.SendMessage(head, "OnTriggerEnter2D", GameObject.Find("SafetyNet").collider2D);
        EngineHost.RunSeconds(4);
        Assert.Equal(102, PlayerProgression.PremiumCredits);

        EndDailyBonus ok = Add<EndDailyBonus>(null, "OK Button");
        ok.gameObject.AddComponent<BoxCollider2D>();
        Vector3 point = GameObject.Find("GUI Camera").GetComponent<Camera>().WorldToScreenPoint(ok.transform.position);
        EngineHost.MouseDown(0, point);
        EngineHost.Frame();
        EngineHost.MouseUp(0, point);
        EngineHost.RunSeconds(2);
        Assert.Equal("MenuScene", Application.loadedLevelName);
        Assert.Empty(EngineHost.Exceptions);

        Restart();
        BellariaUtils.InitGame();
        Assert.Equal(102, PlayerProgression.PremiumCredits);
    }

    [Fact] // J18: the 24-hour gate and notification 100
    public void TheDailyChallengeButtonOpensTheDailySceneOnceADayAndSchedulesNotification100()
    {
        Button daily = DailyButton("Daily Challenge Button");
        Tap(daily);
        Assert.False(daily.transform.parent.gameObject.activeSelf);
        Assert.InRange(NotificationDevice.Get(100).FireTime - DateTime.Now, Day - Minute, Day);
        EngineHost.RunSeconds(2);
        Assert.Equal("DailyScene", Application.loadedLevelName);

        NotificationDevice.CancelAll();
        daily = DailyButton("Daily Challenge Button"); // back in the menu the same day
        Tap(daily);
        EngineHost.RunSeconds(2);
        Assert.Equal("MenuScene", Application.loadedLevelName);
        Assert.True(daily.transform.parent.gameObject.activeSelf);
        Assert.Null(NotificationDevice.Get(100));
    }

    // ---- J27 cutscenes ----

    [Fact] // J27
    public void ABossCutsceneShowsItsEpisodesStripsWithItsMusicAndItsButtonGoesOnToTheRace()
    {
        GameInfo.CurrentEpisodeData = PlayerProgression.Episodes.First(e => e.Code == Enums.Episode.NorvaVel);
        GameInfo.CutScene = Enums.CutScene.PreScene;
        GameInfo.PreviousWindow = Enums.Window.EpisodeSelector;
        EngineHost.StartScene("CutScene");
        CutSceneManager cut = Object.FindObjectOfType<CutSceneManager>();
        CutSceneSoundManager sound = CutSceneSoundManager.instance;
        EngineHost.RunSeconds(1.1f);

        Assert.True(cut.FirstStrip.activeSelf);
        Assert.False(cut.SecondStrip.activeSelf);
        Assert.Same(cut.NorvaVelStartStrips[0], cut.FirstStrip.GetComponent<SpriteRenderer>().sprite);
        Assert.Same(cut.NorvaVelStartStrips[2], cut.ThirdStrip.GetComponent<SpriteRenderer>().sprite);
        Assert.Same(sound.NorvaVelPreMusic, Music(sound).asset);
        Assert.Equal(PLAYBACK_STATE.PLAYING, State(Music(sound)));

        EngineHost.RunSeconds(4.5f);
        ButtonCutScene button = Object.FindObjectOfType<ButtonCutScene>();
        Assert.True(button.collider2D.enabled);
        Tap(button);
        EngineHost.RunSeconds(2);
        Assert.Equal("GameScene", Application.loadedLevelName);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact] // J27 after an episode, J16 rate prompt
    public void AnAfterSceneGoesBackToTheMenuAndAsksForARating()
    {
        GameInfo.CurrentEpisodeData = PlayerProgression.Episodes.First(e => e.Code == Enums.Episode.Ghetto);
        GameInfo.CutScene = Enums.CutScene.AfterScene;
        GameInfo.PreviousWindow = Enums.Window.Victory;
        EngineHost.StartScene("CutScene");
        EngineHost.RunSeconds(5.1f);
        Tap(Object.FindObjectOfType<ButtonCutScene>());
        EngineHost.RunSeconds(2);

        Assert.Equal("MenuScene", Application.loadedLevelName);
        Assert.Contains(Log, l => l.StartsWith("UniRate"));
    }
}
