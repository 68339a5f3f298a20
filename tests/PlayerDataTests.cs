using System.IO;
using UnityEngine;
using Xunit;

public class PlayerDataTests : GameHost
{
    [Fact]
    public void FirstStartMakesTheBaseProfileAndAChangeOutlivesARestart()
    {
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

        Restart();
        BellariaUtils.InitGame();
        Assert.Equal(1234, PlayerProgression.Credits);
        Assert.Equal(3, PlayerProgression.Vehicles[0].TopSpeedUpgrades);
    }

    [Theory]
    [InlineData("")]
    [InlineData("{not json")]
    public void AnEmptyOrCorruptSaveGivesANewProfile(string content)
    {
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "playerdata.dat"), content);
        BellariaUtils.InitGame();
        Assert.Equal(5000, PlayerProgression.Credits);
    }
}
