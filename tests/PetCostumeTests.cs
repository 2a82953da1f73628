/*
 * Drives the pet and costume pages through GameHost's text commands and checks both the saved
 * player data and the rendered scene tree. Each test first seeds PlayerInfo state, then calls Boot
 * so the game starts with that state, then clicks through the UI. It asserts on MyData fields, on
 * the ad slots logged in SJ.Instance.WatchedAds, and on substrings of the GameHost.Show dump.
 * Calling Boot again inside a test restarts the game to check what was saved. AdsOff swaps the SDK
 * settings so that later ad buttons take their ads-off path.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PetCostumeTests : GameTest
{
    /// <summary>
    /// Evaluated on every access rather than cached, so after a restart it reads whatever
    /// PlayerInfo.Instance is current.
    /// </summary>
    static MyData Data => PlayerInfo.Instance.myData;


    /// <summary>
    /// Starts the game, waits 4 seconds, then runs the given commands in order; called with no
    /// arguments it is a plain restart.
    /// </summary>
    static void Boot(params string[] then) { GameHost.Start(); Run("wait 4"); Run(then); }

    /// <summary>
    /// A null from GameHost.Find is read as the object not being shown.
    /// </summary>
    static bool Active(string name) => GameHost.Find(name) != null;

    /// <summary>
    /// Counts every occurrence of the slot name in the ad log, so tests compare a count taken
    /// before an action with one taken after.
    /// </summary>
    static int Watched(string slot) => SJ.Instance.WatchedAds.Count(s => s == slot);

    /// <summary>
    /// Clicks the egg until petGachaPlaying clears, capped at 200 clicks so a chest that never ends
    /// fails on the asserts instead of looping forever; the 2-second wait lets the result appear.
    /// </summary>
    static void BreakEgg()
    {
        for (int i = 0; i < 200 && Data.petGachaPlaying; i++) Run("click PetGacha");
        Run("wait 2");
    }

    /// <summary>
    /// Writes a settings file with showAds false into the test data directory and points
    /// GAME_SDK_SETTINGS at it; the pet test calls it between clicks, the costume test before Boot.
    /// </summary>
    void AdsOff()
    {
        string path = Path.Combine(dataDir, "sdk.json");
        File.WriteAllText(path, "{\"showAds\": false}");
        System.Environment.SetEnvironmentVariable("GAME_SDK_SETTINGS", path);
    }

    [Fact]
    public void PetChestCostsThreeHundredDiamondsAndGrantsTheOnlyPetNotOwned()
    {
        // 300 diamonds is exactly the chest price, so the balance reads 0 once the chest opens;
        // owning every pet from 1 to 10 except DOG leaves only one pet the chest can give.
        PlayerInfo.Instance.AddDiamond(300);
        for (int i = 1; i <= 10; i++) if ((EPet)i != EPet.DOG) PlayerInfo.Instance.GetPet((EPet)i);
        Boot("click PetButton", "wait 1", "click GetPetButton");
        Assert.Equal(0, (int)Data.crystal);
        BreakEgg();
        Assert.True(PlayerInfo.Instance.IsHavePet(EPet.DOG));
        // Both the clone and its name label are checked, so the pet must be shown and not only
        // saved.
        Assert.Contains("DOG(Clone)", GameHost.Show());
        Assert.Contains("PetName \"Dog\"", GameHost.Show());
        // With all ten pets owned, the get button is replaced by its full state.
        Assert.True(Active("GetPetFull"));
        Assert.False(Active("GetPetButton"));
    }

    [Fact]
    public void TooFewDiamondsShowTheMessageAndOpenNoChest()
    {
        // One diamond short of the 300 price.
        PlayerInfo.Instance.AddDiamond(299);
        Boot("click PetButton", "wait 1", "click GetPetButton");
        Assert.Contains("\"Not enough diamonds!\"", GameHost.Show());
        // After one more second the message is gone from the dump.
        Run("wait 1");
        Assert.DoesNotContain("Not enough diamonds!", GameHost.Show());
        Assert.False(Active("PetGacha"));
        Assert.Equal(299, (int)Data.crystal);
    }

    [Fact]
    public void ChestLeftBeforeItsEndReopensOnTheNextVisitWithoutASecondCharge()
    {
        PlayerInfo.Instance.AddDiamond(600);
        // Pays 300 and clicks the egg twice, then restarts before it breaks, so the next visit
        // finds the chest still playing.
        Boot("click PetButton", "wait 1", "click GetPetButton", "click PetGacha", "click PetGacha");
        Boot("click PetButton", "wait 1");
        Assert.Contains("Count \"100\"", GameHost.Show());
        // 600 minus one charge is 300: reopening the chest did not charge again.
        Assert.Equal(300, (int)Data.crystal);
        BreakEgg();
        // Exactly one of the pets 1 to 10 is owned after the resumed chest breaks.
        Assert.Equal(1, Enumerable.Range(1, 10).Count(i => PlayerInfo.Instance.IsHavePet((EPet)i)));

        // Every pet owned by the next visit: the chest gives its 300 diamonds back and closes.
        Run("click GachaCloseButton", "click GetPetButton", "click PetGacha");
        // Owning all ten pets before the restart leaves the paid but unfinished chest with nothing
        // to grant.
        for (int i = 1; i <= 10; i++) PlayerInfo.Instance.GetPet((EPet)i);
        Boot("click PetButton", "wait 1");
        BreakEgg();
        // 600 minus two charges of 300 is 0, so the 300 read here is the refund.
        Assert.Equal(300, (int)Data.crystal);
        Assert.True(Active("GachaCloseButton"));
        Assert.False(Data.petGachaPlaying);
    }

    [Fact]
    public void OwnedPetIsEquippedAndUnequippedAndFollowsTheMainPageHero()
    {
        PlayerInfo.Instance.GetPet(EPet.CAT);
        // The first click on an owned pet equips it; the same click after returning to the main
        // page sets myPet back to NONE.
        Boot("click PetButton", "wait 1", "click Pet CAT", "click MainButton", "wait 1");
        Assert.Equal(EPet.CAT, Data.myPet);
        // The exact indentation checks that the clone sits directly under PetSpawner.
        Assert.Contains("PetSpawner\n        CAT(Clone)", GameHost.Show());

        Run("click PetButton", "wait 1", "click Pet CAT", "click MainButton", "wait 1");
        Assert.Equal(EPet.NONE, Data.myPet);
        Assert.DoesNotContain("CAT(Clone)", GameHost.Show());
    }

    [Fact]
    public void ListedPetIsGrantedAndEquippedForAnAdOthersOrAdsOffShowTheMessage()
    {
        // One click on DRAGON logs one ad in the slot named after the pet, then grants and equips
        // it.
        Boot("click PetButton", "wait 1", "click Pet DRAGON");
        Assert.Equal(1, Watched("DRAGON"));
        Assert.True(PlayerInfo.Instance.IsHavePet(EPet.DRAGON));
        Assert.Equal(EPet.DRAGON, Data.myPet);

        // DOG is clicked with ads on and CAT after AdsOff; neither is granted and neither logs an
        // ad.
        Run("click Pet DOG");
        AdsOff();
        Run("click Pet CAT");
        Assert.False(PlayerInfo.Instance.IsHavePet(EPet.DOG) || PlayerInfo.Instance.IsHavePet(EPet.CAT));
        Assert.Equal(0, Watched("DOG") + Watched("CAT"));
        Assert.Contains("\"You don't have this pet yet.\"", GameHost.Show());
    }

    [Fact]
    public void PegasusIsGrantedOnceDragonReaperAndAngelCatAreBothOwned()
    {
        // Owning only DRAGONREAPER grants nothing. Once ANGELCAT is added, the page is left and
        // reopened so the check runs again.
        PlayerInfo.Instance.GetPet(EPet.DRAGONREAPER);
        Boot("click PetButton", "wait 1");
        Assert.False(PlayerInfo.Instance.IsHavePet(EPet.PEGASUS));
        PlayerInfo.Instance.GetPet(EPet.ANGELCAT);
        Run("click MainButton", "wait 1", "click PetButton", "wait 1", "click Pet PEGASUS");
        Assert.True(PlayerInfo.Instance.IsHavePet(EPet.PEGASUS));
        Assert.Equal(EPet.PEGASUS, Data.myPet);
        // The PEGASUS slot shows its Icon child once the pet is owned.
        Assert.True(GameHost.Find("Pet PEGASUS").transform.Find("Icon").gameObject.activeSelf);
    }

    [Fact]
    public void TabsShowOneKindAndAnOwnedCostumeStaysOnTheHeroAfterARestart()
    {
        // Cap is owned beforehand, so clicking it on the Hat tab equips it without a purchase.
        PlayerInfo.Instance.BuyCostume(ECostumeHat.Cap);
        Boot("click CostumeButton", "wait 1");
        // Head items show on the first tab, and switching to HatTab hides them.
        Assert.True(Active("Head Knight"));
        Run("click HatTab", "wait 0.1", "click Hat Cap");
        Assert.False(Active("Head Knight"));
        Assert.Equal(ECostumeHat.Cap, Data.myCostumeHat);

        // Restarts with no commands and reads the hero's Hat renderer directly to check that the
        // saved hat is drawn.
        Boot();
        SpriteRenderer hat = GameHost.Find("Hero").transform.Find("Hat").GetComponent<SpriteRenderer>();
        Assert.True(hat.gameObject.activeSelf);
        Assert.Equal("Cap", hat.sprite.name);
        Run("click CostumeButton", "wait 1", "click HatTab", "wait 0.1", "click Hat NONE", "click MainButton", "wait 1");
        // The renderer found before the clicks is checked again, so choosing Hat NONE must leave
        // the object in place and only deactivate it.
        Assert.False(hat.gameObject.activeSelf);
    }

    [Fact]
    public void BuyPopupPreviewsTheCostumeAndClosingPutsTheSavedOneBack()
    {
        Boot("click CostumeButton", "wait 1");
        Transform hero = GameHost.Find("CostumePage").transform.Find("Hero");
        // The hero's starting position is kept so the test can check that closing the popup moves
        // the hero back from PopupPoint and restores the Normal head.
        Vector3 home = hero.position;
        Run("click Head Knight");
        Assert.Equal("Knight", hero.Find("Head").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(GameHost.Find("PopupPoint").transform.position, hero.position);
        Run("click CostumeCloseButton");
        Assert.Equal("Normal", hero.Find("Head").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(home, hero.position);
        Assert.False(Active("CostumeBuyPopup"));
    }

    [Fact]
    public void CoinCostumeIsBoughtAtItsPriceAndWorn()
    {
        // 5500 coins leave 500 after Knight, so Knight costs 5000 and the remaining 500 is too
        // little for Ninja.
        PlayerInfo.Instance.AddCoin(5500);
        Boot("click CostumeButton", "wait 1", "click Head Knight", "click CostumeBuyButton");
        Assert.True(PlayerInfo.Instance.IsHaveCostume(ECostumeHead.Knight));
        Assert.Equal(ECostumeHead.Knight, Data.myCostumeHead);
        Assert.Equal(500, (int)Data.coin);
        Assert.False(Active("CostumeBuyPopup"));

        Run("click Head Ninja", "click CostumeBuyButton");
        Assert.Contains("\"Not enough coins!\"", GameHost.Show());
        Assert.False(PlayerInfo.Instance.IsHaveCostume(ECostumeHead.Ninja));
    }

    [Fact]
    public void DiamondCostumeIsRefusedWhenShortAndBoughtWhenNot()
    {
        // 299 diamonds are one short of the Royal shield. Adding one and clicking buy again while
        // the popup is still open completes the purchase and leaves 0.
        PlayerInfo.Instance.AddDiamond(299);
        Boot("click CostumeButton", "wait 1", "click ShieldTab", "wait 0.1", "click Shield Royal", "click CostumeBuyButton");
        Assert.Contains("\"Not enough diamonds!\"", GameHost.Show());
        Assert.False(PlayerInfo.Instance.IsHaveCostume(ECostumeShield.Royal));
        Assert.Equal(299, (int)Data.crystal);

        PlayerInfo.Instance.AddDiamond(1);
        Run("click CostumeBuyButton");
        Assert.True(PlayerInfo.Instance.IsHaveCostume(ECostumeShield.Royal));
        Assert.Equal(0, (int)Data.crystal);
    }

    [Fact]
    public void AdCostumeCountsEachWatchedAdAndIsGrantedAtItsPrice()
    {
        // The 5-4 slot count is taken as a baseline, since the ad log is compared by difference
        // rather than from zero.
        int before = Watched("5-4");
        Boot("click CostumeButton", "wait 1", "click HatTab", "wait 0.1", "click Hat Helmet", "click CostumeBuyButton", "click CostumeBuyButton");
        // Two buy clicks record two ads against Helmet, which is below its price, so the popup
        // stays open; the third click reaches three ads and grants and equips it.
        Assert.Equal(2, PlayerInfo.Instance.GetShowCostumeADCount(ECostumeHat.Helmet));
        Assert.False(PlayerInfo.Instance.IsHaveCostume(ECostumeHat.Helmet));
        Assert.True(Active("CostumeBuyPopup"));

        Run("click CostumeBuyButton");
        Assert.Equal(before + 3, Watched("5-4"));
        Assert.True(PlayerInfo.Instance.IsHaveCostume(ECostumeHat.Helmet));
        Assert.Equal(ECostumeHat.Helmet, Data.myCostumeHat);
        Assert.False(Active("CostumeBuyPopup"));
    }

    [Fact]
    public void AdCostumeIsGrantedAtOnceWhenTheAdSlotIsOff()
    {
        AdsOff();
        int before = Watched("5-4");
        // With ads off, one buy click grants and equips Witch, and the 5-4 count stays unchanged,
        // so no ad was logged.
        Boot("click CostumeButton", "wait 1", "click HatTab", "wait 0.1", "click Hat Witch", "click CostumeBuyButton");
        Assert.True(PlayerInfo.Instance.IsHaveCostume(ECostumeHat.Witch));
        Assert.Equal(ECostumeHat.Witch, Data.myCostumeHat);
        Assert.Equal(before, Watched("5-4"));
    }
}
