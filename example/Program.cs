// The start: a short host that does the engine's part. It starts InitScene, build index 0, as Unity
// would, runs the frame loop, creates the resident classes of each scene that the game loads (its scene
// files don't ship with the scripts, so their inspector references get blank placeholders that hold
// whatever the scripts look up in them), plays as far as the first level as the player would, and quits
// once the game has settled.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Program
{
    // The scripts that each scene starts with, in the order their Awake and Start may rely on (GameInit's
    // Start makes the level and the car that the game scene's others read); an object kept across
    // scene loads (DontDestroyOnLoad) is in the first scene. Nothing in the game loads SplashScene.
    static readonly Dictionary<string, Type[]> Scenes = new Dictionary<string, Type[]>
    {
        { "SplashScene", new[] { typeof(SplashScene) } },
        { "InitScene", new[] { typeof(LauncherManager), typeof(Backend), typeof(EveryplayManager), typeof(EpisodeManager) } },
        { "MenuScene", new[] { typeof(CurtainPanel), typeof(MenuEvents), typeof(MenuSoundManager),
            typeof(UIManagerMenu), typeof(LevelNotification), typeof(TutorialShopManager), typeof(MenuInit),
            typeof(CloudHandle) } },
        { "PreloaderScene", new[] { typeof(Preloader) } },
        { "GameScene", new[] { typeof(SmoothCamera2D), typeof(GameInit), typeof(GameManager), typeof(GameSoundManager), typeof(UIManagerGame),
            typeof(RadarScript), typeof(GameEvents), typeof(GhostCarScript) } },
        { "SpinWheelScene", new[] { typeof(BackbuttonManager), typeof(SpinTimeManager), typeof(SpinSoundManager),
            typeof(SpinWheelSectorManager), typeof(SpinWheel), typeof(WatchAdButton) } },
        { "DailyScene", new[] { typeof(CurtainPanel), typeof(DailySoundManager), typeof(CannonPlayer) } },
        { "CutScene", new[] { typeof(CurtainPanel), typeof(CutSceneSoundManager), typeof(CutSceneManager),
            typeof(ButtonCutScene) } },
    };

    // The game's build list: Enums.Scene gives the first seven their indexes.
    public static readonly string[] BuildScenes = { "InitScene", "MenuScene", "PreloaderScene", "GameScene",
        "DailyScene", "CutScene", "SpinWheelScene", "SplashScene" };

    public static int Main(string[] args)
    {
        EngineHost.BuildScenes = BuildScenes;
        EngineHost.CreateScene = CreateScene;
        EngineHost.PlaceholderScenes = true;
        EngineHost.StartScene("InitScene");

        RunUntilSettled();

        // The player taps play on the start window, which asks for a level.
        Button play = EngineHost.Spawn<Button>("Play Button");
        play.gameObject.tag = "play_button";
        play.gameObject.AddComponent<SlideOut>();
        EngineHost.SendMessage(play.gameObject, "OnMouseUpAsButton");
        RunUntilSettled();

        EngineHost.Quit();
        return 0;
    }

    // Settled: no scene load for three seconds of game time, or a minute at most.
    static void RunUntilSettled()
    {
        string scene = Application.loadedLevelName;
        float quiet = 0;
        for (float t = 0; t < 60 && quiet < 3; t += 0.1f, quiet += 0.1f)
        {
            EngineHost.RunSeconds(0.1f);
            if (Application.loadedLevelName != scene) { scene = Application.loadedLevelName; quiet = 0; }
        }
        Debug.Log("Host: settled in " + Application.loadedLevelName);
    }

    public static void CreateScene(string name)
    {
        Debug.Log("Host: creating " + name);
        Type[] types;
        if (!Scenes.TryGetValue(name, out types)) return;
        foreach (Type type in types)
        {
            Component part = EngineHost.Spawn(type);
            // The game's camera is the scene's main camera.
            if (part is SmoothCamera2D) { part.gameObject.tag = "MainCamera"; part.gameObject.AddComponent<Camera>(); }
        }
    }
}
