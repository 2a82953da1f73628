// The game's scenes, as builders registered with the engine: the shortest code that creates the real
// classes a scene holds, sets their serialized fields and sets them going. Fields no job touches stay unset.
using System;
using System.Linq;
using Percent;
using Percent.Event;
using UnityEngine;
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

    /// The main menu: five pages side by side (weapon, costume, main, pet, shop) under a scrolling rect,
    /// the top bar with coins and diamonds, the bottom buttons that scroll to a page, and the popups.
    static void MainUI()
    {
        UIMainManager ui = Root("UIMainManager", false, typeof(UIMainManager)).GetComponent<UIMainManager>();
        Root("EventSystem", false, typeof(EventSystem));
        RectTransform canvas = (RectTransform)Root("Canvas", true, typeof(Canvas)).transform;
        canvas.sizeDelta = new Vector2(1080, 1920);
        RectTransform scroll = Add<RectTransform>("Scroll", canvas);
        string[] names = { "Weapon", "Costume", "Main", "Pet", "Shop" };
        Type[] types = { typeof(UI_Inventory), typeof(UI_DressingRoom), typeof(RectTransform), typeof(UI_Pet), typeof(UI_Store) };
        Transform[] pages = names.Select((n, i) => Go(n + "Page", scroll, types[i]).transform).ToArray();
        Set(ui, "myCanvasRect", canvas, "scrollTrans", scroll, "scrollListTrans", pages, "scrollAnimCurve", new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1)));

        Transform top = Kids(Add<MainTopInfoUI>("TopInfo", canvas), "coinText=Coin crystalText=Diamond").transform;
        Kids(ui, "topSceneName=Title", top);
        Transform bar = Add<RectTransform>("BottomBar", canvas);
        GameObject[] on = new GameObject[5], off = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            int index = i;
            GameObject button = Go(names[i] + "Button", bar);
            OnClick(button, () => ui.ScrollMoveIndex(index));
            (on[i] = Go(names[i] + "ButtonOn", button.transform)).SetActive(i == 2);
            (off[i] = Go(names[i] + "ButtonOff", button.transform)).SetActive(i != 2);
        }
        Set(ui, "activeDownButtons", on, "inactiveDownButtons", off);
        Kids(ui, "logoTrans=Logo mainCharAnim=Hero gameStartBtnTrans=GameStartButton>GameStart youtubeBtnTrans=YoutubeButton>OpenURLYoutube"
            + " facebookBtnTrans=FacebookButton>OpenURLFaceBook", pages[2]);
        Kids(ui, "-tutorialObjs=Tutorial -tutorial2GoShop=TutorialGoShop -tutorial2GaCha=TutorialGacha -tutorial2GoInven=TutorialGoInventory"
            + " -weaponLimitRewardPopupObj=WeaponLimitRewardPopup -howToGetObj=HowToGet -giftPanel=GiftPanel -gameStartPopupObj=GameStartPopup", canvas);
        OnClick(Go("GiftBuyButton", ui.giftPanel.transform), ui.pay);
        OnClick(Go("GiftCloseButton", ui.giftPanel.transform), ui.close);
        GameStartPopup startPopup = G(ui, "gameStartPopupObj").GetComponent<GameStartPopup>();
        OnClick(Go("CloseButton", startPopup.transform), startPopup.Close);

        Transform prefabs = Prefabs("Prefabs");
        WeaponPage(ui, canvas, pages[0].GetComponent<UI_Inventory>(), prefabs);
        CostumePage(ui, canvas, pages[1].GetComponent<UI_DressingRoom>(), prefabs);
        PetPage(ui, canvas, pages[3].GetComponent<UI_Pet>(), prefabs);
        ShopPage(ui, canvas, pages[4].GetComponent<UI_Store>(), prefabs);
        Activate();
    }
}
