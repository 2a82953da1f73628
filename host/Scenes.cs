// The game's scenes, as builders registered with the engine: the shortest code that creates the real
// classes a scene holds, sets their serialized fields and sets them going. Fields no job touches stay unset.
using System;
using System.Linq;
using Percent;
using Percent.Event;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene(0, "Splash", Splash);
        Engine.RegisterScene(1, "Opening", Opening);
        Engine.RegisterScene(-1, "MainUI", MainUI);
        Engine.RegisterScene(2, "Game", Game);
        Engine.RegisterScene(-1, "DemoScene", Demo);
    }

    /// Splash: Go and the managers that live across scenes (their Awake keeps them).
    static void Splash()
    {
        Root("PlayerInfo", false, typeof(PlayerInfo));
        DataManager data = Root("DataManager", false, typeof(DataManager)).GetComponent<DataManager>();
        LoadData(data);
        Transform pets = Prefabs("@PetPrefabs", true);
        foreach (PetData p in data.petDataList) p.petPrefabs = Go(p.key.ToString(), pets, typeof(SpriteRenderer), typeof(Pet));
        Root("AudioManager", false, typeof(AudioManager));
        Root("@IAPManager", false, typeof(PercentTracker), typeof(IapManager));
        Root("SocialPlatformManager", false, typeof(SocialPlatformManager));
        Root("StageDataManager", false, typeof(StageDataManager));
        Root("ObjectPoolManager", false, typeof(ObjectPoolManager));
        Kids(Root("FrontUI", true, typeof(Canvas), typeof(FrontUI)).GetComponent<FrontUI>(),
            "gamestartLoadingGroup=GameStartLoading loadingGroup=Loading touchBlockObj=TouchBlock inappLoadingObj=InappLoading");
        Root("CrossPromotion", false, typeof(CrossPromotion));
        Root("EventSystem", false, typeof(EventSystem));
        Root("Go", false, typeof(Go));
        Activate();
    }

    /// Opening: GoMain holds the MainUI load until its opening animation has played once.
    static void Opening()
    {
        Kids(Root("GoMain", false, typeof(GoMain)).GetComponent<GoMain>(), "openingAnim=Opening");
        Activate();
    }

    /// The main menu: five pages side by side (weapon, costume, main, pet, shop) under a scrolling rect that the
    /// bottom buttons and a swipe move, the top bar with coins and diamonds, the logo with its hidden bonus, and the
    /// popups: settings (sound, music, leaderboard, achievements, credits, privacy), rate us, tutorials, how-to-get.
    static void MainUI()
    {
        UIMainManager ui = Root("UIMainManager", false, typeof(UIMainManager)).GetComponent<UIMainManager>();
        ui.eventSystem = Root("EventSystem", false, typeof(EventSystem)).GetComponent<EventSystem>();
        Root("Main Camera", false, typeof(Camera)).tag = "MainCamera";
        RectTransform canvas = (RectTransform)Root("Canvas", true, typeof(Canvas)).transform;
        canvas.sizeDelta = new Vector2(1080, 1920);
        RectTransform scroll = Add<RectTransform>("Scroll", canvas);
        string[] names = { "Weapon", "Costume", "Main", "Pet", "Shop" };
        Type[] types = { typeof(UI_Inventory), typeof(UI_DressingRoom), typeof(RectTransform), typeof(UI_Pet), typeof(UI_Store) };
        Transform[] pages = names.Select((n, i) => Go(n + "Page", scroll, types[i]).transform).ToArray();
        Set(ui, "myCanvasRect", canvas, "scrollTrans", scroll, "scrollListTrans", pages, "scrollAnimCurve", new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1)));
        Action<string, Transform, UnityAction> button = (n, parent, action) => OnClick(Go(n, parent), action);

        Transform top = Kids(Add<MainTopInfoUI>("TopInfo", canvas), "coinText=Coin crystalText=Diamond").transform;
        Kids(ui, "topSceneName=Title", top);
        Transform bar = Add<RectTransform>("BottomBar", canvas);
        GameObject[] on = new GameObject[5], off = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            int index = i;
            GameObject pageButton = Go(names[i] + "Button", bar);
            OnClick(pageButton, () => ui.ScrollMoveIndex(index));
            (on[i] = Go(names[i] + "ButtonOn", pageButton.transform)).SetActive(i == 2);
            (off[i] = Go(names[i] + "ButtonOff", pageButton.transform)).SetActive(i != 2);
        }
        Set(ui, "activeDownButtons", on, "inactiveDownButtons", off);
        Kids(ui, "logoTrans=Logo mainCharAnim=Hero gameStartBtnTrans=GameStartButton>GameStart youtubeBtnTrans=YoutubeButton>OpenURLYoutube"
            + " facebookBtnTrans=FacebookButton>OpenURLFaceBook", pages[2]);
        button("SettingButton", pages[2], ui.SettingOn);
        Kids(ui, "-tutorialObjs=Tutorial -tutorial2GoShop=TutorialGoShop -tutorial2GaCha=TutorialGacha -tutorial2GoInven=TutorialGoInventory"
            + " -tutorial2Upgrade=TutorialUpgrade -weaponLimitRewardPopupObj=WeaponLimitRewardPopup -howToGetObj=HowToGet -giftPanel=GiftPanel"
            + " -gameStartPopupObj=GameStartPopup -settingPopupObj=SettingPopup -rateUsPopup=RateUsPopup getItemDirection=GetItemDirection"
            + " -touchBlockObj=TouchBlock", canvas);
        button("GiftBuyButton", ui.giftPanel.transform, ui.pay);
        button("GiftCloseButton", ui.giftPanel.transform, ui.close);
        GameStartPopup startPopup = G(ui, "gameStartPopupObj").GetComponent<GameStartPopup>();
        button("CloseButton", startPopup.transform, startPopup.Close);
        StageButtons(ui, startPopup);

        // First run: the tutorial stage (-1); after it, to the shop and, after the tutorial chest, to the inventory.
        button("TutorialStartButton", G(ui, "tutorialObjs").transform, () => startPopup.SetStage(-1));
        button("TutorialGoShopButton", G(ui, "tutorial2GoShop").transform, () => { ui.ScrollMoveIndex(4); ui.TutorialGoShopComplete(); });
        button("TutorialGoInventoryButton", G(ui, "tutorial2GoInven").transform, () => { ui.ScrollMoveIndex(0); ui.TutorialGoInventoryComplete(); });

        // Settings: UIMainManager's sound and music switches (the On button shows while it is off), the rest SettingPopup's.
        SettingPopup setting = Comp<SettingPopup>(Comp<CanvasGroup>(G(ui, "settingPopupObj")).gameObject);
        Transform panel = Kids(setting, "panelRectTransform=Panel -creditObj=Credit").transform.Find("Panel");
        Set(setting, "canvasGroup", setting.gameObject);
        Kids(ui, "soundOn=SoundOnButton>SoundOn soundOff=SoundOffButton>SoundOff musicOn=MusicOnButton>MusicOn musicOff=MusicOffButton>MusicOff", panel);
        button("LeaderboardButton", panel, setting.LeaderBoard);
        button("AchievementButton", panel, setting.Achievement);
        button("CreditButton", panel, setting.Credit);
        button("CreditCloseButton", G(setting, "creditObj").transform, setting.CreditOff);
        button("PrivacyButton", panel, setting.ShowPravicy);
        PrivacyPolicy policy = Go("PrivacyPolicyButton", panel, typeof(PrivacyPolicy)).GetComponent<PrivacyPolicy>();
        OnClick(policy.gameObject, policy.OpenPolicy);
        button("SettingCloseButton", panel, setting.Close);

        RateUsPopup rate = Comp<RateUsPopup>(Comp<CanvasGroup>(G(ui, "rateUsPopup")).gameObject);
        Transform ratePanel = Add<RectTransform>("RateUsPanel", rate.transform);
        Set(rate, "canvasGroup", rate.gameObject, "popupTrans", ratePanel);
        button("RateUsYesButton", ratePanel, rate.RateUsYes);
        button("RateUsCloseButton", ratePanel, rate.RateUsClose);

        // The reward burst (icons fly to the top bar's counters) and the logo's hidden bonus: hold the logo, drag it up
        // above -200, let go; the hidden button that fades in gives the diamonds.
        Transform prefabs = Prefabs("Prefabs");
        Set(G(ui, "getItemDirection").GetComponent<GetItemDirection>(), "imageSrc", Go("GetItemIcon", prefabs, typeof(RectTransform), typeof(Image),
            typeof(GetItemDirectionMove)), "diamondTarget", top.Find("Diamond"), "coinTarget", top.Find("Coin"));
        RectTransform logo = (RectTransform)G(ui, "logoTrans").transform;
        logo.anchoredPosition = new Vector2(0, -300);
        Comp<Image>(logo.gameObject);
        GameObject hidden = Go("HiddenButton", pages[2], typeof(CanvasGroup));
        hidden.SetActive(false);
        OnClick(hidden, Set(Comp<LogoHidden>(logo.gameObject), "hiddenButtonCanvasGroup", hidden, "getItemDirection", G(ui, "getItemDirection")).GetHiddenItem);

        WeaponPage(ui, canvas, pages[0].GetComponent<UI_Inventory>(), prefabs);
        CostumePage(ui, canvas, pages[1].GetComponent<UI_DressingRoom>(), prefabs);
        PetPage(ui, canvas, pages[3].GetComponent<UI_Pet>(), prefabs);
        ShopPage(ui, canvas, pages[4].GetComponent<UI_Store>(), prefabs);
        Activate();
    }
}
