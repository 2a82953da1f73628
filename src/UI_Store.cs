/*
 * Runs an in-game store screen: it checks coin or diamond balances, deducts the price, rolls
 * random weapons from rank pools, adds them to the inventory, and then reveals them one at a time
 * through a darkened overlay. Rank pools are built once in Awake from weapon data. The shared
 * getWeaponList is the queue between the drawing methods and ShowNext, which pops its front entry
 * on each call. OnEnable refreshes sold-out markers, clears that queue and locks reward-video
 * buttons that are still cooling down, while Update re-evaluates every frame which paid and ad
 * sections are visible. Real-money and ad purchases are started through IapManager or SJ.Instance
 * and paid out by separate public success methods.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class UI_Store : MonoBehaviour
{

    /// <summary>
    /// Paid gift and diamond row objects; Update shows them only while SJ.Instance.getFlag("all")
    /// returns 0 and hides them for any other value.
    /// </summary>
    public GameObject pay_gift_1;
    public GameObject pay_gift_2;
    /// <summary>
    /// ads_UI1, ads_UI2 and ads_UI3 follow placements "7", "72" and "73". ads_line and the parent
    /// of ads_UI1 stay visible while any of the three is on.
    /// </summary>
    public GameObject ads_line;
    public GameObject ads_UI1;
    public GameObject ads_UI2;
    public GameObject ads_UI3;
    public GameObject diamond_line;
    public GameObject diamond_UI_1;
    public GameObject diamond_UI_2;

    #region SerializeField
    /// <summary>
    /// Reveal overlay. Awake, OnEnable and GachaOk hide it, and WeaponGetDirection shows it.
    /// </summary>
    [SerializeField] private GameObject gachaDirectionObj;
    /// <summary>
    /// Backdrop whose alpha WeaponGetDirection fades from 0 to 0.7.
    /// </summary>
    [SerializeField] private Image blackImage;
    [SerializeField] private GachaSystem gachaSystem;
    /// <summary>
    /// Pet draw panel. SuperRoyalPackPetGetDirection waits for it to become inactive before
    /// revealing the pack's weapons.
    /// </summary>
    [SerializeField] private GameObject gachaPetObj;
    [SerializeField] private PetGacha gachaPet;
    [SerializeField] private GetItemDirection getItemDirectionManager;

    /// <summary>
    /// Hidden as a group in OnEnable once the starter pack is bought; nothing in this class shows
    /// them again.
    /// </summary>
    [SerializeField] private GameObject[] starterPacks;

    /// <summary>
    /// Each button and sold-out pair is kept mutually exclusive by NoAdsCheck, DoubleCoinCheck and
    /// PackCheck: exactly one of the two is active after a check.
    /// </summary>
    [SerializeField] private GameObject noAdsBtn;
    [SerializeField] private GameObject noAdsSoldout;
    [SerializeField] private GameObject coinDoubleBtn;
    [SerializeField] private GameObject coinDoubleSoldout;

    [SerializeField] private GameObject packStarterBtn;
    [SerializeField] private GameObject packStarterSoldout;
    [SerializeField] private GameObject packKnightBtn;
    [SerializeField] private GameObject packKnightSoldout;
    [SerializeField] private GameObject packRoyalBtn;
    [SerializeField] private GameObject packRoyalSoldout;

    [SerializeField] private GameObject packSuperRoyalBtn;
    [SerializeField] private GameObject packSuperRoyalSoldout;

    /// <summary>
    /// These are Button components that get disabled rather than hidden, so they block taps while
    /// the matching reward video is cooling down.
    /// </summary>
    [SerializeField] private Button freeDiaBtn;
    [SerializeField] private Button freeGoldBtn;
    [SerializeField] private Button freeExpenGoldBtn;

    /// <summary>
    /// Object pairs that are swapped so the cooldown display replaces the ad button.
    /// </summary>
    [SerializeField] private GameObject freeDiaBtnObj;
    [SerializeField] private GameObject freeDiaCoolObj;
    [SerializeField] private GameObject freeGoldBoxBtnObj;
    [SerializeField] private GameObject freeGoldBoxCoolObj;
    [SerializeField] private GameObject freeExpenGoldBoxBtnObj;
    [SerializeField] private GameObject freeExpenGoldBoxCoolObj;

    [SerializeField] private StorePopup storePopup;

    [SerializeField] private StoreInfo woodBox;
    [SerializeField] private StoreInfo wood10Box;
    [SerializeField] private StoreInfo sliverBox;
    [SerializeField] private StoreInfo sliver10Box;
    [SerializeField] private StoreInfo goldBox;
    [SerializeField] private StoreInfo gold10Box;

    [SerializeField] private StoreInfo goldSmall;
    [SerializeField] private StoreInfo goldMiddle;
    [SerializeField] private StoreInfo goldLarge;

    [SerializeField] private StoreInfo package_starter;
    [SerializeField] private StoreInfo package_knight;
    [SerializeField] private StoreInfo package_royal;
    [SerializeField] private StoreInfo package_superroyal;
    #endregion


    /// <summary>
    /// Weapon pools by class, filled once in Awake and read by the GetRandomWeapon methods. An
    /// empty pool makes the matching draw throw.
    /// </summary>
    private List<EWeapon> cRankList = new List<EWeapon>();
    private List<EWeapon> bRankList = new List<EWeapon>();
    private List<EWeapon> aRankList = new List<EWeapon>();
    private List<EWeapon> sRankList = new List<EWeapon>();
    /// <summary>
    /// Queue shared by the draw methods and ShowNext. Gacha draws clear it before filling it, pack
    /// payouts append to it, ShowNext removes index 0 per tap, and OnEnable clears it.
    /// </summary>
    private List<EWeapon> getWeaponList = new List<EWeapon>();

    /// <summary>
    /// Passed to AddCoin and AddDiamond for rewards that play the item fly-in animation; deductions
    /// pass 0f and 0.2f instead.
    /// </summary>
    private float delay = 1.6f; //获得物品动态延迟时间
    private float duration = 0.6f; //获得物品动态时间

    /// <summary>
    /// Polled every frame, so visibility follows SJ.Instance as soon as its answers change; this
    /// costs up to nine isShowADS calls per frame.
    /// </summary>
    private void Update()
    {
        if (SJ.Instance.getFlag("all") == 0)
        {
            pay_gift_1.SetActive(true);
            pay_gift_2.SetActive(true);
            diamond_line.SetActive(true);
            diamond_UI_1.SetActive(true);
            diamond_UI_2.SetActive(true);
        }
        else
        {
            pay_gift_1.SetActive(false);
            pay_gift_2.SetActive(false);
            diamond_line.SetActive(false);
            diamond_UI_1.SetActive(false);
            diamond_UI_2.SetActive(false);
        }
        ads_UI1.SetActive(SJ.Instance.isShowADS("7"));
        ads_UI2.SetActive(SJ.Instance.isShowADS("72"));
        ads_UI3.SetActive(SJ.Instance.isShowADS("73"));
        ads_line.SetActive(SJ.Instance.isShowADS("7")||SJ.Instance.isShowADS("72")||SJ.Instance.isShowADS("73"));
        // Hides the whole ad section container when none of the three placements is available.
        ads_UI1.transform.parent.gameObject.SetActive(SJ.Instance.isShowADS("7") || SJ.Instance.isShowADS("72") || SJ.Instance.isShowADS("73"));
    }

    /// <summary>
    /// Buckets enum values 0 to 16 by weaponClass; a class other than C, B, A or S lands in no
    /// pool. Awake runs before the first OnEnable, so the pools exist before any draw.
    /// </summary>
    private void Awake()
    {
        for (int i = 0; i < 17; i++)
        {
            switch (DataManager.Instance.GetWeaponData((EWeapon)i).weaponClass)
            {
                case EObjectClass.C: cRankList.Add((EWeapon)i); break;
                case EObjectClass.B: bRankList.Add((EWeapon)i); break;
                case EObjectClass.A: aRankList.Add((EWeapon)i); break;
                case EObjectClass.S: sRankList.Add((EWeapon)i); break;
            }
        }
        gachaDirectionObj.SetActive(false);
    }
    private void PaymentSound()
    {
        AudioManager.Instance.PlaySFX("ui_payment_cost");
    }
    /// <summary>
    /// Chooses between the buy button and the sold-out marker from the saved isRemoveADS flag; it
    /// is called on each enable.
    /// </summary>
    public void NoAdsCheck()
    {
        if (PlayerInfo.Instance.myData.isRemoveADS == true)
        {
            noAdsBtn.SetActive(false);
            noAdsSoldout.SetActive(true);
        }
        else
        {
            noAdsBtn.SetActive(true);
            noAdsSoldout.SetActive(false);
        }
    }

    public void DoubleCoinCheck()
    {
        if (PlayerInfo.Instance.myData.isDoubleCoin == true)
        {
            coinDoubleBtn.SetActive(false);
            coinDoubleSoldout.SetActive(true);
        }
        else
        {
            coinDoubleBtn.SetActive(true);
            coinDoubleSoldout.SetActive(false);
        }
    }

    /// <summary>
    /// Applies the same button and sold-out swap to each of the four packs independently. The pack
    /// success methods don't call it, so a new purchase shows as sold out on the next OnEnable.
    /// </summary>
    public void PackCheck()
    {
        if (PlayerInfo.Instance.IsBoughtPackge(EStorePack.KNIGHT))
        {
            packKnightBtn.SetActive(false);
            packKnightSoldout.SetActive(true);
        }
        else
        {
            packKnightBtn.SetActive(true);
            packKnightSoldout.SetActive(false);
        }
        if (PlayerInfo.Instance.IsBoughtPackge(EStorePack.STARTER))
        {
            packStarterBtn.SetActive(false);
            packStarterSoldout.SetActive(true);
        }
        else
        {
            packStarterBtn.SetActive(true);
            packStarterSoldout.SetActive(false);
        }
        if (PlayerInfo.Instance.IsBoughtPackge(EStorePack.ROYAL))
        {
            packRoyalBtn.SetActive(false);
            packRoyalSoldout.SetActive(true);
        }
        else
        {
            packRoyalBtn.SetActive(true);
            packRoyalSoldout.SetActive(false);
        }
        if (PlayerInfo.Instance.IsBoughtPackge(EStorePack.SUPERROYAL))
        {
            packSuperRoyalBtn.SetActive(false);
            packSuperRoyalSoldout.SetActive(true);
        }
        else
        {
            packSuperRoyalBtn.SetActive(true);
            packSuperRoyalSoldout.SetActive(false);
        }
    }

    //恢复按钮
    public void Restore()
    {
        IapManager.Instance.RestoreCheck();
    }

    public void BuyNoADS()
    {
        IapManager.Instance.BuyNoADS();
    }

    public void BuyCoinDouble()
    {
        IapManager.Instance.BuyCoinDouble();
    }


    /// <summary>
    /// Runs each time the store opens. It refreshes the sold-out markers and resets the reveal
    /// state, dropping any weapons still queued from a reveal that was left unfinished.
    /// </summary>
    private void OnEnable()
    {
        NoAdsCheck();
        DoubleCoinCheck();
        PackCheck();

        getWeaponList.Clear();
        gachaDirectionObj.SetActive(false);


        //check Reward Video One Day
        if (PlayerInfo.Instance.GetRewardVideoLeftCoolTime(ERewardVideo.FREE_DIAMOND) != "00:00")
        {
            // Any cooldown text other than "00:00" counts as still cooling: the cooldown object
            // replaces the ad object and the button is disabled. At "00:00" nothing changes here;
            // re-enabling happens through DiaAdButtonOn and its sibling methods.
            freeDiaBtnObj.SetActive(false);
            freeDiaCoolObj.SetActive(true);

            DiaAdButtonOff();
        }
        if (PlayerInfo.Instance.GetRewardVideoLeftCoolTime(ERewardVideo.FREE_GOLDBOX) != "00:00")
        {
            freeGoldBoxBtnObj.SetActive(false);
            freeGoldBoxCoolObj.SetActive(true);

            GoldBoxAdButtonOff();
        }
        if (PlayerInfo.Instance.GetRewardVideoLeftCoolTime(ERewardVideo.FREE_EXPENSIVEGOLDBOX) != "00:00")
        {
            freeExpenGoldBoxBtnObj.SetActive(false);
            freeExpenGoldBoxCoolObj.SetActive(true);

            ExpenGoldBoxAdButtonOff();
        }
        // Checked separately from PackCheck through IsBuyStarterPack.
        if (PlayerInfo.Instance.IsBuyStarterPack() == true)
        {
            foreach (GameObject item in starterPacks)
            {
                item.SetActive(false);
            }
        }
    }

    //木头宝箱1000
    public void WoodBoxTutorial()
    {
        TutoGacha();
    }

    //튜토리얼 전용 1000골드 소비해 롱소드 얻기
    public void TutoGacha()
    {
        AudioManager.PlayButtonClick();

        // Fixed 1000-coin price. If IsMoreHaveCoin fails, the method returns before any deduction
        // or draw.
        int needMoney = 1000;

        if (false == IsMoreHaveCoin(needMoney))
        {
            return;
        }

        PlayerInfo.Instance.AddCoin(-needMoney, true, 0f, 0.2f);

        // Clearing first makes the reveal show exactly one weapon, SWORD_01, with no random roll.
        getWeaponList.Clear();
        getWeaponList.Add(EWeapon.SWORD_01);

        for (int j = 0; j < getWeaponList.Count; j++)
        {
            InventoryManager.Instance.AddNewWeapon(getWeaponList[j], 1);
        }

        // With no start delay, the coroutine runs to its end inside StartCoroutine, so the overlay
        // is already active when PaymentSound and SetWoodBox run.
        StartCoroutine(WeaponGetDirection());


        PaymentSound();
        gachaSystem.SetWoodBox();
    }

    /// <summary>
    /// The methods from here through GoldLarge log and forward to the priced methods below, giving
    /// each store button a single entry point.
    /// </summary>
    public void WoodBox()
    {
        Debug.Log("---------1000金购买木宝箱-------WoodBox");
        GoldGacha1000();
    }

    //木头宝箱10000
    public void Wood10Box()
    {
        Debug.Log("--------10000金购买木宝箱--------Wood10Box");
        GoldGacha10000();
    }

    //银宝箱5000
    public void SilverBox()
    {
        Debug.Log("--------5000金购买银宝箱--------SilverBox");
        GoldGacha5000Expensive();
    }

    //银宝箱10宝箱也是50000
    public void Silver10Box()
    {
        Debug.Log("---------50000金购买银宝箱-------Silver10Box");
        GoldGacha50000Expensive();
    }

    //金宝箱100钻
    public void GoldBox()
    {
        Debug.Log("--------钻石购买金宝箱1--------GoldBox");
        DiamondGachaOne();
    }

    //金宝箱10宝箱也是1000钻
    public void Gold10Box()
    {
        Debug.Log("-------钻石购买金宝箱10---------Gold10Box");
        DiamondGachaEleven();
    }

    //金币宝箱小
    public void GoldSmall()
    {
        Debug.Log("-------钻石购买金币5000---------GoldSmall");
        BuyCoinSmall();
    }

    //金币宝箱中
    public void GoldMiddle()
    {
        Debug.Log("--------钻石购买金币55000--------GoldMiddle");
        BuyCoinMiddle();
    }

    //金币宝箱大
    public void GoldLarge()
    {
        Debug.Log("--------钻石购买金币600000--------GoldLarge");
        BuyCoinLarge();
    }

    /// <summary>
    /// Coin gacha: checks the balance, deducts before drawing, then rolls on the C–A table.
    /// Example: with 1200 coins, 1000 is taken, 200 remain, and one weapon is queued.
    /// </summary>
    public void GoldGacha1000()
    {
        AudioManager.PlayButtonClick();

        int needMoney = 1000;

        if (false == IsMoreHaveCoin(needMoney))
        {
            return;
        }

        PlayerInfo.Instance.AddCoin(-needMoney, true, 0f, 0.2f);

        GetWeaponNORMAL_EPIC(1);


        PaymentSound();
        gachaSystem.SetWoodBox();
    }

    /// <summary>
    /// Same flow at 10000 coins but with 11 rolls, so the reveal takes 11 ShowNext taps before its
    /// closing tap.
    /// </summary>
    public void GoldGacha10000()
    {
        AudioManager.PlayButtonClick();

        int needMoney = 10000;

        if (false == IsMoreHaveCoin(needMoney))
        {
            return;
        }

        PlayerInfo.Instance.AddCoin(-needMoney, true, 0f, 0.2f);

        GetWeaponNORMAL_EPIC(11);


        PaymentSound();
        gachaSystem.SetWoodBox();
    }

    /// <summary>
    /// Clears the queue, rolls count weapons, adds each one to the inventory right away, then
    /// starts the reveal. The inventory is updated before anything is shown, so closing the reveal
    /// early loses no items.
    /// </summary>
    private void GetWeaponNORMAL_EPIC(int count)
    {
        getWeaponList.Clear();

        for (int i = 0; i < count; ++i)
        {
            getWeaponList.Add(GetRandomWeapon_C_A());
        }

        for (int j = 0; j < getWeaponList.Count; j++)
        {
            InventoryManager.Instance.AddNewWeapon(getWeaponList[j], 1);
        }

        StartCoroutine(WeaponGetDirection());
    }

    /// <summary>
    /// Silver draw: 5000 coins for one roll from the B–S table.
    /// </summary>
    public void GoldGacha5000Expensive()
    {
        AudioManager.PlayButtonClick();

        int needMoney = 5000;

        if (false == IsMoreHaveCoin(needMoney))
        {
            return;
        }

        PlayerInfo.Instance.AddCoin(-needMoney, true, 0f, 0.2f);

        GetWeaponEPIC_UNIQUE(1);


        PaymentSound();
        gachaSystem.SetSilverBox();
    }

    /// <summary>
    /// 50000 coins buys 11 B–S rolls, with the same check-then-deduct order.
    /// </summary>
    public void GoldGacha50000Expensive()
    {
        int needMoney = 50000;

        if (false == IsMoreHaveCoin(needMoney))
        {
            return;
        }

        PlayerInfo.Instance.AddCoin(-needMoney, true, 0f, 0.2f);

        GetWeaponEPIC_UNIQUE(11);


        PaymentSound();
        gachaSystem.SetSilverBox();
    }

    private void GetWeaponEPIC_UNIQUE(int count)
    {
        getWeaponList.Clear();

        for (int i = 0; i < count; ++i)
        {
            getWeaponList.Add(GetRandomWeapon_B_S());
        }

        for (int j = 0; j < getWeaponList.Count; j++)
        {
            InventoryManager.Instance.AddNewWeapon(getWeaponList[j], 1);
        }

        StartCoroutine(WeaponGetDirection());
    }

    /// <summary>
    /// Diamond draw: checks the crystal balance, takes 100, and rolls one S weapon.
    /// </summary>
    public void DiamondGachaOne()
    {
        int needMoney = 100;

        if (false == IsMoreHaveDiamond(needMoney))
        {
            return;
        }

        PlayerInfo.Instance.AddDiamond(-needMoney, true, 0f, 0.2f);

        GetWeaponLEGENDARY(1);


        PaymentSound();
        gachaSystem.SetGoldBox();
    }

    /// <summary>
    /// 1000 diamonds buys 11 S rolls.
    /// </summary>
    public void DiamondGachaEleven()
    {
        int needMoney = 1000;

        if (false == IsMoreHaveDiamond(needMoney))
        {
            return;
        }

        PlayerInfo.Instance.AddDiamond(-needMoney, true, 0f, 0.2f);

        GetWeaponLEGENDARY(11);


        PaymentSound();
        gachaSystem.SetGoldBox();
    }

    /// <summary>
    /// Works like the other draw helpers, but every roll comes from the S pool, and the social
    /// platform is notified once per call rather than once per weapon.
    /// </summary>
    private void GetWeaponLEGENDARY(int count)
    {
        getWeaponList.Clear();

        for (int i = 0; i < count; ++i)
        {
            getWeaponList.Add(GetRandomWeapon_S());
        }

        for (int j = 0; j < getWeaponList.Count; j++)
        {
            InventoryManager.Instance.AddNewWeapon(getWeaponList[j], 1);
        }

        StartCoroutine(WeaponGetDirection());

        SocialPlatformManager.Instance.GetLegendaryWeapon();
    }

    /// <summary>
    /// Opens the reveal after an optional wait in unscaled time, so a paused Time.timeScale doesn't
    /// hold it back. The backdrop is reset to transparent before the DOTween fade, so every opening
    /// runs from alpha 0 to 0.7 over 0.2 seconds.
    /// </summary>
    private IEnumerator WeaponGetDirection(float startDelay = 0f)
    {
        if (startDelay != 0f)
        {
            yield return new WaitForSecondsRealtime(startDelay);
        }

        gachaDirectionObj.SetActive(true);

        blackImage.color = new Color(0f, 0f, 0f, 0f);
        blackImage.DOColor(new Color(0f, 0f, 0f, 0.7f), 0.2f);
    }

    /// <summary>
    /// Each call reveals the front of getWeaponList and removes it. Once the queue is empty, the
    /// next call closes gachaSystem's object instead. Example: after an 11-roll draw, taps 1 to 11
    /// reveal weapons and tap 12 closes the view.
    /// </summary>
    public void ShowNext()
    {
        if (getWeaponList.Count > 0)
        {
            gachaSystem.ShowNextWeapon(getWeaponList[0]);

            getWeaponList.RemoveAt(0);

            AudioManager.Instance.PlaySFX("ui_gacha_next_weapon");
        }
        else
        {
            gachaSystem.gameObject.SetActive(false);

            AudioManager.Instance.PlaySFX("ui_popup_close");

            // The inventory tutorial continues only after the last reveal is dismissed.
            if (PlayerInfo.Instance.myData.isShowSecondTutorialsGoInventory == true)
            {
                UIMainManager.Instance.TutorialGoInvenStart();
            }
        }
    }
    /// <summary>
    /// Rolls a float from 0 to 100 and picks a rank by threshold: up to 3 gives S (about 3%), above
    /// 3 up to 35 gives A (about 32%), and anything higher gives B (about 65%). A uniform pick is
    /// then made within that pool. Example: 20.4 falls in the A band.
    /// </summary>
    private EWeapon GetRandomWeapon_B_S()
    {
        float percent = UnityEngine.Random.Range(0f, 100f);

        EWeapon myWeapon;

        if (percent <= 3f)
        {
            // Random.Range with int bounds excludes the upper bound, so the index stays inside the
            // list. With an empty pool it returns 0 and the indexer throws.
            myWeapon = sRankList[UnityEngine.Random.Range(0, sRankList.Count)];
            Debug.Log("s Rank 무기 spawn");
        }
        else if (percent <= 35f && percent >= 3f)
        {
            myWeapon = aRankList[UnityEngine.Random.Range(0, aRankList.Count)];
            Debug.Log("A Rank 무기 spawn");
        }
        else
        {
            myWeapon = bRankList[UnityEngine.Random.Range(0, bRankList.Count)];
            Debug.Log("B Rank 무기 spawn");
        }

        return myWeapon;
    }

    /// <summary>
    /// Same scheme with different bands: up to 4.5 gives A, above 4.5 up to 30 gives B, and the
    /// remaining 70% gives C. Example: exactly 4.5 lands in A because the first test is inclusive.
    /// </summary>
    private EWeapon GetRandomWeapon_C_A()
    {
        float percent = UnityEngine.Random.Range(0f, 100f);

        EWeapon myWeapon;

        if (percent <= 4.5f)
        {
            myWeapon = aRankList[UnityEngine.Random.Range(0, aRankList.Count)];
            Debug.Log("A Rank 무기 spawn");
        }
        else if (percent <= 30f && percent >= 4.5f)
        {
            myWeapon = bRankList[UnityEngine.Random.Range(0, bRankList.Count)];
            Debug.Log("B Rank 무기 spawn");
        }
        else
        {
            myWeapon = cRankList[UnityEngine.Random.Range(0, cRankList.Count)];
            Debug.Log("C Rank 무기 spawn");
        }

        return myWeapon;
    }

    /// <summary>
    /// Uniform pick from the S pool, used by the diamond draws and every pack payout.
    /// </summary>
    private EWeapon GetRandomWeapon_S()
    {
        float percent = UnityEngine.Random.Range(0f, 100f);

        EWeapon myWeapon = sRankList[UnityEngine.Random.Range(0, sRankList.Count)];
        Debug.Log("S Rank 무기 spawn");

        return myWeapon;
    }


    public void ScrollBlock(bool block)
    {
        UIMainManager.Instance.touchBlockBool = block;
    }

    /// <summary>
    /// Closes the overlay only; getWeaponList keeps its entries until the next gacha draw or
    /// OnEnable clears it.
    /// </summary>
    public void GachaOk()
    {
        gachaDirectionObj.SetActive(false);
    }

    //광고 버튼 활성화
    public void DiaAdButtonOn()
    {
        // These six methods toggle the Button component rather than its GameObject, so a button
        // stays visible but ignores clicks while it is off.
        freeDiaBtn.enabled = true;
    }
    //광고 버튼 비활성화
    public void DiaAdButtonOff()
    {
        freeDiaBtn.enabled = false;
    }

    public void GoldBoxAdButtonOn()
    {
        freeGoldBtn.enabled = true;
    }

    public void GoldBoxAdButtonOff()
    {
        freeGoldBtn.enabled = false;
    }

    public void ExpenGoldBoxAdButtonOn()
    {
        freeExpenGoldBtn.enabled = true;
    }

    public void ExpenGoldBoxAdButtonOff()
    {
        freeExpenGoldBtn.enabled = false;
    }

    /// <summary>
    /// Starts placement "73", passing this object's name and the success method name as strings.
    /// The string must match Success_ShowADSDiamondSuccess below, so renaming either one breaks the
    /// reward.
    /// </summary>
    public void ShowADSDiamond()
    {

        Debug.Log("---------------广告位:73");
        SJ.Instance.showADS(gameObject.name, "Success_ShowADSDiamondSuccess", "73");
    }
    /// <summary>
    /// Callback entry point; msg is ignored.
    /// </summary>
    public void Success_ShowADSDiamondSuccess(string msg)
    {
        ShowADSDiamondSuccess();
    }
    /// <summary>
    /// Grants 10 diamonds with the fly-in timing, stamps the FREE_DIAMOND reward time, and locks
    /// the button. This is the same state OnEnable restores while the cooldown runs.
    /// </summary>
    private void ShowADSDiamondSuccess()
    {

        freeDiaBtnObj.SetActive(false);
        freeDiaCoolObj.SetActive(true);

        // 레드 다이아 10 지급
        PlayerInfo.Instance.AddDiamond(10, true, delay, duration);

        getItemDirectionManager.GetDiamond();

        //광고보고 보상 받은 시간 체크
        PlayerInfo.Instance.ShowAdsDiamondRewardVideo(ERewardVideo.FREE_DIAMOND, 0);

        DiaAdButtonOff();
    }

    public void ShowADSGoldBox()
    {

        Debug.Log("---------------广告位:7");
        SJ.Instance.showADS(gameObject.name, "Success_ShowADSGoldBoxSuccess", "7");
    }
    public void Success_ShowADSGoldBoxSuccess(string msg)
    {
        ShowADSGoldBoxSuccess();
    }
    /// <summary>
    /// Placement "7" reward: eight C–A rolls revealed with the wood box visuals, with no coin cost
    /// or balance check.
    /// </summary>
    private void ShowADSGoldBoxSuccess()
    {

        freeGoldBoxBtnObj.SetActive(false);
        freeGoldBoxCoolObj.SetActive(true);

        //광고보고 보상 받은 시간 체크
        PlayerInfo.Instance.ShowAdsDiamondRewardVideo(ERewardVideo.FREE_GOLDBOX, 10);

        // 무기
        GetWeaponNORMAL_EPIC(8);

        GoldBoxAdButtonOff();
        gachaSystem.SetWoodBox();
    }

    public void ShowADSExpensiveGoldBox()
    {

        Debug.Log("---------------广告位:72");
        SJ.Instance.showADS(gameObject.name, "Success_ShowADSExpensiveGoldBoxSuccess", "72");
    }
    public void Success_ShowADSExpensiveGoldBoxSuccess(string msg)
    {
        ShowADSExpensiveGoldBoxSuccess();
    }

    /// <summary>
    /// Placement "72" reward: two B–S rolls revealed with the silver box visuals.
    /// </summary>
    private void ShowADSExpensiveGoldBoxSuccess()
    {

        freeExpenGoldBoxBtnObj.SetActive(false);
        freeExpenGoldBoxCoolObj.SetActive(true);

        //광고보고 보상 받은 시간 체크
        PlayerInfo.Instance.ShowAdsDiamondRewardVideo(ERewardVideo.FREE_EXPENSIVEGOLDBOX, 30);

        // 무기
        GetWeaponEPIC_UNIQUE(2);

        ExpenGoldBoxAdButtonOff();
        gachaSystem.SetSilverBox();
    }


    /// <summary>
    /// Adds 5000 coins with the fly-in timing plus 10 diamonds with the short timing; this method
    /// checks no balance and deducts nothing.
    /// </summary>
    public void BuyCoinSmall()
    {
        int plus = 10;
        PlayerInfo.Instance.AddCoin(5000, true, delay, duration);

        //레드 다이아 지급 10
        PlayerInfo.Instance.AddDiamond(plus, true, 0f, 0.2f);

        BuyCoin();
        PaymentSound();
    }

    /// <summary>
    /// 55000 coins plus 100 diamonds, in the same order as BuyCoinSmall.
    /// </summary>
    public void BuyCoinMiddle()
    {
        int plus = 100;
        PlayerInfo.Instance.AddCoin(55000, true, delay, duration);

        //레드 다이아 지급 100
        PlayerInfo.Instance.AddDiamond(plus, true, 0f, 0.2f);

        BuyCoin();
        PaymentSound();
    }

    /// <summary>
    /// 600000 coins plus 1000 diamonds; the coin total is well inside int range.
    /// </summary>
    public void BuyCoinLarge()
    {
        int plus = 1000;
        PlayerInfo.Instance.AddCoin(600000, true, delay, duration);

        //레드 다이아 지급 1000
        PlayerInfo.Instance.AddDiamond(plus, true, 0f, 0.2f);

        BuyCoin();
        PaymentSound();
    }

    /// <summary>
    /// The comparison is inclusive: holding exactly the price passes, so 1000 coins for a 1000-coin
    /// draw leaves 0. On failure it shows the translated notEnoughMoney message, so callers only
    /// need to return.
    /// </summary>
    private bool IsMoreHaveCoin(int needCoin)
    {
        if (needCoin <= PlayerInfo.Instance.myData.coin)
        {
            return true;
        }
        else
        {
            UIMainManager.Instance.CenterMessage(LanguageManager.instance.translate("notEnoughMoney"));
            return false;
        }
    }

    /// <summary>
    /// Same check against myData.crystal, the balance that AddDiamond deductions are weighed
    /// against, with notEnoughDiamond as the message.
    /// </summary>
    private bool IsMoreHaveDiamond(int needCoin)
    {
        if (needCoin <= PlayerInfo.Instance.myData.crystal)
        {
            return true;
        }
        else
        {
            UIMainManager.Instance.CenterMessage(LanguageManager.instance.translate("notEnoughDiamond"));
            return false;
        }
    }

    /// <summary>
    /// Starts a purchase through IapManager. The call credits nothing itself;
    /// BuyDiamondSmallSuccess adds the diamonds.
    /// </summary>
    public void BuyDiamondSmall()
    {
        Debug.Log("-------------购买钻石2元---------BuyDiamondSmall");
        IapManager.Instance.BuyDiamondSmall();
    }

    /// <summary>
    /// Across the five tiers the credits are 250, 550, 1200, 2800 and 6000, each with the fly-in
    /// animation.
    /// </summary>
    public void BuyDiamondSmallSuccess()
    {
        PlayerInfo.Instance.AddDiamond(250, true, delay, duration);
        getItemDirectionManager.GetDiamond();
    }

    public void BuyDiamondMiddle()
    {
        Debug.Log("------------购买钻石4元----------BuyDiamondMiddle");
        IapManager.Instance.BuyDiamondMiddle();
    }

    public void BuyDiamondMiddleSuccess()
    {
        PlayerInfo.Instance.AddDiamond(550, true, delay, duration);
        getItemDirectionManager.GetDiamond();
    }

    public void BuyDiamondLarge()
    {
        Debug.Log("-------------购买钻石8元---------BuyDiamondLarge");
        IapManager.Instance.BuyDiamondLarge();
    }

    public void BuyDiamondLargeSuccess()
    {
        PlayerInfo.Instance.AddDiamond(1200, true, delay, duration);
        getItemDirectionManager.GetDiamond();
    }

    public void BuyDiamondLarge2()
    {
        Debug.Log("------------购买钻石16元----------BuyDiamondLarge2");
        IapManager.Instance.BuyDiamondLarge2();
    }

    public void BuyDiamondLargeSuccess2()
    {
        PlayerInfo.Instance.AddDiamond(2800, true, delay, duration);
        getItemDirectionManager.GetDiamond();
    }

    public void BuyDiamondLarge3()
    {
        Debug.Log("------------购买钻石30元----------BuyDiamondLarge3");
        IapManager.Instance.BuyDiamondLarge3();
    }

    public void BuyDiamondLargeSuccess3()
    {
        PlayerInfo.Instance.AddDiamond(6000, true, delay, duration);
        getItemDirectionManager.GetDiamond();
    }

    public void BuyStarterPack()
    {
        Debug.Log("-----------礼包3-----------BuyStarterPack");
        CallPackStarter();
    }

    private void CallPackStarter()
    {
        IapManager.Instance.BuyStarterPack();
    }

    /// <summary>
    /// Adds coins and diamonds, appends three S rolls to getWeaponList, adds the list's entries to
    /// the inventory, and records the purchase.
    /// </summary>
    public void BuyStarterPackSuccess()
    {
        //得到50000金币、50钻，随机3把S级武器
        PlayerInfo.Instance.AddCoin(50000, true, delay, duration);

        PlayerInfo.Instance.AddDiamond(50, true, delay, duration);

        getItemDirectionManager.GetCoin();
        getItemDirectionManager.GetDiamond();

        gachaSystem.SetGoldBox();
        for (int i = 0; i < 3; ++i)
        {
            getWeaponList.Add(GetRandomWeapon_S());
        }

        for (int j = 0; j < getWeaponList.Count; j++)
        {
            InventoryManager.Instance.AddNewWeapon(getWeaponList[j], 1);
        }

        // The reveal waits 2 seconds of real time, past the 1.6 s delay given to the currency
        // animation.
        StartCoroutine(WeaponGetDirection(2f));

        SocialPlatformManager.Instance.GetLegendaryWeapon();

        // Recorded after the payout; PackCheck reads it on the next OnEnable.
        PlayerInfo.Instance.BuyPackge(EStorePack.STARTER);
    }

    public void BuyKnightPack()
    {
        Debug.Log("------------礼包5----------BuyKnightPack");
        CallPackKnight();
    }

    private void CallPackKnight()
    {
        IapManager.Instance.BuyKnightPack();
    }

    /// <summary>
    /// Same sequence as the starter pack, with larger amounts and six rolls.
    /// </summary>
    public void BuyKnightPackSuccess()
    {
        //75,000 코인, 150 다이아, 6개 신화 무기가 나오는 보물상자 열기 모션,
        PlayerInfo.Instance.AddCoin(75000, true, delay, duration);

        PlayerInfo.Instance.AddDiamond(150, true, delay, duration);

        getItemDirectionManager.GetCoin();
        getItemDirectionManager.GetDiamond();

        gachaSystem.SetGoldBox();
        for (int i = 0; i < 6; ++i)
        {
            getWeaponList.Add(GetRandomWeapon_S());
        }

        for (int j = 0; j < getWeaponList.Count; j++)
        {
            InventoryManager.Instance.AddNewWeapon(getWeaponList[j], 1);
        }

        StartCoroutine(WeaponGetDirection(2f));

        SocialPlatformManager.Instance.GetLegendaryWeapon();

        PlayerInfo.Instance.BuyPackge(EStorePack.KNIGHT);
    }

    public void BuyRoyalPack()
    {
        Debug.Log("-----------礼包6-----------BuyRoyalPack");
        CallPackRoyal();
    }

    private void CallPackRoyal()
    {
        IapManager.Instance.BuyRoyalPack();
    }

    public void BuyRoyalPackSuccess()
    {
        //100,000 코인, 250 다이아, 8개 신화 무기가 나오는 보물상자 열기 모션,
        PlayerInfo.Instance.AddCoin(100000, true, delay, duration);

        PlayerInfo.Instance.AddDiamond(250, true, delay, duration);

        getItemDirectionManager.GetCoin();
        getItemDirectionManager.GetDiamond();
        for (int i = 0; i < 8; ++i)
        {
            getWeaponList.Add(GetRandomWeapon_S());
        }

        for (int j = 0; j < getWeaponList.Count; j++)
        {
            InventoryManager.Instance.AddNewWeapon(getWeaponList[j], 1);
        }

        StartCoroutine(WeaponGetDirection(2f));

        SocialPlatformManager.Instance.GetLegendaryWeapon();

        PlayerInfo.Instance.BuyPackge(EStorePack.ROYAL);
    }

    public void BuySuperRoyalPack()
    {
        Debug.Log("-----------礼包15-----------BuySuperRoyalPack");
        CallPackSuperRoyal();
    }

    private void CallPackSuperRoyal()
    {
        IapManager.Instance.BuySuperRoyalPack();
    }

    /// <summary>
    /// Twenty S rolls. Instead of revealing them directly, it runs the pet step first, and the
    /// purchase is recorded before the social notification.
    /// </summary>
    public void BuySuperRoyalPackSuccess()
    {
        PlayerInfo.Instance.AddCoin(250000, true, delay, duration);

        PlayerInfo.Instance.AddDiamond(750, true, delay, duration);

        getItemDirectionManager.GetCoin();
        getItemDirectionManager.GetDiamond();

        // 펫 랜덤 지급
        gachaSystem.SetGoldBox();
        for (int i = 0; i < 20; ++i)
        {
            getWeaponList.Add(GetRandomWeapon_S());
        }

        for (int j = 0; j < getWeaponList.Count; j++)
        {
            InventoryManager.Instance.AddNewWeapon(getWeaponList[j], 1);
        }

        StartCoroutine(SuperRoyalPackPetGetDirection(2f));

        PlayerInfo.Instance.BuyPackge(EStorePack.SUPERROYAL);

        SocialPlatformManager.Instance.GetLegendaryWeapon();
    }

    /// <summary>
    /// Checks ownership of pets 1 to 10 before waiting, so a pet gained during the wait isn't
    /// counted. If any pet is missing the pet draw panel opens; if all ten are owned it stays
    /// closed and 300 diamonds are given instead. It then waits until the panel is inactive, which
    /// passes at once when it never opened, and opens the weapon reveal after a further 0.5 s.
    /// </summary>
    IEnumerator SuperRoyalPackPetGetDirection(float time)
    {
        bool isPetFull = true;

        for (int i = 1; i < 11; i++)
        {
            if (false == PlayerInfo.Instance.IsHavePet((EPet)i))
            {
                isPetFull = false;
            }
        }

        if (time != 0f)
        {
            // This wait uses scaled time, unlike WeaponGetDirection, so it stretches or stalls
            // with Time.timeScale.
            yield return new WaitForSeconds(time);
        }

        if (false == isPetFull)
        {
            gachaPetObj.SetActive(true);
        }
        else
        {
            gachaPetObj.SetActive(false);

            PlayerInfo.Instance.AddDiamond(300, true, 0f, 0.2f);
        }

        yield return new WaitUntil(() => !gachaPetObj.activeSelf);


        StartCoroutine(WeaponGetDirection(0.5f));
    }

    private void BuyDiamondSuccess()
    {
        getItemDirectionManager.GetDiamond();
    }

    /// <summary>
    /// Plays the coin fly-in; it is called at the end of each BuyCoin tier.
    /// </summary>
    public void BuyCoin()
    {
        getItemDirectionManager.GetCoin();
    }
}
