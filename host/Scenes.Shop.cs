// The main menu's shop page: the free ad rewards with their cool-down texts, the coin bundles, the diamond
// packs and daily packs (real money, through IapManager), no-ads, coin double, restore, and the StorePopup
// that a coin bundle or pack row opens with its StoreInfo before the purchase is confirmed.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
    static void ShopPage(UIMainManager ui, RectTransform canvas, UI_Store store, Transform prefabs)
    {
        Transform page = store.transform;
        ui.ui_store = store;
        // Each pair assigns an in-app product field on the IapManager instance its store product
        // id, so the purchase calls below resolve to these ids.
        Set(IapManager.Instance, "inapp_no_ads", "royalblade_no_ads", "inapp_coin_double", "royalblade_coin_double",
            "inapp_pack_starter", "royalblade_pack_starter", "inapp_pack_knight", "royalblade_pack_knight",
            "inapp_pack_royal", "royalblade_pack_royal", "inapp_pack_superroyal", "royalblade_pack_superroyal",
            "inapp_diamond_small", "royalblade_diamond_small", "inapp_diamond_middle", "royalblade_diamond_middle",
            "inapp_diamond_large", "royalblade_diamond_large", "inapp_diamond_large2", "royalblade_diamond_2800",
            "inapp_diamond_large3", "royalblade_diamond_6000");
        Kids(store, "-gachaDirectionObj=GachaDirection ads_line=AdsLine diamond_line=DiamondLine");

        // Free ad rewards: Ads/Ad1 gold box (slot 7), Ad2 expensive gold box (72), Ad3 diamonds (73).
        Transform ads = Add<RectTransform>("Ads", page);
        Kids(store, "ads_UI1=Ad1 ads_UI2=Ad2 ads_UI3=Ad3", ads);
        string[] fields = { "freeGoldBtn", "freeExpenGoldBtn", "freeDiaBtn" };
        string[] objs = { "freeGoldBoxBtnObj", "freeExpenGoldBoxBtnObj", "freeDiaBtnObj" };
        string[] cools = { "freeGoldBoxCoolObj", "freeExpenGoldBoxCoolObj", "freeDiaCoolObj" };
        string[] names = { "FreeGoldBox", "FreeExpensiveGoldBox", "FreeDiamond" };
        // These arrays and the ones above are parallel and indexed by the loop counter, so their
        // order must match: index 1 pairs ads_UI2 with FreeExpensiveGoldBox,
        // ShowADSExpensiveGoldBox, ExpenGoldBoxAdButtonOn and FREE_EXPENSIVEGOLDBOX.
        UnityAction[] show = { store.ShowADSGoldBox, store.ShowADSExpensiveGoldBox, store.ShowADSDiamond };
        UnityAction[] on = { store.GoldBoxAdButtonOn, store.ExpenGoldBoxAdButtonOn, store.DiaAdButtonOn };
        ERewardVideo[] kinds = { ERewardVideo.FREE_GOLDBOX, ERewardVideo.FREE_EXPENSIVEGOLDBOX, ERewardVideo.FREE_DIAMOND };
        for (int i = 0; i < 3; i++)
        {
            // Rows are found by built names, so i = 0 reads ads_UI1, the Ad1 child of Ads.
            Transform row = G(store, "ads_UI" + (i + 1)).transform;
            GameObject button = Go(names[i] + "Button", row), cool = Go(names[i] + "CoolTime", row, typeof(Text), typeof(ShowAdsDiamondCoolTimeText));
            // The cool-down text starts hidden and the button shown; the timer's rewardType picks
            // which reward's cool-down it counts.
            cool.SetActive(false);
            Set(store, fields[i], OnClick(button, show[i]), objs[i], button, cools[i], cool);
            ShowAdsDiamondCoolTimeText timer = Set(cool.GetComponent<ShowAdsDiamondCoolTimeText>(), "rewardType", kinds[i]);
            // The handler is copied into a local because a C# for loop shares one counter across
            // iterations; a lambda reading on[i] would run after the loop with i = 3 and fail.
            UnityAction buttonOn = on[i];
            // When the cool-down ends, the text hides, the button returns and the page's own
            // button-on handler runs.
            timer.overEvent.AddListener(() => { cool.SetActive(false); button.SetActive(true); buttonOn(); });
        }

        // The confirmation pop-up, and the rows that open it with their StoreInfo (names are keys of the strings table).
        StorePopup popup = Go("StorePopup", canvas, typeof(StorePopup)).GetComponent<StorePopup>();
        // The pop-up stays hidden until an offer row fills and shows it.
        popup.gameObject.SetActive(false);
        Transform panel = Kids(popup, "myPanel=Panel").transform.Find("Panel");
        Kids(popup, "itemIconImage=Icon itemNameText=Name contentText=Content priceTypeImage=PriceType starParticleObj=StarParticle bgParticleObj=BgParticle", panel);
        // The Price text and its transform are the same object, stored under two fields.
        Set(popup, "priceText", Add<Text>("Price", panel), "priceTrans", panel.Find("Price"));
        OnClick(Go("BuyButton", panel), popup.DoIt);
        OnClick(Go("CloseButton", panel), popup.Close);
        Set(store, "storePopup", popup);
        // Registers a StoreInfo on the page under the given field and makes the button open the
        // pop-up with it, passing the purchase action that BuyButton's DoIt is left to confirm.
        Action<GameObject, string, string, UnityAction> offer = (button, field, price, buy) =>
        {
            // The price's currency sign alone decides the kind: "¥3" gives isInapp true and
            // isDiamond false, while "0" gives isInapp false and isDiamond true.
            bool inapp = price.StartsWith("¥");
            // Name and content are table keys built from the field, so "goldSmall" becomes
            // "store_goldSmall" and "store_goldSmall_info".
            StoreInfo info = new StoreInfo { nameText = "store_" + field, contentText = "store_" + field + "_info", priceText = price, isInapp = inapp, isDiamond = !inapp };
            Set(store, field, info);
            OnClick(button, () => { popup.SetPopup(info, buy); popup.gameObject.SetActive(true); });
        };

        // Coin bundles (the code charges nothing for them), diamond packs, daily packs, no-ads, coin double, restore.
        Transform coins = Add<RectTransform>("Coins", page);
        // Coin bundles take the "0" price, so they go through the pop-up as diamond items.
        offer(Go("GoldSmallButton", coins), "goldSmall", "0", store.GoldSmall);
        offer(Go("GoldMiddleButton", coins), "goldMiddle", "0", store.GoldMiddle);
        offer(Go("GoldLargeButton", coins), "goldLarge", "0", store.GoldLarge);
        Kids(store, "diamond_UI_1=Diamond1 diamond_UI_2=Diamond2 pay_gift_1=PayGift1 pay_gift_2=PayGift2");
        // Diamond packs call their purchase directly, with no pop-up step.
        OnClick(Go("DiamondSmallButton", store.diamond_UI_1.transform), store.BuyDiamondSmall);
        OnClick(Go("DiamondMiddleButton", store.diamond_UI_1.transform), store.BuyDiamondMiddle);
        OnClick(Go("DiamondLargeButton", store.diamond_UI_1.transform), store.BuyDiamondLarge);
        OnClick(Go("DiamondLarge2Button", store.diamond_UI_2.transform), store.BuyDiamondLarge2);
        OnClick(Go("DiamondLarge3Button", store.diamond_UI_2.transform), store.BuyDiamondLarge3);
        Kids(store, "packStarterBtn=StarterPackButton packStarterSoldout=StarterPackSoldOut packKnightBtn=KnightPackButton"
            + " packKnightSoldout=KnightPackSoldOut", store.pay_gift_1.transform);
        Kids(store, "packRoyalBtn=RoyalPackButton packRoyalSoldout=RoyalPackSoldOut packSuperRoyalBtn=SuperRoyalPackButton"
            + " packSuperRoyalSoldout=SuperRoyalPackSoldOut", store.pay_gift_2.transform);
        // Packs carry "¥" prices, so their StoreInfo is marked in-app.
        offer(G(store, "packStarterBtn"), "package_starter", "¥3", store.BuyStarterPack);
        offer(G(store, "packKnightBtn"), "package_knight", "¥5", store.BuyKnightPack);
        offer(G(store, "packRoyalBtn"), "package_royal", "¥6", store.BuyRoyalPack);
        offer(G(store, "packSuperRoyalBtn"), "package_superroyal", "¥15", store.BuySuperRoyalPack);
        Kids(store, "noAdsBtn=NoAdsButton>BuyNoADS noAdsSoldout=NoAdsSoldOut coinDoubleBtn=CoinDoubleButton>BuyCoinDouble coinDoubleSoldout=CoinDoubleSoldOut");
        OnClick(Go("RestoreButton", page), store.Restore);

        // The page shares the main menu's getItemDirection object rather than making its own.
        Set(store, "getItemDirectionManager", G(ui, "getItemDirection"));
        // The super royal pack's pet: a copy of the pet page's egg pop-up on this page.
        GameObject petGacha = UnityEngine.Object.Instantiate(G(canvas.Find("Scroll").Find("PetPage").GetComponent<UI_Pet>(), "gachaObject"), page);
        // Instantiate names the copy with a "(Clone)" suffix, so the name is reset to match the
        // pet page's.
        petGacha.name = "PetGacha";
        // The same copy fills both the object field and the pet field.
        Set(store, "gachaPetObj", petGacha, "gachaPet", petGacha);
        ShopChests(ui, canvas, store, prefabs);
    }
}
