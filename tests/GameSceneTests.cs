using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// GameScene (issue 7): the start's scene table makes the scene's scripts, and GameInit starts a level
/// built in code as its prefabs would hold it (the generator and its blocks, the checkpoint, finish
/// line and start sign, the boss, the car), with the HUD objects the code looks up. Physics is not
/// simulated: the car is moved by hand, and the trigger, collision and tap messages Unity would send are
/// sent to the scripts.
/// </summary>
public class GameSceneTests : GameHost
{
    /// <summary>
    /// BuildGameScene sets these to the scene's lesson root and endless root, both inactive at
    /// first; the prologue test expects tutorial to be active once its level has started.
    /// </summary>
    GameObject tutorial, endless;
    bool noSpringButton; // the level's scene file leaves the HUD's spring button unassigned

    // The car GameInit made for the level now loaded.
    static Car car { get { return Object.FindObjectOfType<Car>(); } }

    /// <summary>
    /// The Car component sits on Body, whose parent is the prefab root tagged Car Container, so
    /// moving this root carries the body and both tires with it.
    /// </summary>
    static GameObject carRoot { get { return car.transform.parent.gameObject; } }

    /// <summary>
    /// Sends OnMouseUpAsButton, Unity's click-release message, to the object with that tag;
    /// BuildGameScene makes one such object for each in-game button tag.
    /// </summary>
    static void Tap(string tag) { EngineHost.SendMessage(GameObject.FindGameObjectWithTag(tag), "OnMouseUpAsButton"); }

    /// <summary>
    /// Runs one frame after pressing Escape, so scripts can react before the caller asserts.
    /// </summary>
    static void Back() { EngineHost.PressKey(KeyCode.Escape); EngineHost.Frame(); }

    /// <summary>
    /// This is the body's box collider from BuildCarPrefab; tests pass it as the car entering
    /// checkpoint and finish-line triggers.
    /// </summary>
    Collider2D CarCollider { get { return car.transform.FindChild("Body Colliders").collider2D; } }

    static void Texts(GameObject parent, params string[] paths) { foreach (string p in paths) Add<TextMesh>(parent, p); }

    // The prefabs Resources hands out for the level: its generator with a hill block and a drawn
    // block, the episode's checkpoint, finish line and start sign, and the boss.
    static void BuildLevelPrefabs(Enums.Episode episode, string level)
    {
        // The episode name picks the folder, so Hillbilly gives
        // Episodes/Hillbilly/Objects/Checkpoint and Episodes/Hillbilly/Boss. The level prefab
        // comes from the episode's LevelFolder, and the second test reaches the same prefab
        // through Episodes/Hillbilly/Levels/1.
        string folder = "Episodes/" + episode + "/";
        GameObject prefab = Resources.Load<GameObject>(BellariaUtils.CreateEpisode(episode).LevelFolder + "/" + level);
        RalvarexGenerator generator = prefab.AddComponent<RalvarexGenerator>();
        foreach (string sign in new[] { "Startpoint", "Startpoint Endless" })
            Texts(Resources.Load<GameObject>(folder + "Objects/" + sign), "Caravan/Sign/Episode Text", "Caravan/Sign/Level Text");
        Resources.Load<GameObject>(folder + "Objects/Checkpoint").AddComponent<Checkpoint>();
        // The finish line carries the same Checkpoint script as the checkpoint; the boss tests
        // send their finish triggers to it.
        Resources.Load<GameObject>(folder + "Objects/FinishLine").AddComponent<Checkpoint>();
        // The boss's collider, Rigidbody2D and scripts sit on a Boss Car child; the boss tests
        // pick the boss as the last AiCar found.
        GameObject boss = Add<BoxCollider2D>(Resources.Load<GameObject>(folder + "Boss"), "Boss Car").gameObject;
        boss.AddComponent<Rigidbody2D>();
        boss.AddComponent<AiCar>();
        boss.AddComponent<AiBossBase>();
        // An endless level gets a single block type, the endless master with its Hills child, and
        // returns before the fixed blocks below are made.
        if (level == "Endless")
        {
            GameObject master = Node(prefab, "Endless Generator");
            Add<EndlessGeneratorChild>(master, "Hills");
            generator.BlockTypes = new TerrainBlock[] { master.AddComponent<EndlessGeneratorMaster>() };
            return;
        }
        // Fixed levels get two block types, in this order: hills of width 400 and the drawn block.
        HillGenerator2000 hills = Add<HillGenerator2000>(prefab, "Hills");
        hills.Width = 400;
        DrawnBlock drawn = Add<DrawnBlock>(prefab, "Drawn");
        drawn.Width = 101;
        TerrainEditor2D drawing = drawn.GetComponent<TerrainEditor2D>();
        // The drawing runs from x 0 to 100 and rises to 10 at x 50; the first test finds that rise
        // at point 50 of the road piece that starts at x 300.
        drawing.Points.AddRange(new[] { new Vector2(0, 0), new Vector2(50, 10), new Vector2(100, -5) });
        drawing.Width = 100;
        generator.BlockTypes = new TerrainBlock[] { hills, drawn };
    }

