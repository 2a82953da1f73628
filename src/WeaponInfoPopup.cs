/*
 * Fills a weapon detail popup from one MyWeaponData and plays its open and upgrade animations.
 * SetWeapon sets the rarity frame, name, level, attack, bonus percent, progress bar and next-level
 * preview, then picks the enabled or disabled version of the upgrade and equip buttons. OnEnable
 * replays the fade and scale-in each time the object is activated, and UpgradeSuccessEffect adds a
 * flash, particle burst and slot bounce on request. Level 30 is treated as the cap everywhere:
 * progress shows full, texts read MAX, and the next-level rows and up arrow are hidden.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class WeaponInfoPopup : MonoBehaviour
{
    [SerializeField]
    private ParticleSystem upgradeParticle;
    [SerializeField]
    private Image slotBgImage;
    [SerializeField]
    private Image weaponImage;
    [SerializeField]
    private Image expImageTop;
    [SerializeField]
    private Image skillIcon;
    [SerializeField]
    private Image upgradeFlashImage;
    [SerializeField]
    private Text classText;
    [SerializeField]
    private Text nameText;
    [SerializeField]
    private Text expText;
    [SerializeField]
    private Text priceText;
    [SerializeField]
    private Text priceText2;
    [SerializeField]
    private Text weaponLevelText;
    [SerializeField]
    private Text weaponAtkText;
    [SerializeField]
    private Text weaponNextAtkText;
    [SerializeField]
    private Text weaponRoyalPowerText;
    [SerializeField]
    private Text weaponNextRoyalPowerText;
    [SerializeField]
    private CanvasGroup canvasGroup;
    [SerializeField]
    private RectTransform upgradeSlotTrans;

    /// <summary>
    /// Assigned in Awake from this object's own RectTransform, so any value set elsewhere is
    /// replaced on load.
    /// </summary>
    [HideInInspector]
    public RectTransform rectTransform;

    [SerializeField]
    private RectTransform panelRectTransform;

    [SerializeField]
    private RectTransform arrowUpImageTrans;

    [SerializeField]
    private GameObject upgradeButtonObj;

    [SerializeField]
    private GameObject equipButtonObj;

    [SerializeField]
    private GameObject upgradeDisableButtonObj;

    [SerializeField]
    private GameObject equipDisableButtonObj;

    [SerializeField]
    private Sprite uiBoxCommonSprite;

    [SerializeField]
    private Sprite uiBoxEpicSprite;

    [SerializeField]
    private Sprite uiBoxUniqueSprite;

    [SerializeField]
    private Sprite uiBoxLegendarySprite;

    /// <summary>
    /// Holds the weapon from the most recent SetWeapon call; every later step in that method reads
    /// from this field.
    /// </summary>
    private MyWeaponData selectedWeaponData;

    private void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
        // Replaces any inspector-assigned group with this object's own CanvasGroup, so the fade in
        // OnEnable always acts on the popup itself.
        canvasGroup = GetComponent<CanvasGroup>();
    }

    private void OnEnable()
    {
        // Each opening starts with the flash hidden, whatever state an earlier
        // UpgradeSuccessEffect left it in.
        upgradeFlashImage.gameObject.SetActive(false);
        canvasGroup.alpha = 0f;
        // The popup fades from alpha 0 to 1 over 0.2s while the panel grows from 0.95 to 1 with an
        // elastic ease after a 0.1s delay.
        canvasGroup.DOFade(1f, 0.2f);
        panelRectTransform.localScale = Vector3.one * 0.95f;
        panelRectTransform.DOScale(1f, 0.3f).SetEase(Ease.OutElastic).SetDelay(0.1f);
    }

    public void SetWeapon(MyWeaponData weaponData)
    {
        selectedWeaponData = weaponData;
        // Upgrade progress as a 0–1 fraction; for example, 3 of 5 gives 0.6 and 7 of 5 clamps to
        // 1. It also controls the preview layout further down.
        float expRatio = Mathf.Clamp01((float)selectedWeaponData.HaveCount / selectedWeaponData.NextNeedCount);
        // At the cap the bar is drawn full, whatever the counts are.
        if (selectedWeaponData.Level >= 30)
        {
            expImageTop.fillAmount = 1f;
        }
        else
        {
            expImageTop.fillAmount = expRatio;
        }
        weaponImage.sprite = selectedWeaponData.baseData.weaponSprite;
        nameText.text = LanguageManager.instance.translate(selectedWeaponData.baseData.weaponName);
        nameText.font = LanguageManager.instance.getLanguageFont();
        if (selectedWeaponData.Level >= 30)
        {
            expText.text = "MAX";
            priceText.text = "MAX";
            priceText2.text = "MAX";
        }
        else
        {
            // Shows the raw counts, such as "3/5", not the clamped fraction.
            expText.text = string.Format("{0}/{1}", selectedWeaponData.HaveCount, selectedWeaponData.NextNeedCount);
            // N0 adds group separators and no decimals, so 12345 becomes "12,345" in cultures that
            // use commas.
            priceText.text = selectedWeaponData.needCoin.ToString("N0");
            priceText2.text = selectedWeaponData.needCoin.ToString("N0");
        }
        weaponAtkText.text = string.Format("{0} {1}", LanguageManager.instance.translate("atk"), selectedWeaponData.Damage.ToStringN0());
        weaponAtkText.font = LanguageManager.instance.getLanguageFont();
        if (selectedWeaponData.Level >= 30)
        {
            weaponLevelText.text = string.Format("Lv. {0} (MAX)", 30);
        }
        else
        {
            weaponLevelText.text = "Lv." + selectedWeaponData.Level.ToString();
        }
        weaponRoyalPowerText.text = string.Format("{0} +{1}%", LanguageManager.instance.translate("royalpower"), selectedWeaponData.BonusPercent.ToString("N0"));
        weaponRoyalPowerText.font = LanguageManager.instance.getLanguageFont();
        SkillData skillData = DataManager.Instance.GetSkillData(selectedWeaponData.baseData.weaponSkill);
        skillIcon.sprite = skillData.skillIcon;
        string classKey = string.Empty;
        // C, B, A and S map to the common, epic, unique and legendary frame and label key. Any
        // other class leaves the previous sprite in place and passes an empty key to translate.
        switch (selectedWeaponData.baseData.weaponClass)
        {
            case EObjectClass.C:
                slotBgImage.sprite = uiBoxCommonSprite;
                classKey = "common";
                break;
            case EObjectClass.B:
                slotBgImage.sprite = uiBoxEpicSprite;
                classKey = "epic";
                break;
            case EObjectClass.A:
                slotBgImage.sprite = uiBoxUniqueSprite;
                classKey = "unique";
                break;
            case EObjectClass.S:
                slotBgImage.sprite = uiBoxLegendarySprite;
                classKey = "legendary";
                break;
        }
        classText.text = LanguageManager.instance.translate(classKey);
        classText.font = LanguageManager.instance.getLanguageFont();
        // Reaching 1 means HaveCount is at least NextNeedCount, so the next-level attack and bonus
        // are previewed. Below that, only the current stats are shown.
        if (expRatio >= 1f)
        {
            if (selectedWeaponData.Level >= 30)
            {
                arrowUpImageTrans.gameObject.SetActive(false);
            }
            else
            {
                arrowUpImageTrans.gameObject.SetActive(true);
            }
            // The next-level texts are turned on only below the cap. The block below then hides
            // them again at the cap, even though their text is still written.
            if (!weaponNextAtkText.gameObject.activeSelf && selectedWeaponData.Level < 30)
            {
                weaponNextAtkText.gameObject.SetActive(true);
            }
            weaponNextAtkText.text = string.Format("{0} {1}", LanguageManager.instance.translate("atk"), selectedWeaponData.NextDamage.ToStringN0());
            weaponNextAtkText.font = LanguageManager.instance.getLanguageFont();
            if (!weaponNextRoyalPowerText.gameObject.activeSelf && selectedWeaponData.Level < 30)
            {
                weaponNextRoyalPowerText.gameObject.SetActive(true);
            }
            if (selectedWeaponData.Level >= 30)
            {
                weaponNextRoyalPowerText.gameObject.SetActive(false);
                weaponNextAtkText.gameObject.SetActive(false);
            }
            weaponNextRoyalPowerText.text = string.Format("{0} +{1}%", LanguageManager.instance.translate("royalpower"), selectedWeaponData.NextBonusPercent.ToString("N0"));
            weaponNextRoyalPowerText.font = LanguageManager.instance.getLanguageFont();
            // At the cap the current stats sit centered at y = -15. Below the cap they move up to
            // y = 10 and the preview rows go under them at y = -35, forming two lines.
            if (selectedWeaponData.Level >= 30)
            {
                Vector3 textPos = weaponAtkText.rectTransform.anchoredPosition3D;
                textPos.y = -15f;
                weaponAtkText.rectTransform.anchoredPosition3D = textPos;
                textPos = weaponRoyalPowerText.rectTransform.anchoredPosition3D;
                textPos.y = -15f;
                weaponRoyalPowerText.rectTransform.anchoredPosition3D = textPos;
            }
            else
            {
                Vector3 textPos = weaponAtkText.rectTransform.anchoredPosition3D;
                textPos.y = 10f;
                weaponAtkText.rectTransform.anchoredPosition3D = textPos;
                textPos = weaponRoyalPowerText.rectTransform.anchoredPosition3D;
                textPos.y = 10f;
                weaponRoyalPowerText.rectTransform.anchoredPosition3D = textPos;
                textPos = weaponNextAtkText.rectTransform.anchoredPosition3D;
                textPos.y = -35f;
                weaponNextAtkText.rectTransform.anchoredPosition3D = textPos;
                textPos = weaponNextRoyalPowerText.rectTransform.anchoredPosition3D;
                textPos.y = -35f;
                weaponNextRoyalPowerText.rectTransform.anchoredPosition3D = textPos;
            }
        }
        else
        {
            // Without enough pieces the layout matches the capped one: current stats centered at
            // -15, with the arrow and both preview rows hidden.
            Vector3 textPos = weaponAtkText.rectTransform.anchoredPosition3D;
            textPos.y = -15f;
            weaponAtkText.rectTransform.anchoredPosition3D = textPos;
            textPos = weaponRoyalPowerText.rectTransform.anchoredPosition3D;
            textPos.y = -15f;
            weaponRoyalPowerText.rectTransform.anchoredPosition3D = textPos;
            arrowUpImageTrans.gameObject.SetActive(false);
            weaponNextAtkText.gameObject.SetActive(false);
            weaponNextRoyalPowerText.gameObject.SetActive(false);
        }
        // Buttons change only for owned weapons. For an unowned weapon both pairs keep the state
        // the previous SetWeapon call left.
        if (selectedWeaponData.IsHave)
        {
            if (selectedWeaponData.Level >= 30)
            {
                upgradeButtonObj.SetActive(false);
                upgradeDisableButtonObj.SetActive(true);
            }
            else if (selectedWeaponData.HaveCount >= selectedWeaponData.NextNeedCount)
            {
                // The upgrade button is live only when the weapon is below level 30, has enough
                // pieces and the player's coin covers needCoin. For example, 900 coins against a
                // price of 1,000 shows the disabled button.
                if (PlayerInfo.Instance.myData.coin >= selectedWeaponData.needCoin)
                {
                    upgradeButtonObj.SetActive(true);
                    upgradeDisableButtonObj.SetActive(false);
                }
                else
                {
                    upgradeButtonObj.SetActive(false);
                    upgradeDisableButtonObj.SetActive(true);
                }
            }
            else
            {
                upgradeButtonObj.SetActive(false);
                upgradeDisableButtonObj.SetActive(true);
            }
            // The weapon that is already selected gets the disabled equip button. The early return
            // skips enabling the normal one.
            if (selectedWeaponData.baseData.weaponKey == InventoryManager.Instance.myData.selectWeaponKey)
            {
                equipButtonObj.SetActive(false);
                equipDisableButtonObj.SetActive(true);
                return;
            }
            equipButtonObj.SetActive(true);
            equipDisableButtonObj.SetActive(false);
        }
    }

    public void UpgradeSuccessEffect()
    {
        // Uses the object's own active flag, so nothing plays while the popup is turned off.
        if (gameObject.activeSelf == false)
        {
            return;
        }

        upgradeFlashImage.gameObject.SetActive(true);
        // Resetting to opaque white first makes every call start the fade from full brightness,
        // even if an earlier fade ended at alpha 0.
        upgradeFlashImage.color = Color.white;
        // The flash holds for 0.3s, fades to transparent over 0.4s, and its object is then turned
        // off so it stops covering the slot.
        upgradeFlashImage.DOColor(new Color(1f, 1f, 1f, 0f), 0.4f).SetDelay(0.3f).OnComplete(delegate
        {
            upgradeFlashImage.gameObject.SetActive(false);
        });
        upgradeParticle.Play();
        // The slot jumps to 1.3 times its size and shrinks back to normal over 0.5s.
        upgradeSlotTrans.localScale = Vector3.one * 1.3f;
        upgradeSlotTrans.DOScale(1f, 0.5f);
    }

    public void Close()
    {
        AudioManager.Instance.PlaySFX("ui_popup_close");
    }
}
