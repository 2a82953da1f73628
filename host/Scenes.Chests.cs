// The shop's weapon chests: wood, silver and gold, one and ten, each opening the shop's StorePopup with its
// StoreInfo; the reveal (GachaSystem on the shop's GachaDirection: tap Next for each weapon, OK to leave) and
// the tutorial's chest (1000 coins for SWORD_01).
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
    static void ShopChests(UIMainManager ui, RectTransform canvas, UI_Store store, Transform prefabs)
    {
        StorePopup popup = G(store, "storePopup").GetComponent<StorePopup>();
        Transform chests = Add<RectTransform>("Chests", store.transform);
        string[] names = { "WoodBox", "Wood10Box", "SilverBox", "Silver10Box", "GoldBox", "Gold10Box" };
        string[] fields = { "woodBox", "wood10Box", "sliverBox", "sliver10Box", "goldBox", "gold10Box" };
        string[] prices = { "1,000", "10,000", "5,000", "50,000", "100", "1,000" };
        UnityAction[] buys = { store.WoodBox, store.Wood10Box, store.SilverBox, store.Silver10Box, store.GoldBox, store.Gold10Box };
        for (int i = 0; i < 6; i++)
        {
            StoreInfo info = new StoreInfo { nameText = "store_" + names[i], contentText = "store_" + names[i] + "_info", priceText = prices[i], isDiamond = i >= 4 };
            UnityAction buy = buys[i];
            Set(store, fields[i], info);
            OnClick(Go(names[i] + "Button", chests), () => { popup.SetPopup(info, buy); popup.gameObject.SetActive(true); });
        }
        Set(ui, "tutoDisableShopObj", new[] { chests.gameObject });

        // The reveal: GachaSystem on the direction itself, so that its last Next (which hides it) and OK both close it.
        GameObject direction = G(store, "gachaDirectionObj");
        GachaSystem gacha = Comp<GachaSystem>(direction);
        Set(store, "gachaSystem", gacha);
        Kids(store, "blackImage=Black", direction.transform);
        Kids(gacha, "chestImage=Chest contentTrans=Content");
        OnClick(Go("GachaNextButton", direction.transform), store.ShowNext);
        OnClick(Go("GachaOkButton", direction.transform), store.GachaOk);
        GetItemSlot slot = Go("GetItemSlot", prefabs, typeof(RectTransform), typeof(GetItemSlot)).GetComponent<GetItemSlot>();
        Kids(slot, "slotBgImage=Background objectImage=Icon flashImage=Flash objectName=Name objectNameToo=NameShadow");
        Set(gacha, "getItemSlotSrc", slot.gameObject);

        // The tutorial's chest: buy it, then the tutorial moves on (to the inventory once the weapon is revealed).
        OnClick(Go("TutorialGachaButton", G(ui, "tutorial2GaCha").transform), () => { store.WoodBoxTutorial(); ui.TutorialGaChaComplete(); });
    }
}