    // The car prefab at the vehicle's path, with its parts' references filled by blank parts of its own.
    static void BuildCarPrefab(string path)
    {
        GameObject carRoot = Resources.Load<GameObject>(path);
        carRoot.tag = "Car Container";
        GameObject body = Node(carRoot, "Body");
        body.tag = "Player";
        body.AddComponent<Rigidbody2D>();
        // The body gets two WheelJoint2D components, as many as the tires made below.
        body.AddComponent<WheelJoint2D>();
        body.AddComponent<WheelJoint2D>();
        foreach (string p in new[] { "Gravel", "Brake Gravel", "Boom", "Boost" }) Add<ParticleSystem>(body, "Particles/" + p);
        Add<BoxCollider2D>(body, "Body Colliders").sharedMaterial = new PhysicsMaterial2D();
        foreach (string name in new[] { "Front Tire", "Rear Tire" })
        {
            GameObject tire = Node(carRoot, name);
            tire.tag = name == "Front Tire" ? "front_tire" : "rear_tire";
            tire.AddComponent<Rigidbody2D>();
            tire.AddComponent<CircleCollider2D>().sharedMaterial = new PhysicsMaterial2D();
            Node(tire, "Power Grip Sprite");
            tire.AddComponent<Tire>();
        }
        // The driver, Dude, sits under Body, and its head is a child with its own Rigidbody2D.
        // FillReferences runs on Dude and then on Head, and Head's Blood is cleared afterwards, so
        // it stays unassigned.
        GameObject dude = Node(body, "Dude");
        DudeGraphics graphics = dude.AddComponent<DudeGraphics>();
        graphics.heads = new Sprite[5];
        graphics.faces = new Sprite[5];
        graphics.bodies = new Sprite[3];
        Head head = Add<Head>(dude, "Dude Head");
        head.gameObject.AddComponent<Rigidbody2D>();
        head.dude = dude.AddComponent<Dude>();
        EngineHost.FillReferences(head.dude);
        EngineHost.FillReferences(head);
        head.Blood = null;
        Node(head.gameObject, "Dude Mouth");
        body.AddComponent<StatsCounter>();
        // Car is added to the body after all other parts exist, with an empty Center of Mass child
        // as its centerOfMass.
        body.AddComponent<Car>().centerOfMass = Node(body, "Center of Mass").transform;
    }

    // GameScene's scripts from the start's scene table, and the objects of its scene file: HUD, curtain,
    // in-game buttons, lessons and the endless run's manager.
    void BuildGameScene()
    {
        // The scene table entry runs first, so the scripts looked up below with FindObjectOfType
        // (GameInit, RadarScript, UIManagerGame) already exist.
        Program.CreateScene("GameScene");
        Texts(null, "Coins Text", "Food Text");
        Node(null, "ReverseRoadBlock").AddComponent<BoxCollider2D>();
        Node(null, "Reusable Token Stack");
        Node(null, "Left Corner/Stars");
        Silhouette silhouette = EngineHost.Spawn<Silhouette>("Silhouette");
        silhouette.enabled = false;
        Node(silhouette.gameObject, "Silhouette Sprite");
        // A CurtainPanel is spawned only when no instance is set, so a GameScene loaded again, as
        // after a retry, does not get a second one.
        if (CurtainPanel.instance == null) EngineHost.Spawn<CurtainPanel>();
        GameInit init = Object.FindObjectOfType<GameInit>();
        Object.FindObjectOfType<RadarScript>().TorchIcon.transform.localPosition = new Vector3(-2, 0);
        UIManagerGame ui = Object.FindObjectOfType<UIManagerGame>();
        if (noSpringButton) ui.SpringButton = null;
        for (int i = 0; i < 3; i++) Add<ParticleSystem>(ui.StarContainer, "Star " + i);
        Texts(ui.VictoryPanel, "Episode Text", "Challenge Container/Challenge 2/Challenge Text",
            "Challenge Container/Challenge 3/Challenge Text", "Best Time Container/Best Time Value");
        Add<SpriteRenderer>(ui.VictoryPanel, "Challenge Container/Challenge 3/Challenge Icon");
        Node(ui.VictoryPanel, "Best Time Container").SetActive(false);
        Texts(ui.PausePanel, "Restart Button/Restart Sprite/Fuel Text");
        foreach (string sprite in new[] { "SFX Button/SFX Sprite/Disabled", "Music Button/Music Sprite/Disabled" }) Add<SpriteRenderer>(ui.PausePanel, sprite);
        Texts(ui.GameOverNotification, "Restart Button/Restart Sprite/Fuel Text", "ProTip Text", "Episode Text");
        Texts(ui.EndlessGameOverNotification, "Episode Text", "Result Text", "Best Text");
        Texts(ui.BoostButton, "Boost Sprite/Boost Icon");
        ui.BoostButton.AddComponent<BoxCollider2D>();
        ui.TrafficLights.AddComponent<Animation>();
        // Each lamp gets a Glow sprite under TrafficLights/<lamp>/<lamp> On, and the On object
        // gets a SpriteRenderer as well; for Red that is TrafficLights/Red/Red On/Glow.
        foreach (string lamp in new[] { "Red", "Yellow", "Green" }) Add<SpriteRenderer>(ui.TrafficLights, "TrafficLights/" + lamp + "/" + lamp + " On/Glow").transform.parent.gameObject.AddComponent<SpriteRenderer>();
        foreach (TextMesh score in new[] { ui.AirScore, ui.SpinScore })
        {
            score.gameObject.AddComponent<MeshRenderer>();
            score.gameObject.AddComponent<ScoreEffect>();
        }
        // Swaps the Stars object. DestroyImmediate removes the one the scene made at once, and the
        // HUD then points at a newly spawned Stars with an Icon under its bottom slice, the slices
        // the star tests read.
        Stars stars = EngineHost.Spawn<Stars>();
        Add<SpriteRenderer>(stars.SliceBottom, "Icon");
        Object.DestroyImmediate(ui.StarsScript.gameObject);
        ui.StarsScript = stars;
        // Makes one object per button tag, each with a collider, an InGameButton and a Sprite
        // child, for Tap to find by tag.
        foreach (string tag in new[] { "ingame_pause", "ingame_resume", "sfx_button", "retry_button", "exit_button", "next_button", "in_game_button_revive" })
        {
            GameObject button = Node(null, tag);
            button.tag = tag;
            button.AddComponent<BoxCollider2D>();
            button.AddComponent<InGameButton>();
            Add<SpriteRenderer>(button, "Sprite");
        }
        // The revive button is also a ShopItem priced 20; the revive test expects premium credits
        // to fall from 100 to 80.
        GameObject.FindGameObjectWithTag("in_game_button_revive").AddComponent<ShopItem>().Price = 20;
        tutorial = Node(null, "Tutorial");
        tutorial.SetActive(false);
        TutorialManager lessons = tutorial.AddComponent<TutorialManager>();
        EngineHost.FillReferences(lessons);
        lessons.spin.AddComponent<Animation>();
        Add<Animation>(lessons.arrow, "Arrow Sprite");
        endless = Node(null, "Endless");
        endless.SetActive(false);
        EngineHost.FillReferences(endless.AddComponent<EndlessManager>());
        // EndlessRecordSign can be reached only because FillReferences filled EndlessManager's
        // references on the line before; each newly added script is filled the same way.
        EngineHost.FillReferences(endless.GetComponent<EndlessManager>().EndlessRecordSign.AddComponent<EndlessRecordSign>());
        EngineHost.FillReferences(Object.FindObjectOfType<RadarScript>().EndlessRadarRecord.AddComponent<RadarRecord>());
        init.TutorialObject = tutorial;
        init.EndlessObject = endless;
    }

