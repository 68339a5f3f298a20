/*
 * Exercises the menu's features end to end: each test builds the menu scene through Menu, adds the
 * extra objects its handler needs with Node and Tagged, then drives it by sending taps with Click,
 * running frames or seconds, and checking the resulting state. All helpers share the engine's
 * global state, such as EngineHost.CreateScene, PlaceholderScenes, PlayerProgression and GameInfo.
 * Order matters within a test: scene hooks and references must be set before the scene starts or a
 * dialog is filled. Every test ends by asserting that no exception was logged during the run.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using FMOD.Studio;
using Parse;
using UnityEngine;
using UnityEngine.Cloud.Analytics;
using Xunit;

/// <summary>
/// Menu jobs through the menu's Button tags and MenuEvents handlers, over the SDK stand-ins.
/// </summary>
public class MenuTests : GameHost
{
    // The menu scene as the start host makes it, plus the objects of its scene file that the
    // handlers touch (the texts UpdateStats fills, the map with checkpoint 1 of episode 1, the
    // main camera).
    static UIManagerMenu Menu()
    {
        // The hook must be set before StartScene, because starting the scene is what calls it; the
        // one Frame lets the new scene's objects take their first frame before the instance is
        // returned.
        EngineHost.CreateScene = MenuScene;
        EngineHost.StartScene("MenuScene");
        EngineHost.Frame();
        return UIManagerMenu.instance;
    }

    static void MenuScene(string name)
    {
        // The hook is called for every scene the engine starts, so any other scene name returns
        // here and gets nothing built.
        if (name != "MenuScene") return;
        // The scene is built from its file first, so the UIManagerMenu and its containers looked
        // up below already exist.
        Program.CreateScene(name);
        UIManagerMenu ui = Object.FindObjectOfType<UIManagerMenu>();
        // FuelNotification sits on the fuel icon node, which is made on demand like every other
        // node here.
        Node(ui.FuelContainer, "Fuel Icon").AddComponent<FuelNotification>();
        foreach (string path in new[] { "Fuel Text", "Fuel Progress Bar" }) Node(ui.FuelContainer, path);
        foreach (string path in new[] { "Progress Bar", "Level Text" }) Node(ui.StatsContainer, path);
        Node(ui.LoadingMask, "Text");
        // Parameter 1 marks the tapped map button as checkpoint 1; LevelPreview later finds this
        // same button by its path.
        Tagged("checkpoint_button", Node(ui.EpisodePanel, "Map Holder/Episode 1/Checkpoint 1")).Parameter = 1;
        // EpisodePanel is added only after the map holder path exists, so the references filled in
        // for it can be found.
        EngineHost.FillReferences(ui.EpisodePanel.AddComponent<EpisodePanel>());
        // The tag lets any lookup of the main camera by tag, such as Camera.main, find the menu's
        // camera.
        Object.FindObjectOfType<MenuEvents>().MainCamera.gameObject.tag = "MainCamera";
    }

    // A child at the given path under root, made (with a sprite and a text) where missing.
    new static GameObject Node(GameObject root, string path)
    {
        Transform t = root.transform;
        // Each path segment is looked up as a direct child of the previous node, so "A/B" finds or
        // makes A, then B under A.
        foreach (string name in path.Split('/'))
        {
            Transform next = t.FindChild(name);
            // Existing nodes are reused, so asking twice for the same path returns the same object
            // and never makes duplicates.
            if (next == null)
            {
                GameObject go = new GameObject();
                go.name = name;
                // Every created node gets both a sprite and a text, so handlers that read either
                // component find one whatever the node is for.
                go.AddComponent<SpriteRenderer>();
                go.AddComponent<TextMesh>();
                go.transform.parent = t;
                next = go.transform;
            }
            t = next;
        }
        return t.gameObject;
    }

    static Button Tagged(string tag, GameObject on = null)
    {
        // A given object gets the Button added to it; with no object, a new one is spawned
        // instead.
        Button button = on != null ? on.AddComponent<Button>() : EngineHost.Spawn<Button>(tag);
        // The tag is set in both cases, because the menu's handlers pick their job by the tapped
        // button's tag.
        button.gameObject.tag = tag;
        return button;
    }

    // The engine's tap on a button's collider.
    static void Click(Button button)
    {
        // OnMouseUpAsButton is the engine callback for a press and release over the same collider,
        // so this acts as a full tap.
        EngineHost.SendMessage(button.gameObject, "OnMouseUpAsButton");
    }

    // The level preview (LevelDialog with its Facebook scoreboard and a close button), kept closed
    // on the panel, and the map's button for checkpoint 1 of episode 1.
    static Button LevelPreview(UIManagerMenu ui)
    {
        GameObject panel = ui.LevelPanel;
        // The panel starts inactive so that opening it is left to the tapped button's handler.
        panel.SetActive(false);
        // The comma-separated paths are split into the parts the dialog reads; nested paths make
        // their parents too.
        foreach (string path in ("1st Star Sprite,2nd Star Sprite,3rd Star Sprite,Challenge 1/Challenge OK Icon,Challenge 2/Challenge OK Icon," +
            "Challenge 2/Challenge Text,Challenge 3/Challenge OK Icon,Challenge 3/Challenge Text,Challenge 3/Challenge Icon,Buy Credits Button," +
            "Buy Item Button,Best Time Text,Best Time,Checkpoint Text,Ad Coming Dialog,Play Button/Play Checkpoint Sprite/Fuel Cost Text," +
            "Play Button/Play Checkpoint Sprite/Fuel Icon").Split(','))
        {
            Node(panel, path);
        }
        // Tagged adds the Button to the Play Button node that Node has just made or found.
        Tagged("play_checkpoint_button", Node(panel, "Play Button"));
        // The window tag is what the close button's handler presumably uses to find this panel.
        panel.tag = "checkpoint_window";
        Tagged("close_button", Node(panel, "Close Button"));

        ScoreBoard board = EngineHost.Spawn<ScoreBoard>("Facebook Container");
        // Parenting the board under the panel ties the board's activity to the panel's, so the
        // board only shows when the preview opens.
        board.transform.parent = panel.transform;
        ScoreBoardScroll scroll = board.gameObject.AddComponent<ScoreBoardScroll>();
        // ScrollContainer is set before FillReferences, so the rows node is the container used.
        scroll.ScrollContainer = Node(board.gameObject, "Rows");
        EngineHost.FillReferences(scroll);
        scroll.ScrollCamera.AddComponent<ScrollCamera>();
        scroll.ScrollCamera.AddComponent<Camera>();
        scroll.ScrollCamera.SetActive(false); // the board's OnEnable switches it on
        Node(board.gameObject, "Drag Area").AddComponent<BoxCollider2D>();
        Node(board.gameObject, "Score Holder");
        // The row template is a plain object whose four child nodes are wired into HighscoreItem's
        // fields; the board copies it for each score.
        GameObject row = new GameObject();
        HighscoreItem item = row.AddComponent<HighscoreItem>();
        item.Name = Node(row, "Name").GetComponent<TextMesh>();
        item.Position = Node(row, "Position").GetComponent<TextMesh>();
        item.Score = Node(row, "Score").GetComponent<TextMesh>();
        item.ProfilePicture = Node(row, "Picture").GetComponent<SpriteRenderer>();
        board.HighscorePrefab = row;

        LevelDialog dialog = panel.AddComponent<LevelDialog>();
        // FacebookContainer is assigned before FillReferences, so the dialog uses the board built
        // above.
        dialog.FacebookContainer = board.gameObject;
        EngineHost.FillReferences(dialog);
        PlayerProgression.Level = 4; // past the upgrade hint that a low level gets first
        // This is the button that MenuScene tagged "checkpoint_button" with Parameter 1.
        return ui.MapHolder.FindChild("Episode 1/Checkpoint 1").GetComponent<Button>();
    }

    // Ada, a friend at checkpoint 1 of episode 1 in 61.5 s on the server, and the tap on the
    // connect button (returned) that logs the player in.
    static async System.Threading.Tasks.Task<Button> LogInWithAFriend()
    {
        // Backend must exist before the login tap, since the login works through it.
        EngineHost.Spawn<Backend>();
        FB.AddTestFriend("t5b-friend", "Ada");
        // The row's column "e1_c1" holds the friend's time of 61.5 s for episode 1, checkpoint 1.
        var friendRow = new ParseObject("GameData");
        friendRow["FBId"] = "t5b-friend";
        friendRow["e1_c1"] = 61.5f;
        friendRow["episode"] = 1;
        friendRow["checkpoint"] = 1;
        // Public read access lets the logged-in player's queries read another user's row.
        friendRow.ACL = new ParseACL(null) { PublicReadAccess = true };
        // The save is awaited before logging in, so the friend's time is already on the server
        // when the game fetches times.
        await friendRow.SaveAsync();
        Button connect = Tagged("connect_facebook_button");
        Click(connect);
        // One second of running lets the login finish before the button is returned.
        EngineHost.RunSeconds(1);
        return connect;
    }

    static PLAYBACK_STATE Sound(string field)
    {
        // Reads a private EventInstance field by name through reflection; if no field has that
        // name, GetField returns null and GetValue throws.
        var sound = (EventInstance)typeof(MenuSoundManager).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(MenuSoundManager.instance);
        PLAYBACK_STATE state;
        sound.getPlaybackState(out state);
        return state;
    }

    [Fact] // J11
    public void ChoosingACheckpointShowsItsFuelCostAndPlayingChargesItAndGoesThroughThePreloaderToTheGame()
    {
        UIManagerMenu ui = Menu();
        Button checkpoint = LevelPreview(ui);
        // The garage car and its wheel sprites give the upgrade graphics the parts they read when
        // the game starts.
        GameObject car = Node(ui.GaragePanel, "Slot/Car");
        EngineHost.FillReferences(car.AddComponent<UpgradeGraphics>());
        foreach (string path in new[] { "Car/Wheel Front/Power Grip Sprite", "Car/Wheel Back/Power Grip Sprite" }) Node(car.transform.parent.gameObject, path);
        Node(ui.TuningPanel, "Item");
        new GameObject().name = "Car Deliverer";
        // From here, only PreloaderScene is built from its file; other scene names get an empty
        // scene.
        EngineHost.CreateScene = name => { if (name == "PreloaderScene") Program.CreateScene(name); };

        Click(checkpoint);
        // The cost is read after the tap, because tapping the checkpoint is what selects the
        // current episode data.
        int cost = GameInfo.CurrentEpisodeData.FuelCost;
        Assert.Equal(Enums.Window.LevelPreview, GameInfo.CurrentWindow);
        Assert.Equal(cost.ToString(), ui.LevelPanel.transform.FindChild("Play Button/Play Checkpoint Sprite/Fuel Cost Text").GetComponent<TextMesh>().text);

        Click(ui.LevelPanel.transform.FindChild("Play Button").GetComponent<Button>());
        // The assertion assumes 10 fuel before playing; with a cost of 2, for example, 8 fuel must
        // remain.
        Assert.Equal(10 - cost, PlayerProgression.Fuel);
        Assert.Equal(Enums.Scene.Game, GameInfo.NextScene);
        // One and a half seconds lets the preloader run and load the game scene.
        EngineHost.RunSeconds(1.5f);
        Assert.Equal("GameScene", Application.loadedLevelName);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact] // J12, with the Google Play report (Android Native) and the cash register sound (FMOD)
    public void ClaimingAnUnlockedAchievementPaysItsGemsKeepsTheReclaimAndReportsItToGooglePlay()
    {
        Menu();
        Click(Tagged("google_play_button"));
        // Twenty front flips is enough to complete the first FrontFlip level when IsCompleted
        // checks the stats.
        PlayerProgression.Stats.FrontFlips = 20;
        AchievementManager.IsCompleted(PlayerProgression.Stats);
        // The item is spawned after the check, so it shows its reclaim button for the completed
        // achievement.
        AchievementItem item = EngineHost.Spawn<AchievementItem>();
        Button reclaim = item.ReclaimButton;
        reclaim.gameObject.tag = "reclaim_button";
        Assert.True(reclaim.gameObject.activeSelf);

        Click(reclaim);
        Assert.Equal(103, PlayerProgression.PremiumCredits);
        // Exactly one Reclaim must be kept, so the reward cannot be claimed again.
        Reclaim kept = Assert.Single(PlayerProgression.Reclaims);
        Assert.Equal(Enums.Achievement.FrontFlip, kept.AchievementType);
        Assert.Equal(1, kept.Level);
        Assert.False(reclaim.gameObject.activeSelf);
        // This log line shows that the unlock was reported through Google Play, which the earlier
        // tap on the Google Play button signed in to.
        Assert.Contains(Log, l => l.Contains("achievement com.talvino.ach.FrontFlip.0 unlocked"));
        Assert.Equal(PLAYBACK_STATE.PLAYING, Sound("cashRegister"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact] // the settings' gore switch, with sound effects on
    public void TheGoreButtonSwapsTheMenuAmbienceForTheGoreAmbience()
    {
        UIManagerMenu ui = Menu();
        MenuSoundManager sound = MenuSoundManager.instance;
        // The gore ambience needs an asset, or the swap has nothing to start.
        sound.GoreMenuAmbience = new FMODAsset();
        Node(ui.MapHolder.gameObject, "Map Bunny Container/Map Bunny").AddComponent<BoxCollider2D>();
        // This is GameHost's Node with a null root, so the button sits outside the menu's
        // containers.
        Button gore = Tagged("gore_button", GameHost.Node(null, "Gore Button"));
        Node(gore.gameObject, "Gore Sprite/Disabled");
        FieldInfo field = typeof(MenuSoundManager).GetField("menuAmbience", BindingFlags.Instance | BindingFlags.NonPublic);
        // The instance is captured before the tap so the test can check afterwards that the old
        // sound was let go.
        EventInstance before = (EventInstance)field.GetValue(sound);

        Click(gore);
        Assert.True(GameInfo.GoreEnabled);
        // Assert.Same checks that the new ambience was made from this exact asset object, not an
        // equal one.
        Assert.Same(sound.GoreMenuAmbience, ((EventInstance)field.GetValue(sound)).asset);
        Assert.Equal(PLAYBACK_STATE.PLAYING, Sound("menuAmbience"));
        PLAYBACK_STATE state;
        // The old instance's handle no longer works, showing that it was released, not just
        // stopped.
        Assert.Equal(FMOD.RESULT.ERR_INVALID_HANDLE, before.getPlaybackState(out state));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact] // J13
    public void TheStatsButtonOpensTheStatsWithTheSavedCountsAndTheTabsSwitch()
    {
        UIManagerMenu ui = Menu();
        PlayerProgression.Stats.FrontFlips = 7;
        PlayerProgression.Stats.MetersTravelled = 1234.5f;
        // Components added to an inactive object take their Awake only on activation, so the
        // dialog sets itself up when the stats button opens it.
        ui.StatsPanel.SetActive(false);
        StatsDialog dialog = ui.StatsPanel.AddComponent<StatsDialog>();
        StatsContainer stats = Node(ui.StatsPanel, "Stats").AddComponent<StatsContainer>();
        EngineHost.FillReferences(stats);
        dialog.StatsContainer = stats.gameObject;
        dialog.AchievementsContainer = Node(ui.StatsPanel, "Achievements");
        EngineHost.FillReferences(dialog);

        Click(Tagged("stats_button"));
        Assert.Equal(Enums.Window.Stats, GameInfo.CurrentWindow);
        Assert.Equal("7", stats.FrontFlips.text);
        // MetersTravelled is shown with two decimals and a unit: 1234.5 becomes "1234.50 m".
        Assert.Equal("1234.50 m", stats.MetersTravelled.text);

        // The tab buttons switch which of the two containers is active; each tap is checked from
        // both sides.
        Click(Tagged("achievements_tab_button"));
        Assert.False(stats.gameObject.activeSelf);
        Assert.True(dialog.AchievementsContainer.activeSelf);
        Click(Tagged("stats_tab_button"));
        Assert.True(stats.gameObject.activeSelf);
        Assert.False(dialog.AchievementsContainer.activeSelf);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact] // J14: login over Facebook and Parse, progress upload, friends' leaderboard
    public async System.Threading.Tasks.Task FacebookLoginPaysOnceUploadsTheBestTimeAndTheLevelShowsAFriendsTime()
    {
        UIManagerMenu ui = Menu();
        Button checkpoint = LevelPreview(ui);
        // The player's local best of 70 s is what the login should upload.
        PlayerProgression.Episodes[0].Checkpoints[0].BestTime = 70f;

        Button connect = await LogInWithAFriend();
        Assert.True(FB.IsLoggedIn);
        Assert.Equal(10000, PlayerProgression.Credits);
        // The regular expression is anchored at both ends, so only the row whose FBId equals the
        // user's id matches.
        ParseObject mine = await ParseObject.GetQuery("GameData").WhereMatches("FBId", "^" + FB.UserId + "$").FirstOrDefaultAsync();
        Assert.Equal(70f, mine.Get<float>("e1_c1"));
        // The friend's face is placed under the checkpoint's map node, named after the friend.
        Assert.NotNull(GameObject.Find("Map Holder/Episode 1/Checkpoint 1/Friend Ada")); // the friend's face on the map

        Click(checkpoint);
        Assert.Equal("Ada", GameObject.Find("HighscoreItem1").GetComponent<HighscoreItem>().Name.text);
        // Times are shown as minutes, seconds and hundredths: 61.5 s is 1 min 1.5 s, so
        // "01:01.50"; 70 s gives "01:10.00".
        Assert.Equal("01:01.50", GameObject.Find("HighscoreItem1").GetComponent<HighscoreItem>().Score.text);
        Assert.Equal("01:10.00", GameObject.Find("HighscoreItem2").GetComponent<HighscoreItem>().Score.text);

        // A tap on the same button while logged in logs the player out.
        Click(connect); // logs out
        EngineHost.RunSeconds(1);
        Assert.False(FB.IsLoggedIn);
        Click(connect);
        EngineHost.RunSeconds(1);
        Assert.True(FB.IsLoggedIn);
        // Credits stay at 10000 after logging in again, so the login reward is paid only once.
        Assert.Equal(10000, PlayerProgression.Credits);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact] // issue 12: back from a level, the map shows the friends again
    public async System.Threading.Tasks.Task TheMapShowsTheFriendsFacesAgainAfterTheMenuSceneReloads()
    {
        Menu();
        await LogInWithAFriend();
        // Starting the menu scene again rebuilds it; the friend's face must come back without a
        // new login.
        EngineHost.StartScene("MenuScene");
        EngineHost.Frame();
        Assert.NotNull(GameObject.Find("Map Holder/Episode 1/Checkpoint 1/Friend Ada"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact] // issue 12: a scoreboard's rows leave when it closes
    public async System.Threading.Tasks.Task TheLevelPreviewOpenedAgainShowsEachFriendsTimeOnce()
    {
        UIManagerMenu ui = Menu();
        Button checkpoint = LevelPreview(ui);
        await LogInWithAFriend();

        Click(checkpoint);
        // Closing the preview must remove the board's rows; otherwise the second opening would
        // leave two rows for one friend.
        Click(ui.LevelPanel.transform.FindChild("Close Button").GetComponent<Button>());
        Click(checkpoint);
        EngineHost.Frame();
        // With no local best time set, only the friend's row should be listed.
        Assert.Equal(1, ui.LevelPanel.transform.FindChild("Facebook Container/Rows").childCount);
        Assert.Empty(EngineHost.Exceptions);
    }

    // The boss preview (BossDialog over blank parts, kept closed on the panel, with a close
    // button returned) and the map's buttons for the bosses of episodes 1 and 2.
    static Button BossPreview(UIManagerMenu ui)
    {
        GameObject panel = ui.BossPanel;
        panel.SetActive(false);
        panel.tag = "boss_window";
        // The close button is returned because the boss tests close the preview between two
        // openings.
        Button close = Tagged("close_button", Node(panel, "Close Button"));
        EngineHost.PlaceholderScenes = true;
        BossDialog dialog = panel.AddComponent<BossDialog>();
        EngineHost.FillReferences(dialog);
        // Five empty sprite slots give the dialog a car icon array it can index.
        dialog.CarIcons = new Sprite[5];
        // The boss buttons carry their checkpoint numbers, 6 in episode 1 and 7 in episode 2, as
        // Parameter.
        Tagged("checkpoint_button", Node(ui.EpisodePanel, "Map Holder/Episode 1/Checkpoint 6")).Parameter = 6;
        Tagged("checkpoint_button", Node(ui.EpisodePanel, "Map Holder/Episode 2/Checkpoint 7")).Parameter = 7;
        PlayerProgression.Level = 4; // past the upgrade hint
        return close;
    }

    // Every star of the episode's races before its boss won.
    static void AllStars(FreakData.Episode episode)
    {
        // Boss checkpoints are skipped, so only ordinary races get their objectives done.
        foreach (CheckpointData checkpoint in episode.Checkpoints.Where(c => !c.Boss))
            foreach (Objective objective in checkpoint.Objectives) objective.Done = true;
    }

    [Fact]
    public void TheBossPreviewSaysAlreadyBeatenOnlyForABeatenBoss()
    {
        UIManagerMenu ui = Menu();
        Button close = BossPreview(ui);
        foreach (FreakData.Episode episode in PlayerProgression.Episodes.Take(2))
        {
            AllStars(episode);
            // Unlocking the last checkpoint opens each episode's boss, so both previews can open.
            episode.Checkpoints.Last().Unlocked = true;
        }
        // Only episode 1's boss is marked beaten, so the two previews must differ.
        PlayerProgression.Episodes[0].BossBeaten = true;

        Click(ui.MapHolder.FindChild("Episode 1/Checkpoint 6").GetComponent<Button>());
        GameObject beaten = ui.BossPanel.transform.FindChild("Boss Already Beaten Text").gameObject;
        Assert.True(beaten.activeSelf);
        // The preview is closed first, so the second tap opens it fresh for episode 2.
        Click(close);
        Click(ui.MapHolder.FindChild("Episode 2/Checkpoint 7").GetComponent<Button>());
        Assert.True(ui.BossPanel.activeSelf);
        Assert.False(beaten.activeSelf);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TheLockedBossPreviewTicksTheStarRequirementOnceItIsMet()
    {
        UIManagerMenu ui = Menu();
        Button close = BossPreview(ui);
        BossDialog dialog = ui.BossPanel.GetComponent<BossDialog>();
        Button boss = ui.MapHolder.FindChild("Episode 1/Checkpoint 6").GetComponent<Button>();

        Click(boss);
        Assert.False(dialog.StarOkIcon.enabled);
        Click(close);
        // The stars are met, but the boss checkpoint stays locked, so only the star tick should
        // change.
        AllStars(PlayerProgression.Episodes[0]); // the boss race still locked
        Click(boss);
        Assert.True(dialog.StarOkIcon.enabled);
        // LevelOkIcon stays off, which shows that the two requirements are ticked separately.
        Assert.False(dialog.LevelOkIcon.enabled);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AHighlightedTextRocksBetweenPlusAndMinus25Degrees()
    {
        // Add comes from GameHost; the text has no parent and carries only the rotator.
        Transform text = Add<HilightRotator>(null, "For You Text").transform;
        float low = 0, high = 0;
        // 240 frames is enough for the rotator to reach both ends of its swing.
        for (int i = 0; i < 240; i++)
        {
            EngineHost.Frame();
            // DeltaAngle maps an angle from 0 to 360 into -180 to 180, so a z of 335 counts as
            // -25.
            low = Mathf.Min(low, Mathf.DeltaAngle(0, text.eulerAngles.z));
            high = Mathf.Max(high, Mathf.DeltaAngle(0, text.eulerAngles.z));
        }
        // The third argument is a precision of one decimal place.
        Assert.Equal(-25, low, 1);
        Assert.Equal(25, high, 1);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AWindowClosedWhileItSlidesInComesToRestInItsPlaceWhenOpenedAgain()
    {
        UIManagerMenu ui = Menu();
        GameObject window = ui.StatsPanel; // resting at the origin
        window.SetActive(false);
        window.tag = "stats_window";
        // The window slides in from the left toward its resting x of 0.
        window.AddComponent<WindowAnimation>().StartPoint = Enums.Direction.Left;
        Button close = Tagged("close_button", Node(window, "Close Button"));
        Button open = Tagged("stats_button");

        Click(open);
        // Five frames leave the window partway through its slide when it is closed.
        EngineHost.RunFrames(5);
        Click(close);
        Click(open);
        EngineHost.RunSeconds(3);
        // After three seconds, the reopened window must rest at x 0, within two decimals.
        Assert.Equal(0, window.transform.localPosition.x, 2);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void APanelThatHidesWithoutAnAnimationShowsAgainOnTheNextToggle()
    {
        GameObject root = GameHost.Node(null, "Panel Root");
        TogglePanel toggle = Add<TogglePanel>(root, "Panel");
        // The toggle hides and shows this root object and works against the GUI camera set next.
        toggle.root = root;
        toggle.camera = Add<Camera>(null, "GUI Camera");
        EngineHost.Frame(); // starts hidden

        toggle.Toggle();
        EngineHost.RunSeconds(1);
        toggle.Toggle();
        EngineHost.RunSeconds(1);
        // After two toggles, the root is hidden again even though no animation ran.
        Assert.False(root.activeSelf);
        toggle.Toggle();
        EngineHost.RunSeconds(1);
        Assert.True(root.activeSelf);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact] // J14 over the start's placeholder scene: the board's scroll gets its references before it wakes
    public async System.Threading.Tasks.Task OnAPlaceholderBoardTheLevelPreviewListsTheFriendInItsScrollView()
    {
        UIManagerMenu ui = Menu();
        Button checkpoint = LevelPreview(ui);
        await LogInWithAFriend();
        EngineHost.PlaceholderScenes = true;
        LevelDialog dialog = ui.LevelPanel.GetComponent<LevelDialog>();
        // The row template is kept from the original board before the container is replaced.
        GameObject row = dialog.FacebookContainer.GetComponent<ScoreBoard>().HighscorePrefab;
        // The dialog now points at a board found by name, so the row template must be given to it
        // again.
        dialog.FacebookContainer = GameObject.Find("Friends Board"); // absent from the scene: a placeholder
        dialog.FacebookContainer.GetComponent<ScoreBoard>().HighscorePrefab = row;

        Click(checkpoint);
        ScoreBoardScroll scroll = dialog.FacebookContainer.GetComponent<ScoreBoardScroll>();
        Assert.Equal(3.5f, scroll.ScrollCamera.GetComponent<Camera>().orthographicSize);
        // The friend's row must sit inside the scroll container, which shows the scroll's
        // references were set before the board filled it.
        Assert.Equal("Ada", scroll.ScrollContainer.GetComponentInChildren<HighscoreItem>().Name.text);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact] // J14: sharing a car; Unity Analytics records the share
    public void SharingACarPaysOnTwitterAndOnAPostedFacebookFeedButNotOnACancelledOne()
    {
        Menu();
        EngineHost.Spawn<Backend>();
        // Events counted before the shares are skipped later, so only this test's events are
        // checked.
        int events = UnityAnalytics.RecordedEvents.Count;
        GameObject window = EngineHost.Spawn<FacebookShare>().gameObject;
        Button facebook = Tagged("facebook_share_button");
        // The button is parented to the share window so its handler can close that window.
        facebook.transform.parent = window.transform;

        Click(facebook); // nobody logged in: the feed dialog ends cancelled
        Assert.Equal(5000, PlayerProgression.Credits);
        Assert.True(window.activeSelf);

        Click(Tagged("connect_facebook_button"));
        EngineHost.RunSeconds(1);
        Click(facebook);
        Assert.Equal(20000, PlayerProgression.Credits); // 5000 for the first login, 10000 for the post
        Assert.False(window.activeSelf);

        GameObject twitterWindow = EngineHost.Spawn<FacebookShare>().gameObject;
        Button twitter = Tagged("twitter_share_button");
        twitter.transform.parent = twitterWindow.transform;
        Click(twitter);
        EngineHost.Frame();
        Assert.Equal(30000, PlayerProgression.Credits);
        Assert.False(twitterWindow.activeSelf);
        // Each social_share event carries a dictionary with one key, the network name, so the list
        // reads the networks in order.
        Assert.Equal(new[] { "facebook", "facebook", "twitter" }, UnityAnalytics.RecordedEvents.Skip(events)
            .Where(r => r.Call == "CustomEvent" && (string)r.Args[0] == "social_share")
            .Select(r => ((IDictionary<string, object>)r.Args[1]).Keys.Single()));
        Assert.Empty(EngineHost.Exceptions);
    }

    // Another device's save, written to the Google cloud slot between two starts.
    static void OtherDevicesCopy(string slot, float gametime, int credits)
    {
        // The slot file is parsed as JSON, so only the play time and credits change and the rest
        // of the save stays as written.
        Newtonsoft.Json.Linq.JObject copy = Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(slot));
        copy["Stats"]["OverallGametime"] = gametime;
        copy["Credits"] = credits;
        File.WriteAllText(slot, copy.ToString());
    }

    [Fact] // J3 from the start: cloud save over Android Native, NotificationCenter, iTween
    public void TheStartUploadsItsSaveAndTheNextLaunchTakesANewerCloudCopyButNotAnOlderOne()
    {
        // The cloud slot is a file under the data path, so the test can read and rewrite it
        // between starts.
        string slot = Path.Combine(Application.persistentDataPath, "googlecloud", "0.dat");
        Program.Main(new string[0]);
        // The first start uploads the local save unchanged, so both files match byte for byte.
        Assert.Equal(File.ReadAllText(Application.persistentDataPath + "/playerdata.dat"), File.ReadAllText(slot));

        // Adding 100 to the play time makes this copy the longer-played one, so the next launch
        // should take it.
        OtherDevicesCopy(slot, PlayerProgression.Stats.OverallGametime + 100, 4321);
        Restart();
        Program.Main(new string[0]);
        Assert.Equal(4321, PlayerProgression.Credits);
        Assert.Contains("4321", File.ReadAllText(slot)); // and uploaded again

        // A play time of 0 makes this copy older, so the next launch keeps the local 4321 credits.
        OtherDevicesCopy(slot, 0, 5);
        Restart();
        Program.Main(new string[0]);
        Assert.Equal(4321, PlayerProgression.Credits);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact] // J1's optional asset bundles, over the AssetBundleManager stand-in
    public void WithAssetBundlesTheLauncherFetchesThePrologueBundlesBeforeANewPlayersFirstRun()
    {
        EngineHost.PlaceholderScenes = true;
        EngineHost.CreateScene = name =>
        {
            // The launcher is spawned with asset bundles turned on; every other scene is built
            // from its file.
            if (name == "InitScene") EngineHost.Spawn<LauncherManager>().useAssetBundle = true;
            else Program.CreateScene(name);
        };
        EngineHost.StartScene("InitScene");
        // Three seconds lets the launcher fetch the bundles and load both scenes.
        EngineHost.RunSeconds(3);

        Assert.True(LauncherManager.Instance.IsSceneLoaded("GameScene"));
        Assert.True(LauncherManager.Instance.IsSceneLoaded("PrologueScene"));
        Assert.False(LauncherManager.Instance.root.activeSelf);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact] // J3's rule: which of two copies is newer
    public void TheLongerPlayedCopyWinsThenTheMoreUpgradedOneAndAnyCopyBeatsNone()
    {
        // Builds a save with a given play time and one car with a given number of spin upgrades.
        System.Func<float, int, SerializablePlayerData> copy = (time, upgrades) => new SerializablePlayerData
        {
            Stats = new Stats { OverallGametime = time },
            BoughtVehicles = new List<SerializableVehicle> { new SerializableVehicle { SpinUpgrades = upgrades } }
        };
        // A positive result means the second copy wins: 11 s beats 10 s, even with 0 upgrades
        // against 9.
        Assert.Equal(1, LauncherManager.ComparePlayerDatas(copy(10, 9), copy(11, 0)));
        // With equal play times, more upgrades win: 2 beats 1, so the first copy wins and the
        // result is -1.
        Assert.Equal(-1, LauncherManager.ComparePlayerDatas(copy(10, 2), copy(10, 1)));
        Assert.Equal(0, LauncherManager.ComparePlayerDatas(copy(10, 2), copy(10, 2)));
        // A null copy loses to any copy, from either side.
        Assert.Equal(1, LauncherManager.ComparePlayerDatas(null, copy(0, 0)));
        Assert.Equal(-1, LauncherManager.ComparePlayerDatas(copy(0, 0), null));
    }

    [Fact] // J15
    public void TheGooglePlayButtonSignsInAndThenOutAndTheServiceButtonFollows()
    {
        Menu();
        GameObject go = new GameObject();
        // The object is inactive while its button and children are added, so its setup runs on
        // activation with both children present.
        go.SetActive(false);
        go.AddComponent<PlayServicesButton>();
        GameObject enabled = Node(go, "Enabled"), disabled = Node(go, "Disabled");
        go.SetActive(true);
        Button button = Tagged("google_play_button");

        Click(button);
        Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.state);
        // The saved preference reads 2 after signing in and 1 after signing out.
        Assert.Equal(2, PlayerPrefs.GetInt("Google_play_connect"));
        Assert.True(enabled.activeSelf);
        Assert.False(disabled.activeSelf);

        Click(button);
        Assert.Equal(GPConnectionState.STATE_DISCONNECTED, GooglePlayConnection.state);
        Assert.Equal(1, PlayerPrefs.GetInt("Google_play_connect"));
        Assert.False(enabled.activeSelf);
        Assert.True(disabled.activeSelf);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact] // J16
    public void TheBackKeyIsLockedRightAfterTheMenuLoadsThenClosesTheStatsAndQuitsFromTheStart()
    {
        UIManagerMenu ui = Menu();
        ui.StatsPanel.SetActive(false);
        Click(Tagged("stats_button"));
        // The back key is pressed right after loading and is ignored, so the stats stay open.
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Frame();
        Assert.True(ui.StatsPanel.activeSelf);
        Assert.Equal(Enums.Window.Stats, GameInfo.CurrentWindow);

        // Two seconds of running is enough for the back key to become active.
        EngineHost.RunSeconds(2);
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Frame();
        Assert.False(ui.StatsPanel.activeSelf);
        Assert.Equal(Enums.Window.Start, GameInfo.CurrentWindow);
        Assert.False(EngineHost.QuitRequested);

        // From the start window, the back key asks to quit.
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Frame();
        Assert.True(EngineHost.QuitRequested);
        Assert.Empty(EngineHost.Exceptions);
    }
}
