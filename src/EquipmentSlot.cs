/*
 * Fills an inventory slot from a weapon's data and passes clicks to the inventory screen.
 * SetEquipmentSlot stores the weapon, sets every visual from its level, tier, skill, new flag and
 * progress, and then marks the slot equipped if the weapon's key matches the saved selected key.
 * SelectThis passes the weapon to UI_Inventory, opens the info popup and clears the new flag.
 * UnSelect resets the panel and the click handler. Awake must run before SetEquipmentSlot, because
 * the level branches use myButton.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class EquipmentSlot : MonoBehaviour
{
    [HideInInspector]
    public Button myButton;
    public MyWeaponData weaponData { get; private set; }

    [SerializeField]
    private Image bgSlotBoxImage;

    [SerializeField]
    private Image equipmentImage;

    [SerializeField]
    private Image skillIconImage;

    [SerializeField]
    private Text equipmentNameText;

    [SerializeField]
    private Text equipmentLevelText;

    [SerializeField]
    private Text tierText;

    [SerializeField]
    private Text levelText;

    [SerializeField]
    private Text haveCount;

    [SerializeField]
    private Image expImage;

    [SerializeField]
    private Transform panelTransform;

    [SerializeField]
    private GameObject equippedObj;

    [SerializeField]
    private GameObject lockBlackObj;

    [SerializeField]
    private GameObject isNewObj;

    [SerializeField]
    private GameObject expBarObj;

    [SerializeField]
    private GameObject expFullObj;

    [SerializeField]
    private Sprite bgCommonSprite; // 일반 프레임

    [SerializeField]
    private Sprite bgRareSprite; // 고급 프레임

    [SerializeField]
    private Sprite bgUniqueSprite; // 레어 프레임

    [SerializeField]
    private Sprite bgLegendarySprite; // 전설 프레임

    private void Awake() {
        // This needs a Button on the same object, because both the listener below and the lock
        // branches use myButton.
        myButton = GetComponent<Button>();
        myButton.onClick.AddListener(SelectThis);
    }

    public void SetEquipmentSlot(MyWeaponData weaponData) {
        this.weaponData = weaponData;
        //슬롯 이미지
        equipmentImage.sprite = weaponData.baseData.weaponSprite;
        //슬롯 이름
        equipmentNameText.text = weaponData.baseData.weaponName;

        //슬롯 레벨
        if(weaponData.Level >= 30) {
            // Level 30 is the cap, so any level at or above it shows as 30; for example, level 31
            // still prints Lv. 30 (MAX).
            equipmentLevelText.text = $"Lv. 30 (MAX)";
        } else {
            equipmentLevelText.text = $"Lv. {weaponData.Level}";
        }


        //tier에 따라 바뀌는 전부 
        tierText.text = this.weaponData.baseData.weaponClass.ToString();       
        Color color = myColor.GetObjectTierColor(this.weaponData.baseData.weaponClass);

        //아이콘
        SkillData skillData = DataManager.Instance.GetSkillData(this.weaponData.baseData.weaponSkill);
        skillIconImage.sprite = skillData.skillIcon;


        // Picks the frame sprite by tier (C common, B rare, A unique, S legendary); any other
        // class leaves the current frame sprite unchanged.
        switch (weaponData.baseData.weaponClass) {
            case EObjectClass.C:
                bgSlotBoxImage.sprite = bgCommonSprite;
                break;
            case EObjectClass.B:
                bgSlotBoxImage.sprite = bgRareSprite;
                break;
            case EObjectClass.A:
                bgSlotBoxImage.sprite = bgUniqueSprite;
                break;
            case EObjectClass.S:
                bgSlotBoxImage.sprite = bgLegendarySprite;
                break;
        }


        //슬롯 레벨이 0일때 잠김 / 1이상이면 잠금 X
        if (this.weaponData.Level == 0) {
            // Level 0 is the locked state: the picture turns black, the progress bar hides and the
            // button is disabled, so the slot cannot be clicked.
            levelText.text = LanguageManager.instance.translate("lock");
            equipmentImage.color = Color.black;
            levelText.font = LanguageManager.instance.getLanguageFont();
            expBarObj.SetActive(false);
            lockBlackObj.SetActive(true);
            myButton.enabled = false;
        } else {
            // Restores everything the lock branch changes, because a slot that was set up earlier
            // as locked keeps those values.
            myButton.enabled = true;
            equipmentImage.color = Color.white;
            if (weaponData.Level >= 30) {
                levelText.text = "Lv." + 30 + " (MAX)";
                haveCount.text = "MAX";
            } else {
                levelText.text = "Lv." + weaponData.Level;
                // For example, a HaveCount of 3 and a NextNeedCount of 5 show as 3 / 5.
                haveCount.text = $"{this.weaponData.HaveCount} / {this.weaponData.NextNeedCount}";
            }
            lockBlackObj.SetActive(false);
            expBarObj.SetActive(true);
        }
        //isNew
        if (this.weaponData.isNew) {
            isNewObj.SetActive(true);
        } else {
            isNewObj.SetActive(false);
        }

        //경험치
        expImage.fillAmount = Mathf.Clamp01((float)weaponData.HaveCount / weaponData.NextNeedCount);
        // The fill is HaveCount divided by NextNeedCount and clamped to the range 0 to 1; for
        // example, 3 / 5 gives 0.6 and 7 / 5 gives 1. The full marker shows only when the bar is
        // full below level 30.
        if (expImage.fillAmount >= 1) {
            if (weaponData.Level >= 30) {
                expFullObj.SetActive(false);
            } else {
                expFullObj.SetActive(true);
            }
        } else {
            if (weaponData.Level >= 30) {
                // At the cap the bar is forced to full even when the counts would give less.
                expImage.fillAmount = 1;
            }
            expFullObj.SetActive(false);
        }

        //장착여부에 따른 장착한 슬롯 
        if (weaponData.baseData.weaponKey == InventoryManager.Instance.myData.selectWeaponKey) {
            // EquippedOn also calls UI_Inventory.EquipWeapon, so every setup of the matching slot
            // triggers that call.
            EquippedOn();
        } else {
            EquippedOff();
        }
    }

    //장착된오브젝트 활성화
    public void EquippedOn() {
        UI_Inventory.Instance.EquipWeapon();
        equippedObj.SetActive(true);
    }

    //장착된오브젝트 비활성화
    public void EquippedOff() {
        equippedObj.SetActive(false);
    }

    public void SelectThis() {
        //선택한 무기 강화팝업으로 
        UI_Inventory.Instance.SelectWeapon(weaponData);
        UI_Inventory.Instance.weaponInfoPopup.gameObject.SetActive(true);

        if (weaponData.isNew) {
            // The flag is cleared and saved on the first click only; later clicks skip the save.
            weaponData.isNew = false;
            InventoryManager.Instance.SaveData();
            isNewObj.SetActive(false);
        }

    }

    public void UnSelect() {
        // Killing the panel's tweens first stops a running scale tween from overwriting the reset
        // to 1.
        panelTransform.DOKill();
        panelTransform.localScale = Vector3.one;
        if (UI_Inventory.Instance.mySelectedWeapon == weaponData) {
            UI_Inventory.Instance.UnSelectEquipment();
        }
        // Removing all listeners and then adding SelectThis leaves exactly one click handler, even
        // if other listeners were added earlier.
        myButton.onClick.RemoveAllListeners();
        myButton.onClick.AddListener(SelectThis);
    }
}