    // What the menu leaves for the level it starts, then GameScene loading and the car landing.
    void StartLevel(Enums.Episode episode, int checkpoint, bool endlessRun = false)
    {
        // Progression and GameInfo are set before the prefabs and the scene are built, in the
        // state the menu leaves for the level it starts.
        BellariaUtils.InitGame();
        GameInfo.CurrentEpisode = (int)episode;
        GameInfo.CurrentCheckpoint = checkpoint;
        // Prologue data is made fresh. Other episodes come from progression at index episode - 1,
        // so Hillbilly's data is Episodes[0], which the tests assert on.
        GameInfo.CurrentEpisodeData = episode == Enums.Episode.Prologue ? BellariaUtils.CreateEpisode(episode) : PlayerProgression.Episodes[(int)episode - 1];
        // Checkpoints are counted from 1, so the boss level, checkpoint 6, reads Checkpoints[5];
        // BossBattle then follows that checkpoint's Boss flag.
        GameInfo.CurrentCheckpointData = GameInfo.CurrentEpisodeData.Checkpoints[checkpoint - 1];
        GameInfo.Tutorial = episode == Enums.Episode.Prologue;
        GameInfo.BossBattle = GameInfo.CurrentCheckpointData.Boss;
        GameInfo.EndlessLevel = endlessRun;
        GameInfo.HelmetEnabled = GameInfo.BoostEnabled = false;
        // Length is a static of the generator type, so it is zeroed before the new level is laid;
        // the radar assertion divides by it.
        RalvarexGenerator.Length = 0;
        BuildLevelPrefabs(episode, endlessRun ? "Endless" : checkpoint.ToString());
        // The prologue always builds the borrowed DolanCar's prefab, whatever vehicle is current.
        BuildCarPrefab(episode == Enums.Episode.Prologue ? new FreakData.DolanCar().Path : GameInfo.CurrentVehicle.Path);
        // The hook runs on every GameScene load, including the reload after a retry, so each load
        // rebuilds the scene's objects.
        EngineHost.CreateScene = name => { if (name == "GameScene") BuildGameScene(); };
        EngineHost.StartScene("GameScene");
        EngineHost.RunSeconds(1.1f);
        // First throws when no New Terrain2D piece exists, so the road must already be laid after
        // the 1.1 seconds run above.
        GameObject road = Object.FindObjectsOfType<EdgeCollider2D>().First(e => e.name == "New Terrain2D").gameObject;
        // Lands the car: the front tire gets the collision message Unity would send as it touches
        // the road.
        EngineHost.SendMessage(carRoot.transform.FindChild("Front Tire").gameObject, "OnCollisionEnter2D", new Collision2D(road.collider2D, null, null, Vector2.zero));
    }

    void DriveTo(float x)
    {
        // Teleports the container along x only, keeping its height (605 on these levels, as the
        // start and ghost asserts show), then runs five frames so scripts see the move.
        carRoot.transform.position = new Vector3(x, carRoot.transform.position.y);
        EngineHost.RunFrames(5);
    }

    static TerrainEditor2D[] Road()
    {
        // Keeps only road pieces, named New Terrain2D, sorted left to right so that index 0 is the
        // piece at x 0.
        return Object.FindObjectsOfType<TerrainEditor2D>().Where(t => t.name == "New Terrain2D").OrderBy(t => t.transform.position.x).ToArray();
    }

