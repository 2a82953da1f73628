/*
 * Boots to the main menu and checks its pages, popups, music, settings and links through clicks,
 * drags and the view dump. Boot may be called twice in a test; the second start runs over the same
 * data folder, so it shows what the first run saved. Some tests write MyData and call SaveData
 * before booting to start from a chosen state. Others write an sdk.json and set GAME_SDK_SETTINGS
 * to change what the boot reads.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

public class MainMenuTests : GameTest
{
    static MyData Data => PlayerInfo.Instance.myData;

    static string Boot(params string[] then)
    {
        GameHost.Start();
        return Run(new[] { "wait 4" }.Concat(then).ToArray());
    }

    /// <summary>
    /// Name of the clip on the first playing AudioSource under the BGM manager, or null when none
    /// plays; it tells which track a page is using.
    /// </summary>
    static string Music() => BGMManager.Instance.GetComponentsInChildren<AudioSource>().FirstOrDefault(s => s.isPlaying)?.clip.name;

    [Fact]
    public void BottomButtonsAndSwipesMoveThePagesAndCrossFadeTheMusic()
    {
        Boot("click ShopButton", "wait 1");
        Assert.Contains("Title \"Shop\"", GameHost.Show());
        Assert.Contains("ShopButtonOn", GameHost.Show());
        Assert.Equal("rpg_16_loop", Music());
        // A 400 drag to the right turns one page, from the shop to the pet page; back on the main
        // page, the music crosses back to the menu track.
        Run("drag Canvas 400 0", "wait 1");
        Assert.Contains("    PetPage\n", GameHost.Show());
        Assert.Contains("Title \"Pet\"", GameHost.Show());
        Run("click MainButton", "wait 1");
        Assert.Contains("Title \"Main\"", GameHost.Show());
        Assert.Equal("promotion_001", Music());
    }

    [Fact]
    public void AShortSwipeASwipePastTheLastPageAndASwipeUnderAPopupKeepThePage()
    {
        // A 30 drag is too short to turn the page; -400 from the shop goes past the last page in
        // that direction; with the settings popup open, a drag keeps the main page.
        Boot("click ShopButton", "wait 1", "drag Canvas 30 0", "wait 1");
        Assert.Contains("Title \"Shop\"", GameHost.Show());
        Run("drag Canvas -400 0", "wait 1");
        Assert.Contains("Title \"Shop\"", GameHost.Show());
        Run("click MainButton", "wait 1", "click SettingButton", "wait 1", "drag Canvas 400 0", "wait 1");
        Assert.Contains("Title \"Main\"", GameHost.Show());
    }

    [Fact]
    public void SoundAndMusicSwitchedOffStayOffAfterARestart()
    {
        Boot("click SettingButton", "wait 1", "click SoundOffButton", "click MusicOffButton");
        Assert.True(AudioManager.Instance.sfxOff);
        Assert.Null(Music());
        // The second boot reads the off switches back from the saved data, so sound effects stay
        // off, no music plays and the settings offer the On buttons.
        Boot("click SettingButton", "wait 1");
        Assert.False(Data.isSoundOn);
        Assert.True(AudioManager.Instance.sfxOff);
        Assert.Null(Music());
        Assert.Contains("SoundOnButton", GameHost.Show());
        Assert.DoesNotContain("SoundOffButton", GameHost.Show());
        Run("click MusicOnButton", "click SoundOnButton");
        Assert.Equal("promotion_001", Music());
        Assert.False(AudioManager.Instance.sfxOff);
    }

    [Fact]
    public void SettingsShowLeaderboardAchievementsCreditsAndThePrivacyWindow()
    {
        string printed = Boot("click SettingButton", "wait 1", "click LeaderboardButton", "click AchievementButton",
            "click PrivacyButton", "click CreditButton");
        Assert.Contains("Social: leaderboard shown", printed);
        Assert.Contains("Social: achievements shown", printed);
        Assert.Contains("CrossPromotion.showPrivacyWindow(False)", printed);
        Assert.Contains("Credit\n", GameHost.Show());
        Run("click CreditCloseButton", "click SettingCloseButton");
        Assert.DoesNotContain("SettingPopup", GameHost.Show());
    }

    [Fact]
    public void ScoresAndAchievementsReachTheSocialPlatform()
    {
        Social.Scores.Clear();
        Social.Progress.Clear();
        Boot();
        // Reporting 12.5 with 1 arrives on the leaderboard as the integer 125.
        SocialPlatformManager.Instance.LeaderBoardReport(12.5f, 1);
        SocialPlatformManager.Instance.WaveClearAchievementCheck(2);
        SocialPlatformManager.Instance.WaveClearAchievementCheck(5);
        Assert.Equal(125, Social.Scores[SocialPlatformManager.BEST_SCORE_LEADER_BOARD]);
        Assert.Equal(100, Social.Progress[SocialPlatformManager.ACHIEVEMENT_WAVE20_CLEAR]);
        // Of the two wave checks, only one records progress: the WAVE20 entry at 100, the single
        // entry in the dictionary.
        Assert.Single(Social.Progress);
    }

    [Fact]
    public void LinksOpenTheirAddressesAndRateUsShowsOnceAfterFivePlays()
    {
        // Five plays saved before the boot make the rate-us popup appear; once answered, the next
        // boot doesn't show it.
        Data.gamePlayCount = 5;
        PlayerInfo.Instance.SaveData();
        Boot();
        Assert.Contains("RateUsPopup", GameHost.Show());
        string printed = Run("click RateUsYesButton", "click FacebookButton", "click YoutubeButton", "click SettingButton", "wait 1",
            "click PrivacyPolicyButton");
        Assert.Contains("OpenURL: market://details?id=com.example.royalblade", printed);
        Assert.Contains("OpenURL: http://privacy.example/privacyPolicy", printed);
        Assert.Contains("OpenURL: https://www.facebook.com/gamestudio.example", printed);
        Assert.Contains("OpenURL: https://www.youtube.com/channel/CHANNEL_ID", printed);
        Boot();
        Assert.DoesNotContain("RateUsPopup", GameHost.Show());
    }

    [Fact]
    public void EscapeQuitsThroughTheSdkExitDialog()
    {
        GameHost.Start();
        Run("wait 4", "click GameStartButton", "wait 0.5");
        // With the stage select open, Escape closes it (its back-button action) and the game goes on.
        Assert.True(GameHost.Execute("key Escape"));
        Assert.False(Engine.QuitRequested);
        Assert.DoesNotContain("GameStartPopup", GameHost.Show());
        // Console output is swallowed around the second Escape, which goes through the exit
        // dialog; Execute then returns false and the engine has a quit request.
        TextWriter old = Console.Out;
        Console.SetOut(new StringWriter());
        bool goesOn = GameHost.Execute("key Escape");
        Console.SetOut(old);
        Assert.False(goesOn);
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void EveryKeyTheCodeAsksForIsInTheStringsTable()
    {
        Boot();
        Assert.Contains("Title \"Main\"", GameHost.Show());
        // Every weaponName, name and content value in the json tables under Resources/Data is
        // added to the fixed keys.
        string dir = Path.Combine(AppContext.BaseDirectory, "Resources", "Data");
        var keys = new[] { "LEFT", "notEnoughDiamond", "notEnoughMoney", "royalpower", "atk", "main", "weapon", "shop", "pet", "costume",
            "diamond", "lock", "nohavepet", "common", "epic", "unique", "legendary" }
            .Concat(Directory.GetFiles(dir, "*.json").SelectMany(f => JsonNode.Parse(File.ReadAllText(f)).AsArray())
                .SelectMany(row => new[] { "weaponName", "name", "content" }.Select(k => (string)row[k]).Where(k => k != null)));
        // A key whose translation comes back equal to itself counts as missing from the strings
        // table.
        Assert.Empty(keys.Where(k => LanguageManager.instance.translate(k) == k));
    }

    [Fact]
    public void ExtraDataShowsTheHowToGetPanelAndSetsTheFacebookAddressOnlyWithTheSettingsFile()
    {
        Boot();
        // Without a settings file, the boot shows no HowToGet panel.
        Assert.DoesNotContain("HowToGet", GameHost.Show());
        string settings = Path.Combine(dataDir, "sdk.json");
        File.WriteAllText(settings, "{\"showAds\": false, \"extraData\": {\"how\": 1, \"facebook\": \"https://facebook.example/royal\"}}");
        Environment.SetEnvironmentVariable("GAME_SDK_SETTINGS", settings);
        Boot();
        Assert.Contains("HowToGet", GameHost.Show());
        Assert.Equal("https://facebook.example/royal", PlayerInfo.Instance.facebookURL);
        // The main page's and the game-over panel's Facebook buttons open that address.
        Assert.Contains("OpenURL: https://facebook.example/royal", Run("click FacebookButton"));
        // Loads the game and loses on fixed timings, with two short shield holds, to reach the
        // game-over panel and its Facebook button.
        Run("load 2", "wait 6.3", "hold ShieldButton 0.3", "wait 3", "hold ShieldButton 0.3", "wait 5");
        Assert.Contains("OpenURL: https://facebook.example/royal", Run("click FacebookButton"));
    }

    [Fact]
    public void TheHiddenLogoBonusGivesItsDiamondsOnceAndNeverAgain()
    {
        Boot();
        Run("click Logo", "wait 1.5", "click Logo", "wait 1.5");   // taps shorter than the hold leave the logo in place
        Assert.DoesNotContain("HiddenButton", GameHost.Show());
        // A 0.6 s hold followed by a 50 drag doesn't reveal the button; the same hold with a 200
        // drag does.
        Run("holddrag Logo 0.6 0 50", "wait 1.5");
        Assert.DoesNotContain("HiddenButton", GameHost.Show());
        Run("holddrag Logo 0.6 0 200", "wait 1.5");
        Run("click HiddenButton", "wait 0.5");
        Assert.Contains("GetItemIcon(Clone)", GameHost.Show());
        Run("wait 3");
        // Diamonds start at 0 in the fresh folder, so 111 is the bonus alone, and the icon is gone
        // after 3 s.
        Assert.Contains("Diamond \"111\"", GameHost.Show());
        Assert.DoesNotContain("GetItemIcon(Clone)", GameHost.Show());
        // Once claimed, the bonus doesn't return, neither in this run nor after a reboot over the
        // saved data.
        Run("holddrag Logo 0.6 0 200", "wait 1.5");
        Assert.DoesNotContain("HiddenButton", GameHost.Show());
        Boot();
        Run("holddrag Logo 0.6 0 200", "wait 1.5");
        Assert.DoesNotContain("HiddenButton", GameHost.Show());
        Assert.Equal(111, (int)Data.crystal);
    }

    [Fact]
    public void FirstRunTutorialStartsTheTutorialStage()
    {
        Boot();
        Assert.Contains("TutorialStartButton", GameHost.Show());
        Run("click TutorialStartButton", "wait 3");
        // The tutorial button sets selectStageNum to -1 and loads scene index 2.
        Assert.Equal(-1, PlayerInfo.Instance.selectStageNum);
        Assert.Equal(2, Engine.ActiveSceneIndex);
    }

    [Fact]
    public void AfterTheTutorialStageTheMenuLeadsToTheShopThenToTheInventory()
    {
        // The flags are saved before booting, so the menu starts at the go-to-shop step instead of
        // the first tutorial.
        Data.isShowTutorials = true;
        Data.isShowSecondTutorialsGoShop = true;
        PlayerInfo.Instance.SaveData();
        Boot();
        Assert.DoesNotContain("TutorialStartButton", GameHost.Show());
        Run("click TutorialGoShopButton", "wait 1");
        Assert.Contains("Title \"Shop\"", GameHost.Show());
        Assert.Contains("TutorialGacha", GameHost.Show());
        Assert.DoesNotContain("TutorialGoShop", GameHost.Show());
        Assert.True(Data.isShowSecondTutorialsGacha);
        // The gacha flag is cleared and the inventory flag set and saved, so the next boot starts
        // at the go-to-inventory step.
        Data.isShowSecondTutorialsGacha = false;
        Data.isShowSecondTutorialsGoInventory = true;
        PlayerInfo.Instance.SaveData();
        Boot("click TutorialGoInventoryButton", "wait 1");
        Assert.Contains("Title \"Weapon\"", GameHost.Show());
        Assert.Contains("TutorialUpgrade", GameHost.Show());
        Assert.True(Data.isShowSecondTutorialsUpgrade);
    }
}
