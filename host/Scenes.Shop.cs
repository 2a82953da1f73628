// The main menu's shop page.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
    static void ShopPage(UIMainManager ui, RectTransform canvas, UI_Store store, Transform prefabs)
    {
        Kids(store, "-gachaDirectionObj=GachaDirection noAdsBtn=NoAdsButton noAdsSoldout=NoAdsSoldOut coinDoubleBtn=CoinDoubleButton"
            + " coinDoubleSoldout=CoinDoubleSoldOut packStarterBtn=StarterPackButton packStarterSoldout=StarterPackSoldOut"
            + " packKnightBtn=KnightPackButton packKnightSoldout=KnightPackSoldOut packRoyalBtn=RoyalPackButton packRoyalSoldout=RoyalPackSoldOut"
            + " packSuperRoyalBtn=SuperRoyalPackButton packSuperRoyalSoldout=SuperRoyalPackSoldOut freeDiaBtn=FreeDiamondButton"
            + " freeDiaCoolObj=FreeDiamondCoolTime freeGoldBtn=FreeGoldBoxButton freeGoldBoxCoolObj=FreeGoldBoxCoolTime"
            + " freeExpenGoldBtn=FreeExpensiveGoldBoxButton freeExpenGoldBoxCoolObj=FreeExpensiveGoldBoxCoolTime"
            + " pay_gift_1=PayGift1 pay_gift_2=PayGift2 diamond_line=DiamondLine diamond_UI_1=Diamond1 diamond_UI_2=Diamond2 ads_line=AdsLine");
        Set(store, "freeDiaBtnObj", G(store, "freeDiaBtn"), "freeGoldBoxBtnObj", G(store, "freeGoldBtn"),
            "freeExpenGoldBoxBtnObj", G(store, "freeExpenGoldBtn"));
        Kids(store, "ads_UI1=Ad1 ads_UI2=Ad2 ads_UI3=Ad3", Go("Ads", store.transform).transform);
    }
}