    [Fact]
    public void GameInitLaysTheLevelsRoadFromItsBlocksWithTheCheckpointAtItsEnd()
    {
        StartLevel(Enums.Episode.Hillbilly, 1);
        Assert.Equal(new Vector3(45, 605), carRoot.transform.position);
        DriveTo(300);
        // The radar maps x from 0 to Length onto -2 to 2. On a level 600 long, x 300 gives 4 * 300
        // / 600 - 2 = 0, the middle of the radar. The last argument is the number of decimal
        // places compared.
        Assert.Equal(4f * 300 / RalvarexGenerator.Length - 2, RadarScript.instance.PlayerIcon.transform.localPosition.x, 3);
        DriveTo(600);

        TerrainEditor2D[] road = Road().Take(6).ToArray();
        // Pieces are 100 apart, starting at x 0, 100 and so on up to 500.
        Assert.Equal(new float[] { 0, 100, 200, 300, 400, 500 }, road.Select(t => t.transform.position.x));
        // The piece at 300 holds 101 points, one per unit of the drawing's width of 100; the
        // pieces at 100 and 200 hold 201 each, and the others 2.
        Assert.Equal(new[] { 2, 201, 201, 101, 2, 2 }, road.Select(t => t.GetComponent<EdgeCollider2D>().points.Length));
        for (int i = 1; i < road.Length; i++)
        {
            // Each piece starts at the height where the one before it ended, and each edge
            // collider holds exactly its editor's points.
            Assert.Equal(road[i - 1].GetLastVertexPoint(), road[i].Points[0].y, 3);
            Assert.Equal(road[i].Points, road[i].GetComponent<EdgeCollider2D>().points);
        }
        Assert.Equal(road[3].Points[0].y + 10, road[3].Points[50].y, 3);
        Checkpoint checkpoint = GameObject.Find("Checkpoint").GetComponent<Checkpoint>();
        // The checkpoint stands 50 into the fifth piece (x 450) at that piece's starting height.
        // Its id is 2, one past the checkpoint being played.
        Assert.Equal(new Vector3(450, road[4].Points[0].y), checkpoint.transform.position);
        Assert.Equal(2, checkpoint.checkPointId);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AGameSceneStartedOnItsOwnLaysHillbillysFirstLevel()
    {
        GameInfo.Tutorial = false; // as in a new process
        BuildLevelPrefabs(Enums.Episode.Hillbilly, "1");
        // Nothing from the menu is set here, so the generator's episode comes from the prefab, and
        // the scene is expected to fall back to checkpoint 1.
        Resources.Load<GameObject>("Episodes/Hillbilly/Levels/1").GetComponent<RalvarexGenerator>().CurrentEpisode = Enums.Episode.Hillbilly;
        BuildCarPrefab(new FreakData.HillbillyCar().Path);
        EngineHost.CreateScene = name => { if (name == "GameScene") BuildGameScene(); };
        EngineHost.StartScene("GameScene");
        EngineHost.RunSeconds(1.1f);

        Assert.Equal(1, GameInfo.CurrentCheckpoint);
        Assert.NotEmpty(Road());
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ALevelWithoutASpringButtonStillSetsUpItsHud()
    {
        noSpringButton = true;
        StartLevel(Enums.Episode.Hillbilly, 1);

        // The HUD setup must still finish with no spring button assigned, and by now it is
        // expected to have switched the traffic lights off.
        Assert.False(UIManagerGame.instance.TrafficLights.activeSelf);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AForegroundIsWidenedByItsMultiplierDownToItsNestedParts()
    {
        GameObject front = Node(null, "Foreground");
        front.transform.position = new Vector3(2, 0);
        Node(front, "Bush").transform.localPosition = new Vector3(1, 0);
        Node(front, "Bush/Flower").transform.localPosition = new Vector3(1, 0);
        front.AddComponent<RepositionForeground>().Multiplier = 2;

        // World x before the frame: root 2, Bush 2 + 1 = 3, Flower 3 + 1 = 4. Multiplier 2 doubles
        // each, giving 4, 6 and 8 in the root-first order GetComponentsInChildren returns.
        EngineHost.Frame();
        Assert.Equal(new[] { 4f, 6f, 8f }, front.GetComponentsInChildren<Transform>().Select(t => t.position.x));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ReachingTheCheckpointGivesStarsBestTimeTheNextCheckpointAndTheTricksExperience()
    {
        StartLevel(Enums.Episode.Hillbilly, 1);
        Stars stars = Object.FindObjectOfType<Stars>();
        Assert.False(stars.SliceTop.GetComponent<SpriteRenderer>().enabled);
        for (int i = 0; i < 8; i++)
        {
            // Eight turns of 45 degrees over eight frames make one full 360-degree spin, the trick
            // behind the 500 experience asserted below.
            car.transform.Rotate(new Vector3(0, 0, 45));
            EngineHost.Frame();
        }
        // Two seconds on the clock put the best time in the 2 to 3 second range asserted below.
        EngineHost.RunSeconds(2);
        DriveTo(450);
        EngineHost.SendMessage(GameObject.Find("Checkpoint"), "OnTriggerEnter2D", CarCollider);

        CheckpointData done = PlayerProgression.Episodes[0].Checkpoints[0];
        Assert.All(done.Objectives, o => Assert.True(o.Done));
        Assert.All(new[] { stars.SliceTop, stars.SliceRight, stars.SliceBottom }, s => Assert.True(s.GetComponent<SpriteRenderer>().enabled));
        Assert.InRange(done.BestTime, 2f, 3f);
        // The best time equals the run's ascending timer exactly. The Best Time Container, which
        // BuildGameScene hides, is shown for a new best.
        Assert.Equal(GameManager.AscendingTimer, done.BestTime);
        Assert.True(UIManagerGame.instance.VictoryPanel.transform.FindChild("Best Time Container").gameObject.activeSelf);
        Assert.True(PlayerProgression.Episodes[0].Checkpoints[1].Unlocked);
        Assert.Equal(2, PlayerProgression.LastActiveCheckpoint);
        Assert.Equal(Enums.Window.Victory, GameInfo.CurrentWindow);
        Assert.Equal(500, PlayerProgression.Experience);
        Assert.Equal(5, car.rigidbody2D.drag);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ASlowerRunWithAHitKeepsTheBestTimeAndEarnsNoNoDamageStar()
    {
        StartLevel(Enums.Episode.Hillbilly, 1);
        CheckpointData data = PlayerProgression.Episodes[0].Checkpoints[0];
        // A best of 1 second beats this run of about 2 seconds, so it is kept and the Best Time
        // Container stays hidden.
        data.BestTime = 1f;
        // One hit is enough to fail the NoDamage objective; the test expects the bottom star slice
        // to stay unlit with it.
        Dude.instance.TakeHit(10);
        EngineHost.RunSeconds(2);
        EngineHost.SendMessage(GameObject.Find("Checkpoint"), "OnTriggerEnter2D", CarCollider);

        Assert.Equal(1f, data.BestTime);
        Assert.False(UIManagerGame.instance.VictoryPanel.transform.FindChild("Best Time Container").gameObject.activeSelf);
        Assert.True(data.Objectives.OfType<Completed>().Single().Done);
        Assert.False(data.Objectives.OfType<NoDamage>().Single().Done);
        Assert.False(Object.FindObjectOfType<Stars>().SliceBottom.GetComponent<SpriteRenderer>().enabled);
    }

    [Fact]
    public void PauseHoldsTheClockUntilResumeAndTheSoundToggleIsKept()
    {
        StartLevel(Enums.Episode.Hillbilly, 1);
        UIManagerGame ui = UIManagerGame.instance;
        Tap("ingame_pause");
        float clock = GameManager.AscendingTimer;
        // While paused, a second of engine time leaves timeScale at 0 and the timer where it was.
        EngineHost.RunSeconds(1);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(clock, GameManager.AscendingTimer);
        Assert.True(ui.PausePanel.activeSelf);
        // The restart button shows 1, and the retry test's fall in fuel from 10 to 9 matches that
        // cost.
        Assert.Equal("1", ui.PausePanel.transform.FindChild("Restart Button/Restart Sprite/Fuel Text").GetComponent<TextMesh>().text);
        Tap("sfx_button");
        Assert.False(BellariaUtils.GetSFXEnabled());
        Assert.True(ui.PausePanel.transform.FindChild("SFX Button/SFX Sprite/Disabled").GetComponent<SpriteRenderer>().enabled);

        Tap("ingame_resume");
        EngineHost.RunSeconds(1);
        Assert.Equal(1, Time.timeScale);
        Assert.False(ui.PausePanel.activeSelf);
        Assert.Equal(Enums.Window.Game, GameInfo.CurrentWindow);
        // After resuming, one second adds about a second to the timer; the window of 0.9 to 1.1
        // allows for frame stepping.
        Assert.InRange(GameManager.AscendingTimer, clock + 0.9f, clock + 1.1f);
    }

    [Fact]
    public void RetryChargesTheEpisodesFuelAndLoadsTheLevelAgain()
    {
        StartLevel(Enums.Episode.Hillbilly, 1);
        GameEvents before = GameEvents.instance;
        Tap("retry_button");
        EngineHost.RunSeconds(1);

        // Retrying takes one fuel, 10 to 9, both in memory and in the saved player data. GameScene
        // loads again, which the new GameEvents instance shows.
        Assert.Equal(9, PlayerProgression.Fuel);
        Assert.Equal(9, BellariaUtils.LoadPlayerData(Constants.PLAYER_DATA_FILE).Fuel);
        Assert.Equal("GameScene", Application.loadedLevelName);
        Assert.NotSame(before, GameEvents.instance);
    }

    [Fact]
    public void ExitGoesThroughThePreloaderToTheMenuWithoutFuel()
    {
        StartLevel(Enums.Episode.Hillbilly, 1);
        Tap("exit_button");
        EngineHost.RunSeconds(1);

        Assert.Equal("PreloaderScene", Application.loadedLevelName);
        Assert.Equal(Enums.Scene.Menu, GameInfo.NextScene);
        Assert.Equal(Enums.Window.EpisodeSelector, GameInfo.CurrentWindow);
        // Exit goes through PreloaderScene toward the menu and leaves fuel at 10.
        Assert.Equal(10, PlayerProgression.Fuel);
    }

    [Fact]
    public void LeavingALevelAddsNoDistanceThatWasCountedAlready()
    {
        StartLevel(Enums.Episode.Hillbilly, 1);
        DriveTo(300);
        EngineHost.RunSeconds(1);
        // The distance counted while driving is read after a second; exiting must not add it
        // again.
        float counted = PlayerProgression.Stats.MetersTravelled;
        Tap("exit_button");
        EngineHost.RunSeconds(1);

        Assert.Equal(counted, PlayerProgression.Stats.MetersTravelled);
    }

    [Fact]
    public void AnEndlessRetryNeedsTheEndlessFuelCost()
    {
        StartLevel(Enums.Episode.Hillbilly, 1, true);
        // One fuel is less than an endless retry needs, so nothing is charged and the out-of-fuel
        // panel opens. The scene is not reloaded, so GameEvents stays the same instance.
        PlayerProgression.Fuel = 1;
        GameEvents before = GameEvents.instance;
        Tap("retry_button");
        EngineHost.RunSeconds(1);

        Assert.Equal(1, PlayerProgression.Fuel);
        Assert.Equal(Enums.Window.OutOfFuel, GameInfo.CurrentWindow);
        Assert.True(UIManagerGame.instance.OutOfFuelPanel.activeSelf);
        Assert.Same(before, GameEvents.instance);
    }

    [Fact]
    public void WinningTheBossRaceAfterTheCountdownPaysAndOpensTheNextEpisodeAndCar()
    {
        StartLevel(Enums.Episode.Hillbilly, 6);
        // Boss level 6 starts paused for the countdown, which is over within four seconds.
        Assert.True(GameManager.IsPaused);
        EngineHost.RunSeconds(4);
        Assert.False(GameManager.IsPaused);
        DriveTo(650);
        EngineHost.SendMessage(GameObject.Find("FinishLine"), "OnTriggerEnter2D", CarCollider);
        EngineHost.RunSeconds(1);

        // Winning leaves 15000 credits, 10000 more than the 5000 the lost race in the next test
        // leaves. It also opens episode 2 with its first checkpoint, buys and selects vehicle 1,
        // and queues the after-scene.
        Assert.Equal(15000, PlayerProgression.Credits);
        Assert.True(PlayerProgression.Episodes[0].BossBeaten);
        Assert.True(PlayerProgression.Episodes[1].Available);
        Assert.True(PlayerProgression.Episodes[1].Checkpoints[0].Unlocked);
        Assert.True(PlayerProgression.Vehicles[1].Bought);
        Assert.Same(PlayerProgression.Vehicles[1], GameInfo.CurrentVehicle);
        Assert.Equal(Enums.CutScene.AfterScene, GameInfo.CutScene);
        Assert.Equal("PreloaderScene", Application.loadedLevelName);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TheBossAtTheFinishFirstKillsThePlayerAndTheRaceStaysLost()
    {
        StartLevel(Enums.Episode.Hillbilly, 6);
        EngineHost.RunSeconds(4);
        GameObject finish = GameObject.Find("FinishLine");
        // The boss crosses the finish first; the player who crosses after it ends up dead, and the
        // race pays nothing.
        EngineHost.SendMessage(finish, "OnTriggerEnter2D", Object.FindObjectsOfType<AiCar>().Last().collider2D);
        EngineHost.SendMessage(finish, "OnTriggerEnter2D", CarCollider);
        EngineHost.RunSeconds(1);

        Assert.True(GameManager.IsDead);
        Assert.Equal(5000, PlayerProgression.Credits);
        Assert.False(PlayerProgression.Episodes[0].BossBeaten);
        Assert.False(PlayerProgression.Episodes[1].Available);
        Assert.Equal("GameScene", Application.loadedLevelName);
    }

    [Fact]
    public void ABossFarBehindWarpsAheadAndIsDroppedBackIntoPlay()
    {
        StartLevel(Enums.Episode.Hillbilly, 6);
        Transform boss = Object.FindObjectsOfType<AiCar>().Last().transform;
        Vector3 start = boss.position;
        // Driving 256 past the boss's start leaves the boss far behind. Within a second it is
        // expected 96 to 110 ahead of where it started and 20 higher, and no longer kinematic.
        DriveTo(start.x + 256);
        EngineHost.RunSeconds(1);

        Assert.InRange(boss.position.x, start.x + 96, start.x + 110);
        Assert.Equal(start.y + 20, boss.position.y);
        Assert.False(boss.rigidbody2D.isKinematic);
    }

    [Fact]
    public void TwoHitsWithoutAHelmetKillAndAPaidReviveBringsTheCarBack()
    {
        StartLevel(Enums.Episode.Hillbilly, 1);
        // At x 250 the car is past the first block, so the revive below is sold;
        // NoReviveIsSoldForADeathInTheFirstBlock dies at the start and gets none.
        DriveTo(250);
        // StartLevel turns the helmet off, so the first hit is survived and the second kills.
        Dude.instance.TakeHit(10);
        Assert.False(GameManager.IsDead);
        Dude.instance.TakeHit(10);
        Assert.True(GameManager.IsDead);
        EngineHost.RunSeconds(5);
        Assert.True(UIManagerGame.instance.GameOverNotification.activeSelf);
        Assert.True(car.rigidbody2D.isKinematic);

        // The revive costs the 20 set on its ShopItem, taking premium credits from 100 to 80, and
        // turns the helmet on. The car stays kinematic for less than 0.6 seconds before it is
        // released.
        Tap("in_game_button_revive");
        Assert.Equal(80, PlayerProgression.PremiumCredits);
        Assert.False(GameManager.IsDead);
        Assert.True(GameInfo.HelmetEnabled);
        Assert.True(CarCollider.enabled);
        Assert.True(car.rigidbody2D.isKinematic);
        EngineHost.RunSeconds(0.6f);
        Assert.False(car.rigidbody2D.isKinematic);
        Assert.False(UIManagerGame.instance.GameOverNotification.activeSelf);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AfterARetryAndAfterAPaidReviveTheBackKeyPauses()
    {
        StartLevel(Enums.Episode.Hillbilly, 1);
        Dude.instance.Die(Enums.DeathType.Damage);
        EngineHost.RunSeconds(5);
        Tap("retry_button");
        EngineHost.RunSeconds(2);
        // Escape must still open the pause window after the retry's reload, and again after a paid
        // revive further down.
        Back();
        Assert.Equal(Enums.Window.Pause, GameInfo.CurrentWindow);
        Tap("ingame_resume");
        DriveTo(250);
        Dude.instance.Die(Enums.DeathType.Damage);
        EngineHost.RunSeconds(5);
        Tap("in_game_button_revive");
        car.transform.position = new Vector3(200, 605); // where the revive's ray for the road would put it
        EngineHost.RunSeconds(0.6f);
        Back();
        Assert.Equal(Enums.Window.Pause, GameInfo.CurrentWindow);
    }

    [Fact]
    public void NoReviveIsSoldForADeathInTheFirstBlock()
    {
        StartLevel(Enums.Episode.Hillbilly, 1);
        Dude.instance.Die(Enums.DeathType.Damage);
        // The car is still at its start, x 45, in the first block, so the tap buys nothing and
        // premium credits stay at 100.
        Tap("in_game_button_revive");

        Assert.True(GameManager.IsDead);
        Assert.Equal(100, PlayerProgression.PremiumCredits);
    }

    [Fact]
    public void ABunnyLandingWhileMovingRightHopsBackLeft()
    {
        StartLevel(Enums.Episode.Hillbilly, 1);
        GameObject bunny = Node(null, "Bunny");
        bunny.AddComponent<Rigidbody2D>();
        bunny.AddComponent<Animation>();
        bunny.AddComponent<BoxCollider2D>();
        bunny.AddComponent<CollectableBunny>().jumpFactor = 10;
        EngineHost.RunFrames(3); // the kinematic frames of a bunny taken from the pool
        // A step of one unit to the right over one frame gives the bunny its rightward motion
        // before it lands.
        bunny.transform.position += Vector3.right;
        EngineHost.Frame();
        GameObject ground = Node(null, "Ground");
        ground.tag = "terrain";
        // Landing on a terrain-tagged edge collider sends it back the other way: 0.2 seconds later
        // its x velocity is -8.
        EngineHost.SendMessage(bunny, "OnCollisionEnter2D", new Collision2D(ground.AddComponent<EdgeCollider2D>(), null, null, Vector2.zero));
        EngineHost.RunSeconds(0.2f);

        Assert.Equal(-8, bunny.rigidbody2D.velocity.x);
    }

    [Fact]
    public void AnEndlessRunsDistanceBecomesTheRecordAndIsShownAtGameOver()
    {
        StartLevel(Enums.Episode.Hillbilly, 1, true);
        DriveTo(395);
        // Exploding at x 395 ends the run with a result of 35. That result becomes the episode's
        // endless score, lights the new-record star and shows as 35.00 in the Best text.
        Dude.instance.Die(Enums.DeathType.Explode);
        EngineHost.RunSeconds(5);

        Assert.Equal(35, GameInfo.CurrentEpisodeData.EndlessScore, 3);
        Assert.Equal(35, EndlessManager.instance.Result, 3);
        Assert.True(EndlessManager.instance.NewRecordStar.activeSelf);
        GameObject over = UIManagerGame.instance.EndlessGameOverNotification;
        Assert.Equal("35.00", over.transform.FindChild("Best Text").GetComponent<TextMesh>().text);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AnEndlessRunsRadarCountsTheTripAndItsLitFuseCatchesTheCar()
    {
        StartLevel(Enums.Episode.Hillbilly, 1, true);
        DriveTo(150);
        Assert.Equal("10", RadarScript.instance.TripMeter.text);
        // The fuse chasing the car has not caught it after 3 seconds, but has after 4.
        EngineHost.RunSeconds(3);
        Assert.False(GameManager.IsDead);
        EngineHost.RunSeconds(1);
        Assert.True(GameManager.IsDead);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ALoggedInPlayersOwnBestStandsInWhenNoScoresCameFromTheServer()
    {
        EngineHost.Spawn<Backend>();
        FB.Init(null);
        FB.Login("", null); // signed in from the menu; the server holds no endless score yet
        BellariaUtils.InitGame();
        // An own best of 30 is saved before the level, so a record sign with the value 30 is
        // expected. Neither that sign nor the radar record gets a profile picture.
        PlayerProgression.Episodes[0].EndlessScore = 30;
        BellariaUtils.SavePlayerData();
        StartLevel(Enums.Episode.Hillbilly, 1, true);
        DriveTo(150);

        Assert.Null(Object.FindObjectOfType<RadarRecord>().ProfilePicture.sprite);
        EndlessRecordSign sign = Object.FindObjectsOfType<EndlessRecordSign>().Single(r => r.recordValue == 30);
        Assert.Null(sign.ProfilePicture.sprite);
        Assert.Empty(EngineHost.Exceptions);
    }

    // The Ghost Car item, bought and switched on in a saved profile.
    static void GhostCarItemOn()
    {
        BellariaUtils.InitGame();
        GameInfo.GhostEnabled = true;
        BellariaUtils.SavePlayerData();
    }

    [Fact]
    public void TheLastRunIsSavedAsAGhostThatTheNextRunReplays()
    {
        GhostCarItemOn();
        StartLevel(Enums.Episode.Hillbilly, 1);
        DriveTo(300);
        Tap("retry_button");
        EngineHost.RunSeconds(1);
        // Retry saves the run as the ghost of episode 1, checkpoint 1, ending where the car was
        // left, at (300, 605).
        Assert.Equal(new Vector3(300, 605), BellariaUtils.LoadGhostCar(1, 1).Positions.Last().Vector3);

        EngineHost.RunSeconds(2);
        // Two seconds into the next run, the ghost clone has reached that end while the new car is
        // back at its start, (45, 605).
        Assert.Equal(new Vector3(300, 605), GameObject.Find("Ghost(Clone)").transform.position);
        Assert.Equal(new Vector3(45, 605), carRoot.transform.position);
    }

    [Fact]
    public void NoGhostRidesWhileTheGhostCarItemIsOff()
    {
        StartLevel(Enums.Episode.Hillbilly, 1);
        DriveTo(300);
        Tap("retry_button");
        EngineHost.RunSeconds(3);
        // With the item off, nothing is saved for checkpoint 1 and no ghost clone appears.
        Assert.Null(GameObject.Find("Ghost(Clone)"));
        Assert.Null(BellariaUtils.LoadGhostCar(1, 1));
    }

    [Fact]
    public void NextSavesTheGhostUnderTheCheckpointJustPlayed()
    {
        GhostCarItemOn();
        StartLevel(Enums.Episode.Hillbilly, 1);
        DriveTo(450);
        EngineHost.SendMessage(GameObject.Find("Checkpoint"), "OnTriggerEnter2D", CarCollider);
        Tap("next_button");
        EngineHost.RunSeconds(1);

        // The ghost is filed under checkpoint 1, the one just played, and not under checkpoint 2,
        // which Next opens.
        Assert.Equal(new Vector3(450, 605), BellariaUtils.LoadGhostCar(1, 1).Positions.Last().Vector3);
        Assert.Null(BellariaUtils.LoadGhostCar(1, 2));
    }

    [Fact]
    public void ThePrologueRunsInABorrowedCarAndItsEndMarksTheTutorialDone()
    {
        StartLevel(Enums.Episode.Prologue, 1);
        Assert.True(tutorial.activeSelf);
        // During the prologue the current vehicle is the borrowed DolanCar. After its checkpoint
        // the game goes through the preloader to a cut scene, marks the tutorial done and switches
        // back to Vehicles[0].
        Assert.IsType<FreakData.DolanCar>(GameInfo.CurrentVehicle);
        DriveTo(450);
        EngineHost.SendMessage(GameObject.Find("Checkpoint"), "OnTriggerEnter2D", CarCollider);
        EngineHost.RunSeconds(1);

        Assert.Equal("PreloaderScene", Application.loadedLevelName);
        Assert.Equal(Enums.Scene.CutScene, GameInfo.NextScene);
        Assert.True(PlayerProgression.TutorialCompleted);
        Assert.False(GameInfo.Tutorial);
        Assert.Same(PlayerProgression.Vehicles[0], GameInfo.CurrentVehicle);
    }

    [Fact]
    public void TheBrakeLessonStopsTimeAndSlidesInTheBrakePedalItWaitsOn()
    {
        StartLevel(Enums.Episode.Prologue, 1);
        TutorialManager lessons = TutorialManager.instance;
        Vector3 pedal = lessons.BrakePedal.position;
        Assert.False(lessons.BrakePedal.gameObject.activeSelf);
        GameObject trigger = Node(null, "Brake Lesson");
        trigger.AddComponent<TutorialTrigger>().Arrows = Enums.TutorialArrows.BrakeSpin;
        // The front tire entering a BrakeSpin lesson trigger starts the lesson. After 1.5 seconds
        // time is stopped and the brake pedal is shown, no more than 0.06 above where it started.
        EngineHost.SendMessage(trigger, "OnTriggerEnter2D", carRoot.transform.FindChild("Front Tire").collider2D);
        EngineHost.RunSeconds(1.5f);

        Assert.Equal(0, Time.timeScale);
        Assert.True(lessons.BrakePedal.gameObject.activeSelf);
        Assert.InRange(lessons.BrakePedal.position.y, pedal.y, pedal.y + 0.06f);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ACoinAfterALessonBringsTimeBackToNormal()
    {
        StartLevel(Enums.Episode.Prologue, 1);
        Collider2D tire = carRoot.transform.FindChild("Front Tire").collider2D;
        GameObject trigger = Node(null, "Brake Lesson");
        trigger.AddComponent<TutorialTrigger>().Arrows = Enums.TutorialArrows.BrakeSpin;
        EngineHost.SendMessage(trigger, "OnTriggerEnter2D", tire);
        EngineHost.RunSeconds(1);
        // A coin taken a second into the lesson is expected to bring timeScale back to 1 within
        // 1.5 seconds.
        EngineHost.SendMessage(Node(null, "Coin").AddComponent<CoinTrigger>().gameObject, "OnTriggerEnter2D", tire);
        EngineHost.RunSeconds(1.5f);

        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void OnASixteenByTenScreenThePedalsMoveOutWhateverTheLanguage()
    {
        System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
        // German culture writes decimals with a comma, so this catches any pedal placement that
        // depends on the culture; finally puts the old culture back for later tests.
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        try
        {
            // 1280 by 800 is the 16:10 ratio of 1.6, for which the gas and brake objects (the
            // brake named Break) are expected at x 6.51 and -6.51.
            EngineHost.SetScreen(1280, 800);
            Transform gas = Node(null, "Gas").transform, brake = Node(null, "Break").transform;
            EngineHost.Spawn<ScreenResolutionControl>();
            EngineHost.Frame();

            Assert.Equal(6.51f, gas.position.x);
            Assert.Equal(-6.51f, brake.position.x);
        }
        finally
        {
            System.Globalization.CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void ARunIsRecordedFromTheLevelStartToTheFinishWhenTheRecordButtonIsOn()
    {
        // Sets the Android API level that the host reports for android.os.Build$VERSION.SDK_INT to
        // 19.
        EngineHost.AndroidStaticInts["android.os.Build$VERSION.SDK_INT"] = 19;
        EveryplayRecButton rec = EngineHost.Spawn<EveryplayRecButton>();
        rec.gameObject.AddComponent<BoxCollider2D>();
        EveryplayManager manager = EngineHost.Spawn<EveryplayManager>();
        EngineHost.Frame(); // the button starts before the recorder reports ready
        // The button, its root and its collider must be active and enabled before any ready
        // report; pressing the button turns recording on.
        Assert.True(rec.gameObject.activeSelf && rec.root.activeSelf && rec.GetComponent<BoxCollider2D>().enabled);
        EngineHost.SendMessage(rec.gameObject, "OnMouseDown");
        Assert.True(manager.RecordingEnabled);

        StartLevel(Enums.Episode.Hillbilly, 1);
        // Recording runs from the level start and stops at the checkpoint, leaving a recording
        // behind.
        Assert.True(Everyplay.IsRecording());
        DriveTo(450);
        EngineHost.SendMessage(GameObject.Find("Checkpoint"), "OnTriggerEnter2D", CarCollider);
        Assert.False(Everyplay.IsRecording());
        Assert.True(manager.HasRecorded);
    }
}
