/*
 * Runs the weapon inventory screen. It is a singleton panel that lists weapon slots through
 * EquipmentSlotManager, shows the equipped weapon's stats in an info panel, and passes selection,
 * equip and upgrade requests on to InventoryManager. A weapon picked in the list is held in
 * mySelectedWeapon and shown in WeaponInfoPopup. The info panel always reads the equipped key,
 * myData.selectWeaponKey, so the two can show different weapons. After any change to levels,
 * counts or the equipped key, the slot list and RefreshInfoData run again so slots, buttons and
 * texts stay in step.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UI_Inventory : MonoBehaviour
{
    #region 싱글톤
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so callers must cope with null while no panel exists.
    /// </summary>
    public static UI_Inventory Instance;
    #endregion

    #region 장착창 슬롯매니저
    [SerializeField] public EquipmentSlotManager weaponSlotManager;
    #endregion

    #region 무기
    [SerializeField] private GameObject weaponScrollObj;
    [SerializeField] private CharacterWeapon charWeapon;
    [SerializeField] private Image upgradeFlashImage;
    [SerializeField] private ParticleSystem upgradeParticle;
    [SerializeField] private Transform upgradeSlotTrans;
    #endregion

    #region 장비 정보
    [Header("Info")]
    [SerializeField] private Text infoNameText;
    [SerializeField] private Text atkValueText;
    [SerializeField] private Text royalPowerText;
    [SerializeField] private Text royalAtkValueText;
    [SerializeField] private Text levelText;
    [SerializeField] private Text expText;
    [SerializeField] private Text classText;
    [SerializeField] private Text upgradePrice;
    [SerializeField] private Text upgradeInactivePrice;
    [SerializeField] private Image nowExpImage;
    [SerializeField] private Image weaponImage;
    [SerializeField] private Image infoBgImage;
    [SerializeField] private Image skillIconImage;
    [SerializeField] private Sprite infoSpriteCommon;
    [SerializeField] private Sprite infoSpriteEpic;
    [SerializeField] private Sprite infoSpriteUnique;
    [SerializeField] private Sprite infoSpriteLegendary;
    [SerializeField] private GameObject expFullObj;
    [SerializeField] private GameObject upgradeBtn;
    [SerializeField] private GameObject upgradeBtnInactive;

    [SerializeField] public WeaponInfoPopup weaponInfoPopup;

    [SerializeField] private GameObject royalInfoObj;
    #endregion

    private void Awake()
    {
        Instance = this;
        // The weapon list is switched on at startup, before any tab call, so the first view
        // already shows it.
        weaponScrollObj.SetActive(true);
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    private void OnEnable()
    {
        // Rebuilds slot states each time the panel is shown, because ownership or levels may have
        // changed while it was hidden.
        weaponSlotManager.Refresh();
    }

    private void AllInActive()
    {
        // Only refreshes the info panel. mySelectedWeapon keeps its last value.
        UnSelectEquipment();
    }

    public void WeaponScrollOn()
    {
        AllInActive();
        weaponScrollObj.SetActive(true);
        weaponSlotManager.Refresh();
    }
    /// <summary>
    /// Set only by SelectWeapon. EquipSelectedEquipment and UpgradeSelectWeapon read its baseData,
    /// so a weapon must be selected before either runs.
    /// </summary>
    [HideInInspector] public MyWeaponData mySelectedWeapon { get; private set; } = null;
    public void UnSelectEquipment()
    {
        RefreshInfoData();
    }

    public void SelectWeapon(MyWeaponData weaponInfo)
    {
        mySelectedWeapon = weaponInfo;
        // Hands the new selection to the slot manager before the popup is filled, so the slot
        // visuals match the weapon being shown.
        weaponSlotManager.AllUnSelectSlot(mySelectedWeapon);
        weaponInfoPopup.SetWeapon(weaponInfo);
        AudioManager.Instance.PlaySFX("ui_card_select");
    }

    public void EquipWeapon()
    {
        RefreshInfoData();
    }

    public void EquipSelectedEquipment()
    {
        AudioManager.Instance.PlaySFX("ui_equip");
        // The key is cast to int to look up the slot. A missing slot returns null and is skipped,
        // so equipping still goes ahead without a visual change.
        var nowWeaponSlot = weaponSlotManager.GetWeaponSlot((int)InventoryManager.Instance.myData.selectWeaponKey);
        if (nowWeaponSlot != null)
        {
            nowWeaponSlot.EquippedOff();
        }
        // The old slot is turned off before the key changes, because afterwards its key would no
        // longer be known. The new slot is then found using the updated key.
        InventoryManager.Instance.myData.selectWeaponKey = mySelectedWeapon.baseData.weaponKey;
        var newWeaponSlot = weaponSlotManager.GetWeaponSlot((int)InventoryManager.Instance.myData.selectWeaponKey);
        if (newWeaponSlot != null)
        {
            newWeaponSlot.EquippedOn();
        }
        // The character's weapon is refreshed before saving, so the key that is saved is the one
        // already shown on the character.
        charWeapon.ReFresh();
        InventoryManager.Instance.SaveData();

        weaponInfoPopup.gameObject.SetActive(false);
    }

    public void UpgradeSelectWeapon()
    {
        // Upgrades the weapon picked in the popup, not the equipped one. The popup is filled again
        // so it shows the new level. Nothing changes in the UI if InventoryManager refuses the
        // upgrade.
        if (InventoryManager.Instance.UpgradeWeapon(mySelectedWeapon.baseData.weaponKey))
        {
            AudioManager.Instance.PlaySFX("ui_equipment_upgrade");
            weaponSlotManager.Refresh();
            weaponInfoPopup.SetWeapon(mySelectedWeapon);
            RefreshInfoData();
            // The success effect plays only while the popup is open, so an upgrade started
            // elsewhere gives no popup animation.
            if (weaponInfoPopup.gameObject.activeSelf)
            {
                weaponInfoPopup.UpgradeSuccessEffect();
            }
        }
        else
        {
            Debug.Log("Upgrade Failed");
        }
    }

    private void UpgradeSuccess()
    {
        upgradeFlashImage.gameObject.SetActive(true);
        upgradeFlashImage.color = Color.white;
        // Killing running tweens first lets a repeated upgrade restart the flash. The image goes
        // fully white, waits 0.3 s, fades alpha to 0 over 0.4 s, then hides.
        upgradeFlashImage.DOKill();
        upgradeFlashImage.DOColor(new Color(1, 1, 1, 0), 0.4f).SetDelay(0.3f)
            .OnComplete(() =>
            {
                upgradeFlashImage.gameObject.SetActive(false);
            });

        upgradeParticle.Play();

        upgradeSlotTrans.DOKill();
        // The slot jumps to 1.3 times its size and shrinks back to 1 over 0.5 s. DOKill stops an
        // earlier scale tween from fighting this one.
        upgradeSlotTrans.localScale = Vector3.one * 1.3f;

        upgradeSlotTrans.DOScale(1, 0.5f);
    }

    public void UpgradeMyWeapon()
    {
        // Upgrades the equipped weapon, unlike UpgradeSelectWeapon, and plays the panel's own
        // flash, particle and scale effect.
        if (InventoryManager.Instance.UpgradeWeapon(InventoryManager.Instance.myData.selectWeaponKey))
        {
            AudioManager.Instance.PlaySFX("ui_equipment_upgrade");

            Debug.Log("Upgrade Success");
            weaponSlotManager.Refresh();
            RefreshInfoData();
            UpgradeSuccess();
        }
        else
        {
            Debug.Log("Upgrade Failed");
        }
    }

    private void RefreshInfoData()
    {
        // Always shows the equipped weapon. If InventoryManager has no data for that key, every
        // field keeps its old content.
        var selectWeapon = InventoryManager.Instance.GetWeaponData(InventoryManager.Instance.myData.selectWeaponKey);
        if (selectWeapon != null)
        {
            var weaponSkillStat = DataManager.Instance.GetSkillData(selectWeapon.baseData.weaponSkill);
            skillIconImage.sprite = weaponSkillStat.skillIcon;

            // Class maps C, B, A and S to the common, epic, unique and legendary backgrounds. Any
            // other class leaves the previous sprite in place.
            switch (selectWeapon.baseData.weaponClass)
            {
                case EObjectClass.C:
                    infoBgImage.sprite = infoSpriteCommon;
                    break;
                case EObjectClass.B:
                    infoBgImage.sprite = infoSpriteEpic;
                    break;
                case EObjectClass.A:
                    infoBgImage.sprite = infoSpriteUnique;
                    break;
                case EObjectClass.S:
                    infoBgImage.sprite = infoSpriteLegendary;
                    break;
                default:
                    break;
            }
            infoNameText.text = LanguageManager.instance.translate(selectWeapon.baseData.weaponName);
            infoNameText.font = LanguageManager.instance.getLanguageFont();

            // Stays empty for an unmapped class, so translate receives an empty key.
            string classKey = string.Empty;
            switch (selectWeapon.baseData.weaponClass)
            {
                case EObjectClass.C:
                    classKey = "common";
                    break;
                case EObjectClass.B:
                    classKey = "epic";
                    break;
                case EObjectClass.A:
                    classKey = "unique";
                    break;
                case EObjectClass.S:
                    classKey = "legendary";
                    break;
                default:
                    break;
            }
            classText.text = LanguageManager.instance.translate(classKey);
            classText.font = LanguageManager.instance.getLanguageFont();


            // Level 30 is the cap. At or above it the exact counts are hidden and the level text
            // always reads 30, even for a higher stored level.
            if (selectWeapon.Level >= 30)//max 도달
            {
                levelText.text = "Lv." + 30 + " (MAX)";
                expText.text = "MAX";
            }
            else
            {
                levelText.text = string.Format("Lv.{0}", selectWeapon.Level.ToString());
                expText.text = string.Format("{0}/{1}", selectWeapon.HaveCount, selectWeapon.NextNeedCount);
            }


            // The float cast keeps the fraction. For example, 3 of 5 gives 0.6 fill and an
            // inactive button, while 5 of 5 gives 1.0 and enables the upgrade checks below.
            float expRatio = (float)selectWeapon.HaveCount / selectWeapon.NextNeedCount;
            nowExpImage.fillAmount = expRatio;

            upgradePrice.text = selectWeapon.needCoin.ToString("N0");
            upgradeInactivePrice.text = selectWeapon.needCoin.ToString("N0");
            //업그레이드
            if (expRatio >= 1f)
            {
                // With enough counts, the coin balance alone decides whether the active or the
                // inactive button shows, for example 1,000 coins against a 1,200 price shows the
                // inactive one.
                upgradeBtnInactive.SetActive(false);
                if (PlayerInfo.Instance.myData.coin >= selectWeapon.needCoin)//돈있음
                {
                    upgradeBtn.SetActive(true);
                    upgradeBtnInactive.SetActive(false);
                }
                else//돈없음
                {
                    upgradeBtn.SetActive(false);
                    upgradeBtnInactive.SetActive(true);
                }

                // The level cap overrides the coin result: the button stays inactive and the
                // full-exp marker is hidden even with enough coins.
                if (selectWeapon.Level >= 30)//업그레이드 최대점
                {
                    expFullObj.SetActive(false);
                    upgradeBtn.SetActive(false);
                    upgradeBtnInactive.SetActive(true);
                    upgradeInactivePrice.text = selectWeapon.needCoin.ToString("MAX");
                }
                else
                {
                    expFullObj.SetActive(true);
                }
            }
            else
            {
                // Without enough counts the upgrade is never offered. At the cap the bar is drawn
                // full, whatever the counts are.
                expFullObj.SetActive(false);
                upgradeBtn.SetActive(false);
                upgradeBtnInactive.SetActive(true);
                if (selectWeapon.Level >= 30)//업그레이드 최대점
                {
                    nowExpImage.fillAmount = 1f;
                }
            }

            weaponImage.sprite = selectWeapon.baseData.weaponSprite;
            var atk = selectWeapon.Damage;
            atkValueText.text = atk.ToStringN0();

            int bonusPercent = InventoryManager.Instance.GetBonusPercent();
            // The bonus is a percentage of base attack, for example 1,250 attack at 20 percent
            // gives +250. Both texts show the same percent.
            var royalAtk = atk * bonusPercent / 100;
            royalPowerText.text = string.Format("+{0}%", bonusPercent);
            royalAtkValueText.text = string.Format("+{0} ({1}%)", royalAtk.ToStringN0(), bonusPercent);
        }
    }

    public void RoyalInfoToggle()
    {
        // Flips the royal info panel between shown and hidden on each call.
        if(royalInfoObj.activeSelf)
        {
            royalInfoObj.SetActive(false);
        }
        else
        {
            royalInfoObj.SetActive(true);
        }
    }
}
