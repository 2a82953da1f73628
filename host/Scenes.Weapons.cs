// The main menu's weapon page: the equipped weapon's panel (upgrade, royal power info with the Royal Blade's
// four checks), the weapon slots (copies of a slot template named "Weapon KEY" for commands), the weapon info
// popup (upgrade, equip); beside it the main page's mini slot and the hero's CharacterWeapon, the level-cap
// refund popup and the tutorial's upgrade step.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
    /// The start's name for the sprite a renderer shows ("Sprite KEY"): the hero's weapon is seen by its picture.
    public class SpriteTag : MonoBehaviour
    {
        void LateUpdate() { Sprite s = GetComponent<SpriteRenderer>().sprite; gameObject.name = "Sprite " + (s ? s.name : "none"); }
    }

    static void WeaponPage(UIMainManager ui, RectTransform canvas, UI_Inventory inventory, Transform prefabs)
    {
        // The equipped weapon: its stats, the upgrade button (UpgradeMyWeapon) or its disabled twin, the royal power info.
        Transform info = Add<RectTransform>("EquippedInfo", inventory.transform);
        Kids(inventory, "infoBgImage=InfoBackground weaponImage=InfoIcon skillIconImage=InfoSkillIcon infoNameText=InfoName classText=InfoClass"
            + " levelText=InfoLevel nowExpImage=InfoExp expText=InfoExpText -expFullObj=InfoExpFull atkValueText=InfoAtk royalPowerText=InfoRoyalPower"
            + " royalAtkValueText=InfoRoyalAtk upgradeBtn=InfoUpgradeButton>UpgradeMyWeapon upgradeBtnInactive=InfoUpgradeDisabled"
            + " -upgradeFlashImage=InfoUpgradeFlash upgradeParticle=InfoUpgradeParticle -royalInfoObj=RoyalInfo", info);
        OnClick(Go("RoyalInfoButton", info), inventory.RoyalInfoToggle);
        Kids(inventory, "upgradePrice=Price", G(inventory, "upgradeBtn").transform);
        Kids(inventory, "upgradeInactivePrice=Price", G(inventory, "upgradeBtnInactive").transform);
        Set(inventory, "upgradeSlotTrans", G(inventory, "weaponImage").transform);

        // The slot list; the Royal Blade's checks (SWORD_04, AXE_04, SPEAR_04, STICK_04 at level 5) in the royal info.
        GameObject list = Go("WeaponList", inventory.transform);
        EquipmentSlotManager manager = Comp<EquipmentSlotManager>(list);
        Set(inventory, "weaponScrollObj", list, "weaponSlotManager", manager);
        Kids(manager, "gridTrans*4=Grid");
        Transform royalInfo = G(inventory, "royalInfoObj").transform;
        string[] royal = { "SWORD_04", "AXE_04", "SPEAR_04", "STICK_04" };
        Func<string, Text> check = t => { Text x = Add<Text>("Check", royalInfo); x.text = t; return x; };
        Set(manager, "checkTextActives", royal.Select(k => check(k + " Lv.5: done")), "checkTextInActives", royal.Select(k => check(k + " Lv.5: not yet")));

        // A slot template: its frame is its own Image; one Level text takes both level fields (the last write shows "Locked").
        EquipmentSlot slot = Go("WeaponSlot", prefabs, typeof(RectTransform), typeof(Image), typeof(Button), typeof(EquipmentSlot)).GetComponent<EquipmentSlot>();
        Kids(slot, "equipmentImage=Icon skillIconImage=SkillIcon equipmentNameText=Name tierText=Tier levelText=Level expBarObj=ExpBar"
            + " -equippedObj=Equipped -lockBlackObj=Lock -isNewObj=New");
        Set(slot, "panelTransform", slot.transform, "bgSlotBoxImage", slot.gameObject, "equipmentLevelText", G(slot, "levelText"));
        Kids(slot, "expImage=Exp haveCount=Count -expFullObj=ExpFull", G(slot, "expBarObj").transform);
        Comp<NameTag>(slot.gameObject).label = g => "Weapon " + g.GetComponent<EquipmentSlot>().weaponData.baseData.weaponKey;
        Set(manager, "equipmentSlotSrc", slot.gameObject);

        // The weapon info popup that a slot opens: upgrade (UpgradeSelectWeapon), equip (EquipSelectedEquipment), close.
        WeaponInfoPopup popup = ((UI_Inventory)Kids(inventory, "-weaponInfoPopup=WeaponInfoPopup")).weaponInfoPopup;
        Comp<CanvasGroup>(popup.gameObject);
        Transform panel = Kids(popup, "panelRectTransform=Panel").transform.Find("Panel");
        Kids(popup, "slotBgImage=Background weaponImage=Icon skillIcon=SkillIcon classText=Class nameText=Name weaponLevelText=Level expImageTop=Exp"
            + " expText=ExpText weaponAtkText=Atk weaponNextAtkText=NextAtk weaponRoyalPowerText=RoyalPower weaponNextRoyalPowerText=NextRoyalPower"
            + " arrowUpImageTrans=UpArrow upgradeButtonObj=UpgradeButton upgradeDisableButtonObj=UpgradeDisabledButton equipButtonObj=EquipButton"
            + " equipDisableButtonObj=EquipDisabledButton -upgradeFlashImage=UpgradeFlash upgradeParticle=UpgradeParticle", panel);
        Kids(popup, "priceText=Price", G(popup, "upgradeButtonObj").transform);
        Kids(popup, "priceText2=Price", G(popup, "upgradeDisableButtonObj").transform);
        Set(popup, "upgradeSlotTrans", G(popup, "weaponImage").transform);
        OnClick(G(popup, "upgradeButtonObj"), inventory.UpgradeSelectWeapon);
        OnClick(G(popup, "equipButtonObj"), inventory.EquipSelectedEquipment);
        OnClick(Go("PopupCloseButton", panel), () => { popup.Close(); popup.gameObject.SetActive(false); });

        // The main page: the equipped weapon's mini slot, and the hero's weapon (CharacterWeapon makes a copy of the template).
        GameObject hero = G(ui, "mainCharAnim");
        Kids(Go("WeaponMiniSlot", hero.transform.parent, typeof(SelectedWeaponMiniSlot)).GetComponent<SelectedWeaponMiniSlot>(),
            "weaponImage=Icon weaponNameText=Name weaponDamageText=Damage weaponBonusDamageText=Bonus totalBonusText=TotalBonus");
        GameObject weapon = Go("HeroWeapon", prefabs, typeof(SpriteRenderer), typeof(WeaponBase), typeof(SpriteTag));
        Set(weapon.GetComponent<WeaponBase>(), "spriteRenderer", weapon);
        Set(inventory, "charWeapon", Set(Go("Weapon", hero.transform, typeof(CharacterWeapon)).GetComponent<CharacterWeapon>(), "weaponObjSrc", weapon));

        // Weapon levels above 30 (older saves): the refund popup, whose button shows after 4 s.
        Kids(ui, "weaopnLimitRewardDiaText=RefundDiamonds weaponLimitRewardButtonObj=WeaponLimitRewardButton>WeaponLimitRewardRecive",
            G(ui, "weaponLimitRewardPopupObj").transform);

        // The first run's last step: upgrade the equipped weapon, then the tutorial ends.
        OnClick(Go("TutorialUpgradeButton", G(ui, "tutorial2Upgrade").transform), () => { inventory.UpgradeMyWeapon(); ui.TutorialUpgradeComplete(); });
    }
}
