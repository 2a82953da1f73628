/*
 * Plays scene 2 through GameHost commands and reads the results from the game's singletons, the
 * view dump and the Social stub's dictionaries. Helpers bring a run to a known point. PlayStage
 * starts stage one with a chosen weapon or pet, FireSkill fills the gauge and slides the attack
 * button, Boss jumps to a stage's boss wave by setting BuildingManager's level and private break
 * count, and Die loses every heart. Each test then moves time on with wait, key, hold and drag
 * commands and checks state at fixed moments. Because of this, the command timings are tied to the
 * game's own timings.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// Scene 2 beyond the plain run: weapon skills and the slash, pets in play, the stage bosses and the
/// stage and game clear, the game over's ad coins, revive and leaderboard.
public class GameSkillTests : GameTest
{
    static PlayerController Hero => PlayerController.Instance;
    static BuildingManager Manager => BuildingManager.Instance;
    static string Shown => GameHost.Show();
    /// <summary>
    /// Counts how many of Heart1 to Heart4 GameHost.Find locates; four is reached only with a pet's
    /// bonus heart, as in the Pegasus test.
    /// </summary>
    static int Hearts => Enumerable.Range(1, 4).Count(i => GameHost.Find("Heart" + i) != null);

    /// Boots, equips the weapon through the weapon page (when given) and plays stage one.
    static void PlayStage(EWeapon weapon = EWeapon.SWORD_01)
    {
        GameHost.Start();
        Run("wait 4");
        // The default weapon needs no equipping, so only other weapons go through the weapon page;
        // the weapon is added to the inventory first so the page lists it.
        if (weapon != EWeapon.SWORD_01)
        {
            InventoryManager.Instance.AddNewWeapon(weapon, 1);
            Run("click WeaponButton", "wait 1", "click Weapon " + weapon, "click EquipButton", "click MainButton", "wait 1");
        }
        // Loads scene 2 directly, skipping the stage select, so stage one is played.
        Run("load 2", "wait 4.4");
    }

    /// Boots with the pet owned, equips it through the pet page and plays stage one.
    static void PlayStage(EPet pet)
    {
        GameHost.Start();
        // The pet is granted after the engine starts but before the pet page is opened, so the
        // page can list it.
        PlayerInfo.Instance.GetPet(pet);
        Run("wait 4", "click PetButton", "wait 1", "click Pet " + pet, "click MainButton", "wait 1", "load 2", "wait 4.4");
    }

    /// Attacks until the skill gauge is full, waits for a building above the hero, slides the attack button up.
    static Building FireSkill()
    {
        while (Hero.myWeapon.SKILLGAUGERATIO < 1) Run("key X");
        while (Manager.spawnBuildingList.Count == 0 || Manager.spawnBuildingList[0].transform.position.y > 1) Run("wait 0.1");
        // The first building is taken only once it has fallen to y of 1 or below, so the skill
        // fired next has it within reach; callers keep this reference to check it later, even
        // after it is destroyed.
        Building building = Manager.spawnBuildingList[0];
        // Sliding the attack button 300 up is the gesture that fires the weapon skill once the
        // gauge is full.
        Run("drag AttackButton 0 300");
        return building;
    }

    /// Stage `stage` (0 = forest) from the stage select, its level set to the ninth with three waves
    /// broken (BuildingManager's own state), so the next wave raises it to the tenth: the boss's.
    static Building Boss(int stage)
    {
        GameHost.Start();
        Run("wait 4");
        // Clearing every stage up to `stage` unlocks the button clicked next; for example, Boss(3)
        // clears stages 1 to 3 and clicks Stage4Button.
        for (int i = 1; i <= stage; i++) PlayerInfo.Instance.ClearStage(i);
        Run("click GameStartButton", "wait 0.5", "click Stage" + (stage + 1) + "Button");
        while (Engine.ActiveSceneName != "Game") Run("wait 0.1");
        // Level stage × 10 + 9 is the stage's ninth. For example, Boss(0) sets 9, which the next
        // wave lifts to 10, as the rose test asserts; Boss(1) sets 19, which becomes 20.
        Manager.SetBuildingLevel(stage * 10 + 9);
        // The field is private, so reflection sets it. Levels rise every four buildings (see
        // GameTests), so at 3 the next building brings the raise.
        typeof(BuildingManager).GetField("breakBuildingCount", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Manager, 3);
        // Five seconds lets the raised level's boss spawn and become spawnBuildingList[0].
        Run("wait 5");
        Building boss = Manager.spawnBuildingList[0];
        // SetHp(40, 100) gives every boss test the same first-floor hp, whatever the stage's
        // level.
        boss.floorList[0].SetHp(40, 100);
        return boss;
    }

    /// Hits until the boss is hit once more (it is within reach), then waits a little.
    static void HitOnce(Building boss)
    {
        // The hp is kept before hitting. The loop below ends on the first hit that changes it, or
        // when the floor list empties as the boss is broken.
        BigInteger hp = boss.floorList[0].nowHp;
        while (boss.floorList.Count > 0 && boss.floorList[0].nowHp == hp) Run("key X");
    }

    /// <summary>
    /// Relies on the engine's Object equality, which treats a destroyed object as null, so attacks
    /// continue until the boss object is gone.
    /// </summary>
    static void KillBoss(Building boss)
    {
        while (boss != null) Run("key X", "wait 0.1");
    }

    /// Stage one until the last heart is lost: two floors broken, then the buildings reach the hero.
    static void Die()
    {
        // The commands run on fixed times after the stage loads: four attacks, two short shield
        // holds and the waits between them leave the buildings to reach the hero until no heart is
        // left.
        GameHost.Start();
        Run("wait 4", "load 2", "wait 4.3", "key X", "key X", "key X", "key X", "wait 2", "hold ShieldButton 0.3", "wait 3", "hold ShieldButton 0.3", "wait 5");
    }

    [Fact]
    public void HitsFillTheGaugeAndTheCriticalBuffFreezesTimeStrikesTheFloorsThenTriplesTheDamage()
    {
        PlayStage();
        Run("wait 0.6", "key X");
        // The gauge fill is combo × 1.5 / 60, compared to four decimals; for example, combo 1
        // gives 0.025.
        Assert.Equal(GameManager.Instance.combo * 1.5f / 60, GameHost.Find("AttackButton").transform.Find("SlideFill").GetComponent<UnityEngine.UI.Image>().fillAmount, 4);

        Building building = FireSkill();
        int floors = building.floorList.Count;
        // The skill's phases are checked at fixed offsets: at 0.05 s a white flash, at 1.2 s a
        // black background with time stopped and a TouchBlock over input.
        Run("wait 0.05");
        Assert.Contains("\n  WhiteBG\n", Shown);
        Run("wait 1.15");
        Assert.Contains("\n  BlackBG\n", Shown);
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("TouchBlock", Shown);
        // The building may already have been destroyed by the strike, so null also passes;
        // otherwise it must have fewer floors than before.
        Assert.True(building == null || building.floorList.Count < floors);

        // After 0.4 s more, time runs again, input is unblocked and the weapon is in critical
        // mode.
        Run("wait 0.4");
        Assert.Equal(1f, Time.timeScale);
        Assert.DoesNotContain("TouchBlock", Shown);
        Assert.True(Hero.myWeapon.isCriticalMode);
        Run("wait 1");
        // Up to 90 attacks are made until a bonus damage text appears in the dump.
        for (int i = 0; i < 90 && !Shown.Contains("damageBonusText"); i++) Run("key X");
        // The number is cut out between the quote after `damageBonusText(Clone) ` and the next
        // quote; any value from 24 to 33 passes.
        Assert.InRange(int.Parse(Shown.Split("damageBonusText(Clone) \"")[1].Split('"')[0]), 24, 33);
        Run("wait 3");
        Assert.False(Hero.myWeapon.isCriticalMode);
    }

    [Fact]
    public void GiganticWidensTheReachAndAddsHalfTheDamageForThreeSeconds()
    {
        PlayStage(EWeapon.AXE_01);
        FireSkill();
        Run("wait 1.6");
        Assert.True(Hero.myWeapon.IsDragonMode);
        // With the axe, the reach of 4.8 gains 5.6 while dragon mode lasts, then falls back to 4.8
        // after three more seconds.
        Assert.Equal(4.8f + 5.6f, Hero.attackRange, 3);
        Assert.Equal(1f, Time.timeScale);
        Run("wait 3");
        Assert.False(Hero.myWeapon.IsDragonMode);
        Assert.Equal(4.8f, Hero.attackRange, 3);
    }

    [Fact]
    public void OnePunchBreaksTheFloorAboveWhileTimeStandsAndThrowsTheHeroUp()
    {
        PlayStage(EWeapon.SPEAR_01);
        Building building = FireSkill();
        // The floor above is kept before the skill lands; `floor == null` holds once the engine
        // has destroyed it.
        Floor floor = building.floorList[0];
        Run("wait 2");
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("AxeMan01Src(Clone)", Shown);
        Run("wait 2");
        Assert.True(floor == null);
        Assert.Equal(1f, Time.timeScale);
        // -2.9 is the hero's ground height (see GameTests), so any y above it shows he was thrown
        // up.
        Assert.True(Hero.transform.position.y > -2.9f);
    }

    [Fact]
    public void FlameSpellHitsEveryFloorOfTheBuildingsAgainAndAgain()
    {
        PlayStage(EWeapon.STICK_01);
        Building building = FireSkill();
        Run("wait 3");
        Assert.Contains("MagicCircle(Clone)", Shown);
        // Three seconds after the spell, every floor still in the first building has less than its
        // maximum hp.
        Assert.All(building.floorList, f => Assert.True(f.nowHp < f.maxHp));
        Run("wait 4");
        Assert.Equal(1f, Time.timeScale);
        Assert.DoesNotContain("TouchBlock", Shown);
    }

    [Fact]
    public void ThreeJumpsArmTheSlideAndTheSlashSpendsItsDamageOnTheFloorsItMeets()
    {
        PlayStage();
        // Each round jumps once, attacks 30 times and waits a second; rounds repeat until three
        // jump charges are stored, however many that takes.
        while (Hero.jumpGauge < 3)
        {
            Run("key UpArrow");
            for (int i = 0; i < 30; i++) Run("key X");
            Run("wait 1");
        }
        Assert.True(UIGameManager.Instance.jumpSlideCustomButton.isSlideSkill);
        int score = GameManager.Instance.SCORE;
        // Sliding the jump button up spends the charges on a slash: an 80 damage text appears and
        // the jump gauge drops to 0.
        Run("drag JumpButton 0 300", "wait 0.2");
        Assert.Contains("damageText(Clone) \"80\"", Shown);
        Assert.Equal(0, Hero.jumpGauge);
        Run("wait 0.5");
        // Floors score 10 each (see GameTests), so a rise of at least 20 means the slash broke two
        // floors or more.
        Assert.True(GameManager.Instance.SCORE >= score + 20);
    }

    [Fact]
    public void PegasusGivesItsExtraHitCriticalsBonusHeartAndWings()
    {
        PlayStage(EPet.PEGASUS);
        // The pet is spawned under PetSpawner, and the hero gains a Wing object and a fourth
        // heart.
        Assert.Contains("PetSpawner\n    PEGASUS(Clone)", Shown);
        Assert.Contains("    Wing\n", Shown);
        Assert.Equal(4, Hearts);
        for (int i = 0; i < 30 && !Shown.Contains("damageBonusText"); i++) Run("key X");
        Assert.Contains("damageBonusText(Clone)", Shown);
        // A second loop of up to 30 attacks looks for the pet's critical damage text separately
        // from the bonus text.
        for (int i = 0; i < 30 && !Shown.Contains("damageCriticalText"); i++) Run("key X");
        Assert.Contains("damageCriticalText(Clone)", Shown);

        PlayerInfo.Instance.myData.myPet = EPet.CAT;   // a pet without the bonus heart
        // Refreshing the spawner after the saved pet changes must drop the bonus heart at once,
        // during the stage.
        GameHost.Find("PetSpawner").GetComponent<PetSpawner>().Refresh();
        Assert.Equal(0, Hero.petBonusHeart);
    }

    [Fact]
    public void AngelCatShortensTheShieldCoolTimeAndAddsThirtyPercentGold()
    {
        PlayStage(EPet.ANGELCAT);
        Assert.DoesNotContain("Wing\n", Shown);
        // A 0.1 s shield followed by 1.1 s: the CoolTime object is already gone, so this pet's
        // cool time ends within that span.
        Run("hold ShieldButton 0.1", "wait 1.1");
        Assert.Null(GameHost.Find("CoolTime"));
        while (!Shown.Contains("CoinText")) Run("key X");
        // A floor pays 10 coins in a plain run (see GameTests); thirty percent more gives 10 × 1.3
        // = 13.
        Assert.Contains("CoinText(Clone) \"+13\"", Shown);
    }

    [Fact]
    public void RoseBossSendsVinesAfterWarningsAndItsDeathPaysClearsTheStageAndMovesToTheSea()
    {
        // The progress dictionary is cleared first, so only this run's achievement can be found.
        Social.Progress.Clear();
        Building boss = Boss(0);
        Assert.IsType<BuildingRoseBoss>(boss);
        // Boss(0) set level 9, and the next wave raised it to 10, where the rose boss appears.
        Assert.Equal(10, Manager.BUILDINGLEVEL);
        HitOnce(boss);
        Run("wait 0.3");
        // Warning markers are counted as dump lines equal to exactly WarningObj(Clone); three are
        // shown before the vines.
        Assert.Equal(3, Shown.Split('\n').Count(l => l == "WarningObj(Clone)"));
        int hearts = Hearts;
        Run("wait 1.8");
        Assert.Contains("Vine(Clone)", Shown);
        Assert.Equal(hearts - 1, Hearts);

        KillBoss(boss);
        // Crystals start at 0 in the fresh data folder, so the count is the boss's reward,
        // accepted from 25 to 34.
        Assert.InRange((int)PlayerInfo.Instance.myData.crystal, 25, 34);
        Assert.True(PlayerInfo.Instance.IsClearStage(1));
        Assert.Equal(100, Social.Progress[SocialPlatformManager.ACHIEVEMENT_WAVE10_CLEAR]);
        // Waits up to 10 s, in 0.1 s steps, for the next stage's title banner.
        for (int i = 0; i < 100 && !Shown.Contains("StageTitle"); i++) Run("wait 0.1");
        Assert.Contains("StageTitle \"浅绿海洋\"", Shown);
        Assert.DoesNotContain("StageName alpha=", Shown);   // the banner is seen again, not left faded out
        // The background switches from the forest to the sea object named DeepSeat.
        Assert.Contains("\n  DeepSeat\n", Shown);
        Assert.DoesNotContain("\n  Forest\n", Shown);
        Run("wait 2");
        // Two seconds on, the level is 11, the first level of stage two, as the stage select's
        // wave 11 shows in GameTests.
        Assert.Equal(11, Manager.BUILDINGLEVEL);
    }

    [Fact]
    public void SubmarineDropsPoisonBombsThatHurtUnlessTheShieldTurnsThemAside()
    {
        Building boss = Boss(1);
        HitOnce(boss);
        Run("wait 1");
        Assert.Contains("PoisonBomb(Clone)", Shown);
        int hearts = Hearts;
        Run("wait 1.5");
        // One poison bomb not shielded costs exactly one heart.
        Assert.Equal(hearts - 1, Hearts);
        // A shield held as the next bomb falls keeps the count one down from before.
        Run("wait 1.5", "hold ShieldButton 0.6", "wait 0.5");
        Assert.Equal(hearts - 1, Hearts);
    }

    [Fact]
    public void SphinxSlamLateInItsFadedPhaseKeepsTheFadeUntilTheShieldEndsTheSlam()
    {
        Building boss = Boss(3);
        Assert.IsType<BuildingBossSphinx>(boss);
        // The hit and wait sequence places a slam late in the sphinx's faded phase, then checks a
        // further hit doesn't start another slam.
        HitOnce(boss);
        Run("wait 8.3");
        HitOnce(boss);
        Run("wait 3");
        HitOnce(boss);
        Run("wait 1");
        Assert.True(boss.transform.position.y < 0);   // no second slam while the first one waits for the shield
        // The first floor's sprite stays fully transparent while the slam waits; after the shield
        // ends it, alpha returns to 1.
        Assert.Equal(0f, boss.floorList[0].spriteRenderer[0].color.a, 2);
        Run("hold ShieldButton 0.6", "wait 3");
        Assert.Equal(1f, boss.floorList[0].spriteRenderer[0].color.a, 2);
    }

    [Fact]
    public void TrainSlamsDownFromAboveAndTheShieldThrowsItBack()
    {
        Building boss = Boss(4);
        Assert.IsType<BuildingBossTrain>(boss);
        HitOnce(boss);
        Run("wait 1.2");
        // Above 3, the train is rising to slam from above; the shield keeps every heart and throws
        // it above 5.
        Assert.True(boss.transform.position.y > 3);
        int hearts = Hearts;
        Run("hold ShieldButton 0.6", "wait 0.6");
        Assert.Equal(hearts, Hearts);
        Assert.True(boss.transform.position.y > 5);
    }

    [Fact]
    public void TheLastBossLeavesTheDevilEffectAndTheClearShowsTheCreditsThenTheScore()
    {
        // Boss(5) clears five stages and picks the sixth, whose boss is the last.
        Building boss = Boss(5);
        KillBoss(boss);
        Assert.Contains("DevilDestroy(Clone)", Shown);
        Run("wait 3");
        Assert.Contains("Credits", Shown);
        Assert.DoesNotContain("SkipButton", Shown);
        // Within these 23 s the credits finish and the GAME CLEAR panel appears, with gameClear
        // stored in the data.
        Run("wait 23");
        Assert.Contains("Title \"GAME CLEAR\"", Shown);
        Assert.Contains("FinalScore", Shown);
        Assert.True(PlayerInfo.Instance.myData.gameClear);
    }

    [Fact]
    public void AGameClearedBeforeOffersToSkipTheCredits()
    {
        Building boss = Boss(5);
        // With gameClear already set before the kill, the credits come with a SkipButton; skipping
        // goes straight to the GAME CLEAR panel.
        PlayerInfo.Instance.myData.gameClear = true;
        KillBoss(boss);
        Run("wait 3", "click SkipButton", "wait 2");
        Assert.DoesNotContain("Credits", Shown);
        Assert.Contains("Title \"GAME CLEAR\"", Shown);
    }

    [Fact]
    public void GameOverMultipliesTheCoinsForAnAdAndReportsTheScoreToTheLeaderboard()
    {
        // The scores dictionary is cleared first, so the leaderboard entry checked below comes
        // from this run.
        Social.Scores.Clear();
        Die();
        // Declining the revive leads to the game-over panel with its x2 ad offer; the final score
        // reaches the leaderboard by then.
        Run("click NoThanksButton", "wait 2");
        Assert.Contains("AdRatio \"x2\"", Shown);
        Assert.Equal(GameManager.Instance.SCORE, Social.Scores[SocialPlatformManager.BEST_SCORE_LEADER_BOARD]);
        // Coins are read after the game's own payout, so the ad's doubling is checked against that
        // total; for example, 20 becomes 40.
        int coins = PlayerInfo.Instance.myData.coin;
        Run("click AdCoinButton", "wait 2");
        // SJ records the id of each ad watched; the last one must be the string asserted here.
        Assert.Equal("10", SJ.Instance.WatchedAds.Last());
        Assert.Equal(2 * coins, (int)PlayerInfo.Instance.myData.coin);
        Assert.Contains("GotAdCoins", Shown);
        Assert.Contains("Social: leaderboard shown", Run("click LeaderboardButton"));
    }

    [Fact]
    public void TheReviveForAnAdComesOnceWithOneHeartAndTheStageBossInPlaceOfTheBuilding()
    {
        // Die leaves the revive offer open with time stopped at 0; the building's first-floor hp
        // is kept to compare with the boss that replaces it.
        Die();
        Assert.Equal(0f, Time.timeScale);
        BigInteger hp = Manager.spawnBuildingList[0].floorList[0].nowHp;
        Run("click YesButton", "wait 1.2");
        Assert.Equal(1, Hearts);
        Assert.Equal(1f, Time.timeScale);
        // After the revive, exactly one building is in play: the stage's boss, carrying the hp the
        // building had.
        Building boss = Assert.Single(Manager.spawnBuildingList);
        Assert.IsType<BuildingRoseBoss>(boss);
        Assert.Equal(hp, boss.floorList[0].nowHp);

        // Eight seconds without a shield lose the single heart, and the game ends without offering
        // OneMorePopup a second time.
        Run("wait 8");
        Assert.True(GameManager.Instance.isGameOver);
        Assert.Null(GameHost.Find("OneMorePopup"));
    }
}
