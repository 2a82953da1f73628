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
    private MyWeaponData selectedWeaopnData;

    private void Awake()
    {
        this.rectTransform = base.GetComponent<RectTransform>();
        // Replaces any inspector-assigned group with this object's own CanvasGroup, so the fade in
        // OnEnable always acts on the popup itself.
        this.canvasGroup = base.GetComponent<CanvasGroup>();
    }

    private void OnEnable()
    {
        // Each opening starts with the flash hidden, whatever state an earlier
        // UpgradeSuccessEffect left it in.
        this.upgradeFlashImage.gameObject.SetActive(false);
        this.canvasGroup.alpha = 0f;
        // The popup fades from alpha 0 to 1 over 0.2s while the panel grows from 0.95 to 1 with an
        // elastic ease after a 0.1s delay.
        this.canvasGroup.DOFade(1f, 0.2f);
        this.panelRectTransform.localScale = Vector3.one * 0.95f;
        this.panelRectTransform.DOScale(1f, 0.3f).SetEase(Ease.OutElastic).SetDelay(0.1f);
    }

    public void SetWeapon(MyWeaponData weaponData)
    {
        this.selectedWeaopnData = weaponData;
        // Upgrade progress as a 0–1 fraction; for example, 3 of 5 gives 0.6 and 7 of 5 clamps to
        // 1. It also controls the preview layout further down.
        float num = Mathf.Clamp01((float)this.selectedWeaopnData.HaveCount / (float)this.selectedWeaopnData.NextNeedCount);
        // At the cap the bar is drawn full, whatever the counts are.
        if (this.selectedWeaopnData.Level >= 30)
        {
            this.expImageTop.fillAmount = 1f;
        }
        else
        {
            this.expImageTop.fillAmount = num;
        }
        this.weaponImage.sprite = this.selectedWeaopnData.baseData.weaponSprite;
        this.nameText.text = LanguageManager.instance.translate(this.selectedWeaopnData.baseData.weaponName);
        this.nameText.font = LanguageManager.instance.getLanguageFont();
        if (this.selectedWeaopnData.Level >= 30)
        {
            this.expText.text = "MAX";
            this.priceText.text = "MAX";
            this.priceText2.text = "MAX";
        }
        else
        {
            // Shows the raw counts, such as "3/5", not the clamped fraction.
            this.expText.text = string.Format("{0}/{1}", this.selectedWeaopnData.HaveCount, this.selectedWeaopnData.NextNeedCount);
            // N0 adds group separators and no decimals, so 12345 becomes "12,345" in cultures that
            // use commas.
            this.priceText.text = this.selectedWeaopnData.needCoin.ToString("N0");
            this.priceText2.text = this.selectedWeaopnData.needCoin.ToString("N0");
        }
        this.weaponAtkText.text = string.Format("{0} {1}", LanguageManager.instance.translate("atk"), this.selectedWeaopnData.Damage.ToStringN0());
        this.weaponAtkText.font = LanguageManager.instance.getLanguageFont();
        if (this.selectedWeaopnData.Level >= 30)
        {
            this.weaponLevelText.text = string.Format("Lv. {0} (MAX)", 30);
        }
        else
        {
            this.weaponLevelText.text = "Lv." + this.selectedWeaopnData.Level.ToString();
        }
        this.weaponRoyalPowerText.text = string.Format("{0} +{1}%", LanguageManager.instance.translate("royalpower"), this.selectedWeaopnData.BonusPercent.ToString("N0"));
        this.weaponRoyalPowerText.font = LanguageManager.instance.getLanguageFont();
        SkillData skillData = DataManager.Instance.GetSkillData(this.selectedWeaopnData.baseData.weaponSkill);
        this.skillIcon.sprite = skillData.skillIcon;
        string text = string.Empty;
        // C, B, A and S map to the common, epic, unique and legendary frame and label key. Any
        // other class leaves the previous sprite in place and passes an empty key to translate.
        switch (this.selectedWeaopnData.baseData.weaponClass)
        {
            case EObjectClass.C:
                this.slotBgImage.sprite = this.uiBoxCommonSprite;
                text = "common";
                break;
            case EObjectClass.B:
                this.slotBgImage.sprite = this.uiBoxEpicSprite;
                text = "epic";
                break;
            case EObjectClass.A:
                this.slotBgImage.sprite = this.uiBoxUniqueSprite;
                text = "unique";
                break;
            case EObjectClass.S:
                this.slotBgImage.sprite = this.uiBoxLegendarySprite;
                text = "legendary";
                break;
        }
        this.classText.text = LanguageManager.instance.translate(text);
        this.classText.font = LanguageManager.instance.getLanguageFont();
        // Reaching 1 means HaveCount is at least NextNeedCount, so the next-level attack and bonus
        // are previewed. Below that, only the current stats are shown.
        if (num >= 1f)
        {
            if (this.selectedWeaopnData.Level >= 30)
            {
                this.arrowUpImageTrans.gameObject.SetActive(false);
            }
            else
            {
                this.arrowUpImageTrans.gameObject.SetActive(true);
            }
            // The next-level texts are turned on only below the cap. The block at 181 then hides
            // them again at the cap, even though their text is still written.
            if (!this.weaponNextAtkText.gameObject.activeSelf && this.selectedWeaopnData.Level < 30)
            {
                this.weaponNextAtkText.gameObject.SetActive(true);
            }
            this.weaponNextAtkText.text = string.Format("{0} {1}", LanguageManager.instance.translate("atk"), this.selectedWeaopnData.NextDamage.ToStringN0());
            this.weaponNextAtkText.font = LanguageManager.instance.getLanguageFont();
            if (!this.weaponNextRoyalPowerText.gameObject.activeSelf && this.selectedWeaopnData.Level < 30)
            {
                this.weaponNextRoyalPowerText.gameObject.SetActive(true);
            }
            if (this.selectedWeaopnData.Level >= 30)
            {
                this.weaponNextRoyalPowerText.gameObject.SetActive(false);
                this.weaponNextAtkText.gameObject.SetActive(false);
            }
            this.weaponNextRoyalPowerText.text = string.Format("{0} +{1}%", LanguageManager.instance.translate("royalpower"), this.selectedWeaopnData.NextBonusPercent.ToString("N0"));
            this.weaponNextRoyalPowerText.font = LanguageManager.instance.getLanguageFont();
            // At the cap the current stats sit centered at y = -15. Below the cap they move up to
            // y = 10 and the preview rows go under them at y = -35, forming two lines.
            if (this.selectedWeaopnData.Level >= 30)
            {
                Vector3 anchoredPosition3D = this.weaponAtkText.rectTransform.anchoredPosition3D;
                anchoredPosition3D.y = -15f;
                this.weaponAtkText.rectTransform.anchoredPosition3D = anchoredPosition3D;
                anchoredPosition3D = this.weaponRoyalPowerText.rectTransform.anchoredPosition3D;
                anchoredPosition3D.y = -15f;
                this.weaponRoyalPowerText.rectTransform.anchoredPosition3D = anchoredPosition3D;
            }
            else
            {
                Vector3 anchoredPosition3D2 = this.weaponAtkText.rectTransform.anchoredPosition3D;
                anchoredPosition3D2.y = 10f;
                this.weaponAtkText.rectTransform.anchoredPosition3D = anchoredPosition3D2;
                anchoredPosition3D2 = this.weaponRoyalPowerText.rectTransform.anchoredPosition3D;
                anchoredPosition3D2.y = 10f;
                this.weaponRoyalPowerText.rectTransform.anchoredPosition3D = anchoredPosition3D2;
                anchoredPosition3D2 = this.weaponNextAtkText.rectTransform.anchoredPosition3D;
                anchoredPosition3D2.y = -35f;
                this.weaponNextAtkText.rectTransform.anchoredPosition3D = anchoredPosition3D2;
                anchoredPosition3D2 = this.weaponNextRoyalPowerText.rectTransform.anchoredPosition3D;
                anchoredPosition3D2.y = -35f;
                this.weaponNextRoyalPowerText.rectTransform.anchoredPosition3D = anchoredPosition3D2;
            }
        }
        else
        {
            // Without enough pieces the layout matches the capped one: current stats centered at
            // -15, with the arrow and both preview rows hidden.
            Vector3 anchoredPosition3D3 = this.weaponAtkText.rectTransform.anchoredPosition3D;
            anchoredPosition3D3.y = -15f;
            this.weaponAtkText.rectTransform.anchoredPosition3D = anchoredPosition3D3;
            anchoredPosition3D3 = this.weaponRoyalPowerText.rectTransform.anchoredPosition3D;
            anchoredPosition3D3.y = -15f;
            this.weaponRoyalPowerText.rectTransform.anchoredPosition3D = anchoredPosition3D3;
            this.arrowUpImageTrans.gameObject.SetActive(false);
            this.weaponNextAtkText.gameObject.SetActive(false);
            this.weaponNextRoyalPowerText.gameObject.SetActive(false);
        }
        // Buttons change only for owned weapons. For an unowned weapon both pairs keep the state
        // the previous SetWeapon call left.
        if (this.selectedWeaopnData.IsHave)
        {
            if (this.selectedWeaopnData.Level >= 30)
            {
                this.upgradeButtonObj.SetActive(false);
                this.upgradeDisableButtonObj.SetActive(true);
            }
            else if (this.selectedWeaopnData.HaveCount >= this.selectedWeaopnData.NextNeedCount)
            {
                // The upgrade button is live only when the weapon is below level 30, has enough
                // pieces and the player's coin covers needCoin. For example, 900 coins against a
                // price of 1,000 shows the disabled button.
                if (PlayerInfo.Instance.myData.coin >= this.selectedWeaopnData.needCoin)
                {
                    this.upgradeButtonObj.SetActive(true);
                    this.upgradeDisableButtonObj.SetActive(false);
                }
                else
                {
                    this.upgradeButtonObj.SetActive(false);
                    this.upgradeDisableButtonObj.SetActive(true);
                }
            }
            else
            {
                this.upgradeButtonObj.SetActive(false);
                this.upgradeDisableButtonObj.SetActive(true);
            }
            // The weapon that is already selected gets the disabled equip button. The early return
            // skips enabling the normal one.
            if (this.selectedWeaopnData.baseData.weaponKey == InventoryManager.Instance.myData.selectWeaponKey)
            {
                this.equipButtonObj.SetActive(false);
                this.equipDisableButtonObj.SetActive(true);
                return;
            }
            this.equipButtonObj.SetActive(true);
            this.equipDisableButtonObj.SetActive(false);
        }
    }

    public void UpgradeSuccessEffect()
    {
        // Uses the object's own active flag, so nothing plays while the popup is turned off.
        if (base.gameObject.activeSelf == false)
        {
            return;
        }

        this.upgradeFlashImage.gameObject.SetActive(true);
        // Resetting to opaque white first makes every call start the fade from full brightness,
        // even if an earlier fade ended at alpha 0.
        this.upgradeFlashImage.color = Color.white;
        // The flash holds for 0.3s, fades to transparent over 0.4s, and its object is then turned
        // off so it stops covering the slot.
        this.upgradeFlashImage.DOColor(new Color(1f, 1f, 1f, 0f), 0.4f).SetDelay(0.3f).OnComplete(delegate
        {
            this.upgradeFlashImage.gameObject.SetActive(false);
        });
        this.upgradeParticle.Play();
        // The slot jumps to 1.3 times its size and shrinks back to normal over 0.5s.
        this.upgradeSlotTrans.localScale = Vector3.one * 1.3f;
        this.upgradeSlotTrans.DOScale(1f, 0.5f);
    }

    public void Close()
    {
        AudioManager.Instance.PlaySFX("ui_popup_close");
    }
}
