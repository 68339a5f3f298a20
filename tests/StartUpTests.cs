using UnityEngine;
using Xunit;

public class StartUpTests : GameHost
{
    [Fact]
    public void SplashLoadsTheMenuWhoseFirstRunMakesTheProfile()
    {
        EngineHost.CreateScene = Program.CreateScene;
        EngineHost.StartScene("SplashScene");
        EngineHost.RunSeconds(1);

        Assert.Equal("MenuScene", Application.loadedLevelName);
        Assert.Null(Object.FindObjectOfType<SplashScene>());
        Assert.True(PlayerProgression.Initialized);
        Assert.Equal(5000, PlayerProgression.Credits);
    }
}
