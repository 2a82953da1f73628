// The main menu's costume page: the dressing room.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
    static void CostumePage(UIMainManager ui, RectTransform canvas, UI_DressingRoom room, Transform prefabs)
    {
        Kids(room, "characterTrans=Hero slotManager=CostumeSlotManager headSelectedSlot=HeadSlot clothesSelectedSlot=ClothesSlot"
            + " pantsSelectedSlot=PantsSlot hatSelectedSlot=HatSlot shieldSelectedSlot=ShieldSlot");
        foreach (string part in new[] { "head", "clothes", "pants", "hat", "shield" })
            Kids(G(room, part + "SelectedSlot").GetComponent<SelectedSlot>(), "myImage=Icon oriIconObj=DefaultIcon");

    }
}
