// The main menu's costume page: the dressing room with its tabs, the costume slots (named "Head Knight",
// "Hat Cap" ... for commands), the selected slots and the buy popup; and the body parts (CharacterCostume)
// of the dressing room's hero and of the main page's hero.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
    /// <summary>
    /// Fields are wired in order: each G call reads a field that an earlier Kids or Set has just
    /// filled.
    /// </summary>
    static void CostumePage(UIMainManager ui, RectTransform canvas, UI_DressingRoom room, Transform prefabs)
    {
        // "-buyPopup" leaves the popup's object inactive.
        Kids(room, "characterTrans=Hero characterPopupPos=PopupPoint slotManager=CostumeSlotManager headSelectedSlot=HeadSlot"
            + " clothesSelectedSlot=ClothesSlot pantsSelectedSlot=PantsSlot hatSelectedSlot=HatSlot shieldSelectedSlot=ShieldSlot -buyPopup=CostumeBuyPopup");
        // Each selected slot gets whatever component its field's type names (SelectedSlot here),
        // which then takes its own icon children.
        foreach (string part in new[] { "head", "clothes", "pants", "hat", "shield" })
            Kids(G(room, part + "SelectedSlot").GetComponent<SelectedSlot>(), "myImage=Icon oriIconObj=DefaultIcon");
        // Dress returns the CharacterCostume it added; only the dressing room's one is stored,
        // while the main hero's is reached through its object.
        room.characterCostume = Dress(G(room, "characterTrans"));
        Dress(G(ui, "mainCharAnim"));
        G(room, "characterPopupPos").transform.localPosition = new Vector3(0, 400, 0);
        string[] tabs = { "Head", "Clothes", "Pants", "Hat", "Shield" };
        // Binds room's public method named "Open" + tab, e.g. OpenHat; CreateDelegate throws if no
        // such method exists.
        foreach (string tab in tabs)
            OnClick(Go(tab + "Tab", room.transform), (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), room, "Open" + tab));

        Kids(room.slotManager, "gridTransGold=GoldSlots gridTransAD=AdSlots gridTransDia=DiamondSlots lineTemp=Line");
        CostumeSlot slot = Go("CostumeSlot", prefabs, typeof(RectTransform), typeof(CostumeSlot)).GetComponent<CostumeSlot>();
        Kids(slot, "mySlotBgImage=Background myInsideImage=Inside myImage=Icon myNameText=Name priceTextObj=Price coinObj=CoinIcon"
            + " diamondObj=DiamondIcon adsObj=AdIcon -equippedTextObj=Equipped");
        // Adds a Text to the object made for priceTextObj and stores that Text in priceText.
        Set(slot, "priceText", Comp<Text>(G(slot, "priceTextObj")));
        OnClick(slot.gameObject, slot.SelectThis);
        // Each slot's command name comes from its type and that type's data key, e.g. a hat slot
        // gives "Hat " plus myHatData.key.
        Comp<NameTag>(slot.gameObject).label = g =>
        {
            CostumeSlot s = g.GetComponent<CostumeSlot>();
            object[] keys = { s.myHeadData.key, s.myClothesData.key, s.myPantsData.key, s.myHatData.key, s.myShieldData.key };
            // Assumes mySlotType's int values run 0 to 4 in the order of tabs.
            return tabs[(int)s.mySlotType] + " " + keys[(int)s.mySlotType];
        };
        // This template stays under the inactive prefabs root; the slot manager receives it as
        // costumeSlotSrc.
        Set(room.slotManager, "costumeSlotSrc", slot.gameObject);

        CostumeBuyPopup popup = G(room, "buyPopup").GetComponent<CostumeBuyPopup>();
        // Kids returns the popup, so Find fetches the child it just named Panel.
        Transform panel = Kids(popup, "panelTrans=Panel").transform.Find("Panel");
        Kids(popup, "mySlotBgImage=Background mySlotInsideBgImage=Inside costumeIconImage=Icon nameText=Name priceText=Price"
            + " coinObj=CoinIcon diamondObj=DiamondIcon adsObj=AdIcon", panel);
        OnClick(Go("CostumeBuyButton", panel), popup.Buy);
        OnClick(Go("CostumeCloseButton", panel), room.CloseBuyPopup);
    }

    /// A character's body parts: CharacterCostume on the hero and one sprite renderer child per part.
    public static CharacterCostume Dress(GameObject hero)
    {
        // Kids returns the same CharacterCostume as a Component, so the cast holds.
        return (CharacterCostume)Kids(Comp<CharacterCostume>(hero), "hatSR=Hat headSR=Head shieldSR=Shield neckSR=Neck bodySR=Body"
            + " leftArmSR=LeftArm leftElbowSR=LeftElbow leftHandSR=LeftHand rightArmSR=RightArm rightElbowSR=RightElbow rightHandSR=RightHand"
            + " buttSR=Butt leftFootSR=LeftFoot leftLeg2SR=LeftLeg2 leftLeg1SR=LeftLeg1 rightFootSR=RightFoot rightLeg2SR=RightLeg2 rightLeg1SR=RightLeg1");
    }
}
