/*
 * Boots with 1234 saved coins and checks that the main menu scene shows them as "1,234".
 */
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
    [Fact]
    public void BootReachesTheMainMenuShowingTheSavedCoins()
    {
        PlayerInfo.Instance.AddCoin(1234);
        GameHost.Start();
        GameHost.Execute("wait 4");
        Assert.Equal("MainUI", Engine.ActiveSceneName);
        Assert.Contains("Coin \"1,234\"", GameHost.Show());
    }
}
