/*
 * Plays stage one and the stage select through GameHost commands, reading positions, flags and
 * counts from the singletons and text from the view dump. PlayStage loads scene 2 straight after
 * the menu. PlayToGameOver first writes an sdk.json with showAds false and points
 * GAME_SDK_SETTINGS at it, so no revive offer stops the path to the game-over panel. Engine.Reset
 * in mid-test restarts the engine over the same data folder, so what follows shows what was saved.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// A run in scene 2, driven as a player: stage select, controls, waves, hearts and game over, pause, tutorial.
public class GameTests : GameTest
{
    static PlayerController Hero => PlayerController.Instance;
    /// <summary>
    /// Read afresh on each use, so once a building is destroyed it names the next one in the list.
    /// </summary>
    static Building FirstBuilding => BuildingManager.Instance.spawnBuildingList[0];

    /// The first stage played as the editor does (load 2), until the hero has landed and the first building falls.
    static void PlayStage()
    {
        GameHost.Start();
        Run("wait 4", "load 2", "wait 2");
    }

    /// Stage one with no revive offered: two floors broken, then three buildings reach the hero (shielded off between).
    void PlayToGameOver()
    {
        string settings = Path.Combine(dataDir, "sdk.json");
        File.WriteAllText(settings, "{\"showAds\": false}");
        Environment.SetEnvironmentVariable("GAME_SDK_SETTINGS", settings);
        PlayStage();
        // Attacks until one floor is left, which is two floors broken; this gives the final score
        // of 20 at 10 points per floor.
        Run("wait 2.3");
        while (FirstBuilding.floorList.Count > 1) Run("key X");
        Run("wait 2", "hold ShieldButton 0.3", "wait 3", "hold ShieldButton 0.3", "wait 5");
    }

    [Fact]
    public void StageSelectOpensClearedStagesOnlyAndDropsTheHeroIntoTheFirstWave()
    {
        GameHost.Start();
        // Clearing stage 1 unlocks only the second stage's button; stage 3 is shown as locked.
        PlayerInfo.Instance.ClearStage(1);
        Run("wait 4", "click GameStartButton", "wait 0.5");
        string popup = GameHost.Show();
        Assert.Contains("Stage2Button", popup);
        Assert.Contains("Stage3Locked", popup);
        Assert.DoesNotContain("Stage3Button", popup);

        Run("click Stage2Button", "wait 3.3");
        string banner = GameHost.Show();
        Assert.Equal("Game", Engine.ActiveSceneName);
        Assert.Contains("StageTitle \"浅绿海洋\"", banner);
        // Stage two begins at wave 11, ten waves after stage one's first.
        Assert.Contains("Wave \"第 11 波\"", banner);
        Run("wait 2");
        // -2.9 is the ground height where the hero lands.
        Assert.Equal(-2.9f, Hero.transform.position.y, 3);
        // Exactly one building has spawned, and its name starts with one of stage two's building
        // kinds.
        Assert.Matches("^(Fish01|Fugu)", Assert.Single(BuildingManager.Instance.spawnBuildingList).name);
    }

    [Fact]
    public void AttacksByButtonAndKeyShowDamageAndCountComboScoreAndCoins()
    {
        PlayStage();
        int coins = PlayerInfo.Instance.myData.coin;
        // The 2.4 s wait brings the first building within reach, so the first click lands and sets
        // combo to 1.
        Run("wait 2.4", "click AttackButton");
        Assert.Equal(1, GameManager.Instance.combo);
        Assert.Contains("damageText(Clone)", GameHost.Show());
        Run("key X");
        Assert.Equal(2, GameManager.Instance.combo);
        while (FirstBuilding.floorList.Count == 3) Run("key X");
        Run("wait 0.3");

        // Buildings here start with 3 floors. For example, one floor broken gives Score 10 and 10
        // more coins.
        int broken = 3 - FirstBuilding.floorList.Count;
        string shown = GameHost.Show();
        Assert.Contains("ComboText \"x" + GameManager.Instance.combo + "\"", shown);
        Assert.Contains("Score \"" + 10 * broken + "\"", shown);
        Assert.Equal(coins + 10 * broken, (int)PlayerInfo.Instance.myData.coin);
    }

    [Fact]
    public void JumpLiftsTheHeroAndFillsTheJumpGaugeThenHeLands()
    {
        PlayStage();
        Run("key UpArrow", "wait 0.3");
        Assert.True(Hero.transform.position.y > 0);
        // One jump fills a third of the jump gauge, which holds three.
        Assert.Equal(1f / 3, UIGameManager.Instance.jumpSlideCustomButton.targetSlideImage.fillAmount, 3);
        Run("wait 2");
        Assert.False(Hero.character.isJump);
        Assert.Equal(-2.9f, Hero.transform.position.y, 3);
    }

    [Fact]
    public void LanesChangeByKeysSideButtonsAndSwipeWithinTheThreeLanes()
    {
        PlayStage();
        // Lanes are at -2.8, 0 and 2.8; the second left press from the middle finds no lane
        // further left and stops at -2.8.
        Run("key LeftArrow", "key LeftArrow", "wait 0.2");
        Assert.Equal(-2.8f, Hero.transform.position.x, 3);
        Run("click RightButton", "wait 0.2");
        Assert.Equal(0f, Hero.transform.position.x, 3);
        Run("drag SwipeArea 300 0", "wait 0.2");
        Assert.Equal(2.8f, Hero.transform.position.x, 3);
        Run("drag SwipeArea -300 0", "wait 0.2", "hold SwipeArea 0.2", "wait 0.2");   // a press without a drag moves nothing
        Assert.Equal(0f, Hero.transform.position.x, 3);
    }

    [Fact]
    public void ShieldBouncesTheBuildingBackWithoutLosingAHeart()
    {
        PlayStage();
        // Holding the shield as the building arrives gives it upward velocity, keeps all three
        // hearts and resets the combo to 0.
        Run("wait 2.6", "hold ShieldButton 1");
        Assert.True(FirstBuilding.rigidbody2D.velocity.y > 0);
        Assert.Contains("Heart3", GameHost.Show());
        Assert.Equal(0, GameManager.Instance.combo);
    }

    [Fact]
    public void BuildingsReachingTheHeroTakeHeartsAndTheLastShowsGameOverWithScoreAndCoinsSaved()
    {
        PlayToGameOver();
        string shown = GameHost.Show();
        Assert.True(GameManager.Instance.isGameOver);
        // Two floors at 10 points each give both the final score and the coins earned of 20.
        Assert.Contains("FinalScore \"20\"", shown);
        Assert.Contains("CoinsEarned \"+20\"", shown);
        Assert.DoesNotContain("Heart1", shown);

        // The reset reloads from the data folder, so these values prove the coins and best wave
        // were written.
        Engine.Reset();
        Assert.Equal(20, (int)PlayerInfo.Instance.myData.coin);
        Assert.Equal(1, (int)PlayerInfo.Instance.myData.myBestWave);
    }

    [Fact]
    public void AfterGameOverRestartPlaysAgainPauseStopsTimeSoundSwitchesAndHomeGoesToTheMenu()
    {
        PlayToGameOver();
        Run("click RestartButton", "wait 3");
        Assert.False(GameManager.Instance.isGameOver);
        Assert.Contains("Heart3", GameHost.Show());

        Run("click PauseButton");
        // The building's height is taken right after pausing; it must not change over the waited
        // second.
        float y = FirstBuilding.transform.position.y;
        Run("wait 1", "click SoundOffButton", "click MusicOffButton");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(y, FirstBuilding.transform.position.y);
        Assert.False(PlayerInfo.Instance.myData.isSoundOn);
        Assert.False(PlayerInfo.Instance.myData.isMusicOn);
        Assert.Contains("SoundOnButton", GameHost.Show());
        Run("click ResumeButton");
        Assert.Equal(1f, Time.timeScale);

        // Home from the pause menu returns to the MainUI scene.
        Run("click PauseButton", "click HomeButton", "wait 2");
        Assert.Equal("MainUI", Engine.ActiveSceneName);
    }

    [Fact]
    public void WavesRiseALevelEveryFourBuildingsShowingWaveAndProgressAndSavingTheBest()
    {
        PlayStage();
        // Attacks up to 1200 times, stopping as soon as the level reaches 2.
        for (int i = 0; i < 1200 && BuildingManager.Instance.BUILDINGLEVEL < 2; i++) Run("key X");
        Run("wait 0.3");
        string shown = GameHost.Show();
        Assert.Equal(2, BuildingManager.Instance.BUILDINGLEVEL);
        Assert.Contains("Wave \"第 2 波\"", shown);
        Assert.Contains("Progress fill=0.03", shown);
        // Resetting the engine shows that best wave 2 was saved.
        Engine.Reset();
        Assert.Equal(2, (int)PlayerInfo.Instance.myData.myBestWave);
    }

    [Fact]
    public void TutorialRunTeachesItsStepsAndPays2000Coins()
    {
        GameHost.Start();
        // The tutorial stops time at its first step; each Tutorial button click moves to the next
        // step in turn.
        Run("wait 4", "click TutorialStartButton", "wait 7.5");
        Assert.Equal(0f, Time.timeScale);
        Run("click Tutorial1Button", "wait 0.5", "click Tutorial2Button", "wait 0.3");
        for (int i = 0; i < 40; i++) Run("key X");
        Run("wait 3", "click Tutorial3Button", "wait 1.2", "click Tutorial4Button", "wait 1");
        Assert.Contains("TutorialCompleteButton", GameHost.Show());
        // The pay is 2000 coins on top of the run's score, starting from no coins in the fresh
        // folder.
        Assert.Equal(2000 + GameManager.Instance.SCORE, (int)PlayerInfo.Instance.myData.coin);
        Engine.Reset();
        Assert.True(PlayerInfo.Instance.myData.isShowTutorials);
    }

    [Fact]
    public void ABuildingOnTheHeroHurtsOnceHoldsHisLaneAndJumpUntilTheShieldLiftsIt()
    {
        PlayStage();
        // At 3.2 s the building rests on the hero: left and jump presses leave him in the middle
        // lane on the ground.
        Run("wait 3.2");
        Assert.True(Hero.character.isCrossBuilding);
        Assert.Contains("Blank3", GameHost.Show());
        Run("key LeftArrow", "key UpArrow", "wait 0.3");
        Assert.Equal(0f, Hero.transform.position.x, 3);
        Assert.Equal(-2.9f, Hero.transform.position.y, 3);

        // Four attacks break at least one floor, while the hero has lost one heart and still keeps
        // his position.
        for (int i = 0; i < 4; i++) Run("key X");
        Run("wait 1");
        Assert.True(FirstBuilding.floorList.Count < 3);
        Assert.Contains("Heart2", GameHost.Show());
        Assert.Contains("Blank3", GameHost.Show());

        // A short shield lifts the building and frees the hero.
        Run("hold ShieldButton 0.3");
        Assert.False(Hero.character.isCrossBuilding);
    }
}
