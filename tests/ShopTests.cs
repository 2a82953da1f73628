/*
 * Exercises the shop page: free ad rewards and their cool-downs, the remote switches that hide
 * rows, the store popup, and unpaid versus paid purchases. OpenShop starts the game, waits, opens
 * the shop and then runs the caller's commands, so each call is a fresh start that shows only what
 * was saved. Tests read MyData balances, the ad log in SJ and the GameHost.Show dump. The paid
 * test sets SJ.TestOnlyPaid and clears it in finally, so other tests still run with purchases
 * unpaid.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
    static void OpenShop(params string[] then)
    {
        GameHost.Start();
        foreach (string c in new[] { "wait 4", "click ShopButton", "wait 1" }) GameHost.Execute(c);
        foreach (string c in then) GameHost.Execute(c);
    }

    static MyData Data => PlayerInfo.Instance.myData;

    [Fact]
    public void FreeDiamondAdGivesTenDiamondsThenItsButtonComesBackWhenTheCoolDownReadsZero()
    {
        OpenShop("click FreeDiamondButton");
        // The last entry of the ad log is the slot just watched.
        Assert.Equal("73", SJ.Instance.WatchedAds[SJ.Instance.WatchedAds.Count - 1]);
        Assert.Equal(10, (int)Data.crystal);
        // The cool-down reads 00:01 or 00:02 depending on timing, so the pattern allows either.
        Assert.Matches("FreeDiamondCoolTime \"00:0[12]\"", GameHost.Show());
        Assert.DoesNotContain("FreeDiamondButton", GameHost.Show());
        // Real time, not game time, passes 2.1 seconds so the cool-down reaches zero; the short
        // wait then lets the page swap the timer back to the button.
        Thread.Sleep(2100);
        GameHost.Execute("wait 0.1");
        Assert.Contains("FreeDiamondButton", GameHost.Show());
        Assert.DoesNotContain("FreeDiamondCoolTime", GameHost.Show());
    }

    [Fact]
    public void AnAdCoolDownIsStillRunningAfterARestart()
    {
        OpenShop("click FreeExpensiveGoldBoxButton", "wait 1");
        OpenShop();
        // The restart follows right after the ad, so the cool-down has run a few seconds at most
        // and reads 30:0x or 29:5x. The plain gold box has its own timer and is still offered.
        Assert.Matches("FreeExpensiveGoldBoxCoolTime \"(30:0.|29:5.)\"", GameHost.Show());
        Assert.DoesNotContain("FreeExpensiveGoldBoxButton", GameHost.Show());
        Assert.Contains("FreeGoldBoxButton", GameHost.Show());
    }

    [Fact]
    public void AdRowsAndPaidRowsFollowTheRemoteSwitches()
    {
        OpenShop();
        // The leading spaces and the newline match the Ads row header by its place in the dump.
        Assert.Contains("      Ads\n", GameHost.Show());
        Assert.Contains("PayGift1", GameHost.Show());
        string settings = Path.Combine(dataDir, "sdk.json");
        // The settings are rewritten with showAds false plus a flags map and picked up on the next
        // wait; every ad and paid row listed below disappears while the coin rows stay.
        File.WriteAllText(settings, "{\"showAds\": false, \"flags\": {\"all\": 1}}");
        Environment.SetEnvironmentVariable("GAME_SDK_SETTINGS", settings);
        GameHost.Execute("wait 0.1");
        string shown = GameHost.Show();
        foreach (string row in new[] { "Ads\n", "AdsLine", "PayGift1", "PayGift2", "Diamond1", "Diamond2", "DiamondLine" })
            Assert.DoesNotContain(row, shown);
        Assert.Contains("GoldSmallButton", shown);
    }

    [Fact]
    public void TheStorePopupShowsTheBundleAndOnlyItsBuyButtonGivesIt()
    {
        OpenShop("click GoldSmallButton");
        Assert.Contains("Name \"Coin Pouch\"", GameHost.Show());
        // Closing the Coin Pouch popup must grant nothing before the large bundle is bought.
        GameHost.Execute("click CloseButton");
        Assert.DoesNotContain("StorePopup", GameHost.Show());
        GameHost.Execute("click GoldLargeButton");
        Assert.Contains("Content \"600,000 coins and 1,000 diamonds\"", GameHost.Show());
        GameHost.Execute("click BuyButton");
        // The 3-second wait lets the purchase finish before the balances are read.
        GameHost.Execute("wait 3");
        Assert.Equal(600000, (int)Data.coin);
        Assert.Equal(1000, (int)Data.crystal);
        Assert.Contains("Coin \"600,000\"", GameHost.Show());
        Assert.DoesNotContain("StorePopup", GameHost.Show());
    }

    [Fact]
    public void UnpaidPurchasesGrantNothing()
    {
        // Sets UIMainManager's private static isShowOpen to false by reflection before the start;
        // the paid test does the same.
        typeof(UIMainManager).GetField("isShowOpen", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        OpenShop("click GiftBuyButton", "click DiamondLarge3Button", "click RoyalPackButton", "click BuyButton",
            "click NoAdsButton", "click CoinDoubleButton", "wait 3");
        Assert.Equal(0, (int)Data.crystal);
        Assert.Equal(0, (int)Data.coin);
        // Without TestOnlyPaid, none of the six clicks changes a balance or a flag, and the Royal
        // pack stays on sale.
        Assert.False(Data.isRemoveADS || Data.isDoubleCoin || PlayerInfo.Instance.IsBoughtPackge(EStorePack.ROYAL));
        Assert.Contains("RoyalPackButton", GameHost.Show());
        Assert.DoesNotContain("GiftPanel", GameHost.Show());
    }

    [Fact]
    public void PaidPurchasesGrantAndADailyPackIsSoldOutUntilTomorrow()
    {
        SJ.TestOnlyPaid = true;
        try
        {
            typeof(UIMainManager).GetField("isShowOpen", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
            OpenShop("click GiftBuyButton", "click DiamondSmallButton", "click RoyalPackButton", "click BuyButton", "wait 3");
            // Gift, small diamond pack and royal pack together add 3000 + 250 + 250 = 3500
            // diamonds and 100000 coins.
            Assert.Equal(3000 + 250 + 250, (int)Data.crystal);
            Assert.Equal(100000, (int)Data.coin);
            Assert.Contains("RoyalPackSoldOut", GameHost.Show());
            // Backdating the saved day of year for ROYAL to yesterday makes the next start offer
            // the daily pack again.
            PlayerPrefs.SetInt("NowDayYear_ROYAL", DateTime.Now.AddDays(-1).DayOfYear);
            OpenShop();
            Assert.Contains("RoyalPackButton", GameHost.Show());

            GameHost.Execute("click NoAdsButton");
            Assert.False(Data.isRemoveADS);
            // The click alone grants nothing, so the purchases are completed by calling pay with
            // the success handler and each product id.
            SJ.Instance.pay("@IAPManager", "Success_handlePurchaseSuccess", "royalblade_no_ads");
            SJ.Instance.pay("@IAPManager", "Success_handlePurchaseSuccess", "royalblade_coin_double");
            // After a restart both one-time items show as sold out from the saved flags.
            OpenShop();
            Assert.True(Data.isRemoveADS && Data.isDoubleCoin);
            Assert.Contains("NoAdsSoldOut", GameHost.Show());
            Assert.Contains("CoinDoubleSoldOut", GameHost.Show());
        }
        finally { SJ.TestOnlyPaid = false; }
    }

    [Fact]
    public void RestoreShowsItsLoadingForASecond()
    {
        // The loading panel is up right after the click and gone after 1.1 seconds.
        OpenShop("click RestoreButton");
        Assert.Contains("InappLoading", GameHost.Show());
        GameHost.Execute("wait 1.1");
        Assert.DoesNotContain("InappLoading", GameHost.Show());
    }
}
