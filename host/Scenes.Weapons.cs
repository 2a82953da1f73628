// The main menu's weapon page: the inventory and its weapon slots.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
    static void WeaponPage(UIMainManager ui, RectTransform canvas, UI_Inventory inventory, Transform prefabs)
    {
        Kids(inventory, "weaponScrollObj=WeaponList weaponSlotManager=EquipmentSlotManager");
        Kids(inventory.weaponSlotManager, "checkTextActives*4=CheckOn checkTextInActives*4=CheckOff");

    }
}
