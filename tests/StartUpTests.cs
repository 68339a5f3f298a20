using UnityEngine;
using Xunit;

public class StartUpTests : GameHost
{
    [Fact] // J1: the start as the example host plays it, twice over one save folder
    public void TheStartRunsFromInitSceneIntoTheFirstLevelAndTheNextStartLoadsTheSavedProfile()
    {
        Assert.Equal(0, Program.Main(new string[0]));
        Assert.Contains("Empty data from cloud", Log); // the launcher's cloud check
        Assert.Equal("GameScene", Application.loadedLevelName);
        Assert.Equal(PlayerProgression.Credits.ToString(), GameObject.Find("Coins Text").GetComponent<TextMesh>().text);
        Assert.Equal(1, PlayerPrefs.GetInt("NumOfStartUps"));
        Assert.Empty(EngineHost.Exceptions);

        Restart();
        Assert.Equal(0, Program.Main(new string[0]));
        Assert.Contains("BellariaUtils: loaded the saved player data", Log);
        Assert.Equal(2, PlayerPrefs.GetInt("NumOfStartUps"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact] // J1 with a menu scene whose file also holds a Backend
    public void AMenuSceneWithItsOwnBackendLeavesOnlyTheKeptOne()
    {
        EngineHost.PlaceholderScenes = true;
        EngineHost.CreateScene = name =>
        {
            Program.CreateScene(name);
            if (name == "MenuScene") EngineHost.Spawn<Backend>();
        };
        EngineHost.StartScene("InitScene");
        Backend kept = Object.FindObjectOfType<Backend>();
        EngineHost.RunSeconds(3);

        Assert.Same(kept, Assert.Single(Object.FindObjectsOfType<Backend>()));
    }

    [Fact]
    public void SplashLoadsTheMenuWhoseFirstRunMakesTheProfile()
    {
        EngineHost.CreateScene = Program.CreateScene;
        EngineHost.StartScene("SplashScene");
        Transform bar = Object.FindObjectOfType<SplashScene>().ProgressBar.transform;
        EngineHost.Frame();
        float shown = bar.localScale.x;
        EngineHost.Frame(); // the menu's load ends in this frame
        Assert.True(bar.localScale.x > shown); // the bar grows while the menu loads
        EngineHost.RunSeconds(1);

        Assert.Equal("MenuScene", Application.loadedLevelName);
        Assert.Null(Object.FindObjectOfType<SplashScene>());
        Assert.True(PlayerProgression.Initialized);
        Assert.Equal(5000, PlayerProgression.Credits);
    }
}
