/*
 * Tests mix UI clicks through Run with direct calls on InventoryManager and PlayerInfo to seed or
 * inspect weapon state. Boot restarts the game and closes the gift panel before any clicks.
 * Several tests change weapon data, save or restart, then check both the stored values and the
 * scene dump. Pieces takes a HaveCount snapshot in list order, and the difference of two snapshots
 * gives what a chest added.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// The weapon page, upgrades, the Royal Blade, the level-cap refund, the shop's weapon chests and the tutorial's end.
public class WeaponTests : GameTest
{
    static InventoryManager Inventory => InventoryManager.Instance;
    static MyData Data => PlayerInfo.Instance.myData;
    static MyWeaponData Weapon(EWeapon key) => Inventory.GetWeaponData(key);

    /// <summary>
    /// Throws rather than returning false if the slot is missing, since Find's null is
    /// dereferenced.
    /// </summary>
    static bool IsNew(string slot) => GameHost.Find(slot).transform.Find("New").gameObject.activeSelf;

    /// How many pieces each weapon gained since the snapshot.
    static int[] Pieces() => InventoryManager.Instance.myData.myWeaponDataList.Select(w => w.HaveCount).ToArray();

    static void Boot()
    {
        GameHost.Start();
        // The gift panel is closed after every start, before the test's own clicks.
        Run("wait 4", "click GiftCloseButton");
    }

    [Fact]
    public void SelectingASlotClearsItsNewMarkAndTheEquippedWeaponShowsOnTheMainPageAfterARestart()
    {
        Boot();
        // A weapon added after the start carries the New mark until its slot is clicked.
        Inventory.AddNewWeapon(EWeapon.AXE_01, 1);
        Run("click WeaponButton", "wait 1");
        Assert.True(IsNew("Weapon AXE_01"));
        Run("click Weapon AXE_01");
        Assert.False(IsNew("Weapon AXE_01"));
        Run("click EquipButton", "click MainButton", "wait 1");
        Assert.Contains("Name \"weapon_axe_01\"", GameHost.Show());
        Assert.NotNull(GameHost.Find("Sprite AXE_01"));

        // After the restart, the cleared mark and the equipped axe both come from saved data.
        Boot();
        Assert.False(Weapon(EWeapon.AXE_01).isNew);
        Assert.Contains("Name \"weapon_axe_01\"", GameHost.Show());
        Assert.NotNull(GameHost.Find("Sprite AXE_01"));
    }

    [Fact]
    public void UpgradeTakesCoinsAndPiecesAndTheButtonIsRefusedWithoutEither()
    {
        Boot();
        // Two pieces and 1000 coins are exactly one AXE_01 upgrade from level 1, so both drop to
        // 0.
        Inventory.AddNewWeapon(EWeapon.AXE_01, 2);
        Inventory.AddNewWeapon(EWeapon.SPEAR_01, 2);
        PlayerInfo.Instance.AddCoin(1000);
        Run("click WeaponButton", "wait 1", "click Weapon AXE_01", "click UpgradeButton");
        Assert.Equal(2, Weapon(EWeapon.AXE_01).Level);
        Assert.Equal(0, Weapon(EWeapon.AXE_01).HaveCount);
        Assert.Equal(0, (int)Data.coin);
        Assert.Contains("Level \"Lv.2\"", GameHost.Show());
        Assert.Contains("no active object UpgradeButton", Run("click UpgradeButton"));   // no pieces
        Run("click PopupCloseButton", "click Weapon SPEAR_01");
        Assert.NotNull(GameHost.Find("UpgradeDisabledButton"));                          // pieces, no coins
        Assert.Contains("no active object UpgradeButton", Run("click UpgradeButton"));
        // SPEAR_01 stays at level 1 because the axe used up all the coins.
        Assert.Equal(1, Weapon(EWeapon.SPEAR_01).Level);
    }

    [Fact]
    public void UpgradeWeaponRefusesUnownedOrCappedWeaponsAndTakesExactlyThePrice()
    {
        Boot();
        PlayerInfo.Instance.AddCoin(3000);
        Assert.False(Inventory.UpgradeWeapon(EWeapon.AXE_02));     // not owned
        Inventory.AddNewWeapon(EWeapon.AXE_02, 2);
        // Level is set directly to reach the cap without paying for upgrades, then put back to 1.
        Weapon(EWeapon.AXE_02).Level = 30;
        Assert.False(Inventory.UpgradeWeapon(EWeapon.AXE_02));     // at the cap
        Weapon(EWeapon.AXE_02).Level = 1;
        Assert.True(Inventory.UpgradeWeapon(EWeapon.AXE_02));      // an epic weapon at level 1: 3000 coins, 2 pieces
        Assert.Equal(0, (int)Data.coin);
        Assert.Equal(0, Weapon(EWeapon.AXE_02).HaveCount);
        Assert.Equal(2, Weapon(EWeapon.AXE_02).Level);
    }

    [Fact]
    public void TheRoyalBladeIsGrantedOnceTheFourLegendaryWeaponsReachLevel5()
    {
        Boot();
        EWeapon[] four = { EWeapon.SWORD_04, EWeapon.AXE_04, EWeapon.SPEAR_04, EWeapon.STICK_04 };
        // Each legendary weapon gets 8 pieces, and 4 × 70000 = 280000 coins fund four upgrades on
        // each.
        foreach (EWeapon w in four) Inventory.AddNewWeapon(w, 8);
        PlayerInfo.Instance.AddCoin(4 * 70000);
        Run("click WeaponButton", "wait 1");
        foreach (EWeapon w in four)
        {
            // Checked at the start of each pass, so the blade must stay unowned until the fourth
            // weapon reaches level 5.
            Assert.False(Weapon(EWeapon.ROYALBLADE).IsHave);
            Run("click Weapon " + w, "click UpgradeButton", "click UpgradeButton", "click UpgradeButton", "click UpgradeButton", "click PopupCloseButton");
            Assert.Equal(5, Weapon(w).Level);
        }
        Assert.True(Weapon(EWeapon.ROYALBLADE).IsHave);
        Run("click RoyalInfoButton");
        // The info popup shows one "Lv.5: done" line for each of the four weapons.
        Assert.Equal(4, GameHost.Show().Split('\n').Count(l => l.Contains("Lv.5: done")));
        Run("click MainButton", "wait 1", "click WeaponButton", "wait 1");
        // After the page is reopened the blade holds one piece, so it was granted only once.
        Assert.Equal(1, Weapon(EWeapon.ROYALBLADE).HaveCount);
    }

    [Fact]
    public void LevelsAbove30AreRefundedInDiamondsOnTheMainMenu()
    {
        Boot();
        Weapon(EWeapon.SWORD_01).Level = 35;   // an older save: 5 levels of a common weapon, 5 diamonds each
        Weapon(EWeapon.AXE_04).Level = 32;     // 2 levels of a legendary one, 100 each
        // Saved so the next Boot loads the over-cap levels: 5 × 5 + 2 × 100 = 225 diamonds.
        Inventory.SaveData();
        Boot();
        Assert.Contains("RefundDiamonds \"225 Diamonds\"", GameHost.Show());
        // Claiming sets both weapons back to 30; AXE_04 is checked after a further restart, and
        // the popup no longer opens.
        Run("wait 4", "click WeaponLimitRewardButton", "wait 3");
        Assert.Equal(225, (int)Data.crystal);
        Assert.Equal(30, Weapon(EWeapon.SWORD_01).Level);
        Boot();
        Assert.Equal(30, Weapon(EWeapon.AXE_04).Level);
        Assert.DoesNotContain("WeaponLimitRewardPopup", GameHost.Show());
    }

    [Fact]
    public void ChestsTakeTheirPriceAddWeaponsOfTheirClassesAndRevealThemOneByOne()
    {
        Boot();
        // 10000 coins are exactly the ten-chest wood box, and 100 diamonds the gold box.
        PlayerInfo.Instance.AddCoin(10000);
        PlayerInfo.Instance.AddDiamond(100);
        Run("click ShopButton", "wait 1");
        int[] before = Pieces();
        Run("click Wood10BoxButton", "click BuyButton", "wait 1");
        Assert.Equal(0, (int)Data.coin);
        int[] gained = Pieces().Select((n, i) => n - before[i]).ToArray();
        // The ten-chest wood box adds 11 pieces in all, and no weapon that gained any is class S.
        Assert.Equal(11, gained.Sum());
        // Reads the first 17 entries and takes index i as (EWeapon)i.
        Assert.All(Enumerable.Range(0, 17).Where(i => gained[i] > 0), i => Assert.NotEqual(EObjectClass.S, Weapon((EWeapon)i).baseData.weaponClass));
        // Each GachaNext click shows exactly one GetItemSlot; the twelfth click closes the
        // direction.
        for (int i = 0; i < 11; i++)
        {
            Run("click GachaNextButton");
            Assert.Single(GameHost.Show().Split('\n'), l => l.Contains("GetItemSlot"));
        }
        Run("click GachaNextButton");
        Assert.Null(GameHost.Find("GachaDirection"));

        before = Pieces();
        Run("click GoldBoxButton", "click BuyButton", "click GachaOkButton");
        Assert.Equal(0, (int)Data.crystal);
        gained = Pieces().Select((n, i) => n - before[i]).ToArray();
        Assert.Equal(1, gained.Sum());
        // The gold box adds one piece, and Array.IndexOf finds which weapon got it, which must be
        // class S.
        Assert.Equal(EObjectClass.S, Weapon((EWeapon)Array.IndexOf(gained, 1)).baseData.weaponClass);
        // Both balances are now 0, so both chests are refused and the piece total stays the
        // snapshot plus one.
        Assert.Contains("Message(Clone) \"Not enough diamonds!\"", Run("click GoldBoxButton", "click BuyButton", "show"));
        Assert.Contains("Message(Clone) \"Not enough coins!\"", Run("click WoodBoxButton", "click BuyButton", "show"));
        Assert.Equal(before.Sum() + 1, Pieces().Sum());
    }

    [Fact]
    public void TheFirstRunTutorialEndsWithTheChestAndTheUpgrade()
    {
        Boot();
        Data.isShowTutorials = true;             // as the tutorial stage leaves it
        Data.isShowSecondTutorialsGoShop = true;
        // 2000 coins: the tutorial chest takes 1000 and gives SWORD_01 two pieces, and the
        // tutorial upgrade takes the other 1000.
        PlayerInfo.Instance.AddCoin(2000);
        Boot();
        Run("click TutorialGoShopButton", "wait 1", "click TutorialGachaButton", "wait 1");
        Assert.Equal(1000, (int)Data.coin);
        Assert.Equal(2, Weapon(EWeapon.SWORD_01).HaveCount);
        Run("click GachaNextButton", "click GachaNextButton", "click TutorialGoInventoryButton", "wait 1");
        // Run returns the log, which must hold the tutorial_end event sent by the upgrade click.
        string log = Run("click TutorialUpgradeButton");
        Assert.Contains("Startup.SendEvent: tutorial_end", log);
        Assert.Equal(2, Weapon(EWeapon.SWORD_01).Level);
        Assert.Equal(0, (int)Data.coin);
        Assert.False(Data.isShowSecondTutorialsUpgrade);
        Assert.Null(GameHost.Find("TutorialUpgrade"));
    }
}
