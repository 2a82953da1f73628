/*
 * Checks the outfit a new save starts with and that the save survives a reload. The first test
 * reads the defaults from PlayerInfo and confirms that a MyData entry exists in ObscuredPrefs. The
 * second adds coins, calls Engine.Reset and reads the sum back.
 */
using UnityEngine;
using Xunit;

public class SaveDataTests : GameTest
{
    [Fact]
    public void FirstLaunchGrantsTheDefaultOutfitAndSavesIt()
    {
        PlayerInfo info = PlayerInfo.Instance;
        Assert.True(info.IsHaveCostume(ECostumeHead.Normal));
        Assert.True(info.IsHaveCostume(ECostumeClothes.Normal));
        Assert.True(info.IsHaveCostume(ECostumePants.Normal));
        Assert.True(info.IsHaveCostume(ECostumeHat.NONE));
        Assert.True(info.IsHaveCostume(ECostumeShield.DEFAULT));
        Assert.False(string.IsNullOrEmpty(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("MyData")));
    }

    [Fact]
    public void CoinsAddedAreReadBackByAFreshLoad()
    {
        // Taken as a baseline so the check does not depend on the starting balance.
        int before = PlayerInfo.Instance.myData.coin;
        PlayerInfo.Instance.AddCoin(1234);
        Engine.Reset();
        Assert.Equal(before + 1234, (int)PlayerInfo.Instance.myData.coin);
    }
}
