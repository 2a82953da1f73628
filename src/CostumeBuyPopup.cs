/*
 * Runs the costume purchase popup in the dressing room. SetSlot copies the chosen slot's price,
 * icon, translated name and purchase type into the popup and shows the matching currency icon. Buy
 * then settles the purchase by type: diamonds or gold are checked against the player's balance and
 * deducted, while ad-type costumes go through SJ.Instance with a per-type key. Ad purchases end in
 * Success_ShowADSuccess, which calls ShowADSuccess to register the costume, close the popup and
 * select the slot. While the popup is enabled, scrolling is blocked and character movement is on;
 * disabling it reverses both.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CostumeBuyPopup : MonoBehaviour
{
    /// <summary>
    /// Set only by SetSlot; Buy and ShowADSuccess dereference it, so calling either before SetSlot
    /// throws a NullReferenceException.
    /// </summary>
    CostumeSlot selectSlot;

    [SerializeField] Image costumeIconImage;
    [SerializeField] Image mySlotBgImage;
    [SerializeField] Image mySlotInsideBgImage;

    [SerializeField] GameObject diamondObj;
    [SerializeField] GameObject coinObj;
    [SerializeField] GameObject adsObj;

    [SerializeField] Text nameText;
    [SerializeField] Text priceText;

    [SerializeField] Animator charAnim;

    [SerializeField] Transform panelTrans;

    /// <summary>
    /// getType and price are copied from the slot data in SetSlot; if the slot type matches no case
    /// there, both keep the previous slot's values.
    /// </summary>
    EGetCostumeType getType;

    int price;

    SlotColor myColor;

    /// <summary>
    /// Starts the panel at 95% scale and tweens it to full size over 0.2 seconds with an elastic
    /// ease, which gives a short bounce.
    /// </summary>
    private void OnEnable()
    {
        panelTrans.localScale = new Vector3(0.95f, 0.95f, 0.95f);
        panelTrans.DOScale(1f, 0.2f).SetEase(Ease.OutElastic);

        // These two calls are undone in OnDisable, so every open of the popup is paired with a
        // matching release when it closes.
        UIMainManager.Instance.OnlyScrollBlockOn();
        UI_DressingRoom.Instance.CharacterMoveOn();
    }

    private void OnDisable()
    {
        UIMainManager.Instance.OnlyScrollBlockOff();
        UI_DressingRoom.Instance.CharacterMoveOff();
    }

    /// <summary>
    /// The outline color tints the outer background; the inside color tints both the inner
    /// background and the name text.
    /// </summary>
    public void SetColor(SlotColor slotColor)
    {
        myColor = slotColor;

        mySlotBgImage.color = myColor.outlineColor;
        mySlotInsideBgImage.color = myColor.insideHaveColor;
        nameText.color = myColor.insideHaveColor;
    }

    public void SetSlot(CostumeSlot slot)
    {
        selectSlot = slot;

        // Each case reads the data object that matches the slot's type; the other data fields of
        // the slot are not touched.
        switch (selectSlot.mySlotType)
        {
            case ECostumeType.Head:
                priceText.text = selectSlot.myHeadData.price.ToString("N0");
                costumeIconImage.sprite = selectSlot.myHeadData.icon;
                nameText.text = LanguageManager.instance.translate(selectSlot.myHeadData.name);
                // The font is set alongside the translated name so the text renders in the current
                // language's font.
                nameText.font = LanguageManager.instance.getLanguageFont();

                // price and getType are kept in fields because Buy uses them later without
                // rereading the slot.
                price = selectSlot.myHeadData.price;
                getType = selectSlot.myHeadData.type;
                break;
            case ECostumeType.Clothes:
                priceText.text = selectSlot.myClothesData.price.ToString("N0");
                costumeIconImage.sprite = selectSlot.myClothesData.icon;
                nameText.text = LanguageManager.instance.translate(selectSlot.myClothesData.name);
                nameText.font = LanguageManager.instance.getLanguageFont();

                price = selectSlot.myClothesData.price;
                getType = selectSlot.myClothesData.type;
                break;
            case ECostumeType.Pants:
                priceText.text = selectSlot.myPantsData.price.ToString("N0");
                costumeIconImage.sprite = selectSlot.myPantsData.icon;
                nameText.text = LanguageManager.instance.translate(selectSlot.myPantsData.name);
                nameText.font = LanguageManager.instance.getLanguageFont();

                price = selectSlot.myPantsData.price;
                getType = selectSlot.myPantsData.type;
                break;
            case ECostumeType.HAT:
                priceText.text = selectSlot.myHatData.price.ToString("N0");
                costumeIconImage.sprite = selectSlot.myHatData.icon;
                nameText.text = LanguageManager.instance.translate(selectSlot.myHatData.name);
                nameText.font = LanguageManager.instance.getLanguageFont();

                price = selectSlot.myHatData.price;
                getType = selectSlot.myHatData.type;
                break;
            case ECostumeType.SHIELD:
                priceText.text = selectSlot.myShieldData.price.ToString("N0");
                costumeIconImage.sprite = selectSlot.myShieldData.icon;
                nameText.text = LanguageManager.instance.translate(selectSlot.myShieldData.name);
                nameText.font = LanguageManager.instance.getLanguageFont();

                price = selectSlot.myShieldData.price;
                getType = selectSlot.myShieldData.type;
                break;
        }

        // All three currency icons are hidden first and then at most one is turned back on, so no
        // icon is left over from a previously shown slot.
        adsObj.SetActive(false);
        coinObj.SetActive(false);
        diamondObj.SetActive(false);

        switch (getType)
        {
            case EGetCostumeType.DIAMOND:
                diamondObj.SetActive(true);
                break;
            case EGetCostumeType.GOLD:
                coinObj.SetActive(true);
                break;
            // For ad-type costumes the price label shows a fixed text instead of a number.
            case EGetCostumeType.ADVERTISEMENT:
                adsObj.SetActive(true);

                // The ad key is chosen by slot type: Head 5-1, Clothes 5-2, Pants 5-3, HAT 5-4,
                // SHIELD 5-5; Buy uses the same mapping.
                switch (selectSlot.mySlotType)
                {
                    case ECostumeType.Head:
                        priceText.text = (selectSlot.myHeadData.price - PlayerInfo.Instance.GetShowCostumeADCount(selectSlot.myHeadData.key)).ToString();
                        // The final label is one of two fixed strings, chosen by whether
                        // SJ.Instance.isShowADS returns true for this type's key.
                        priceText.text = SJ.Instance.isShowADS("5-1") ? "看广告" : "装备";
                        // When isShowADS is false the ad icon, just turned on above, is hidden
                        // again and the label is moved to local position (13.2, -3, 0).
                        if (!SJ.Instance.isShowADS("5-1") && adsObj != null && adsObj.activeSelf)
                        {
                            adsObj.SetActive(false);
                            priceText.transform.localPosition = new Vector3(13.2f, -3f, 0);
                        }
                        break;
                    case ECostumeType.Clothes:
                        priceText.text = (selectSlot.myClothesData.price - PlayerInfo.Instance.GetShowCostumeADCount(selectSlot.myClothesData.key)).ToString();
                        priceText.text = SJ.Instance.isShowADS("5-2") ? "看广告" : "装备";
                        if (!SJ.Instance.isShowADS("5-2") && adsObj != null && adsObj.activeSelf)
                        {
                            adsObj.SetActive(false);
                            priceText.transform.localPosition = new Vector3(13.2f, -3f, 0);
                        }
                        break;
                    case ECostumeType.Pants:
                        priceText.text = (selectSlot.myPantsData.price - PlayerInfo.Instance.GetShowCostumeADCount(selectSlot.myPantsData.key)).ToString();
                        priceText.text = SJ.Instance.isShowADS("5-3") ? "看广告" : "装备";
                        if (!SJ.Instance.isShowADS("5-3") && adsObj != null && adsObj.activeSelf)
                        {
                            adsObj.SetActive(false);
                            priceText.transform.localPosition = new Vector3(13.2f, -3f, 0);
                        }
                        break;
                    case ECostumeType.HAT:
                        priceText.text = (selectSlot.myHatData.price - PlayerInfo.Instance.GetShowCostumeADCount(selectSlot.myHatData.key)).ToString();
                        priceText.text = SJ.Instance.isShowADS("5-4") ? "看广告" : "装备";
                        if (!SJ.Instance.isShowADS("5-4") && adsObj != null && adsObj.activeSelf)
                        {
                            adsObj.SetActive(false);
                            priceText.transform.localPosition = new Vector3(13.2f, -3f, 0);
                        }
                        break;
                    case ECostumeType.SHIELD:
                        priceText.text = (selectSlot.myShieldData.price - PlayerInfo.Instance.GetShowCostumeADCount(selectSlot.myShieldData.key)).ToString();
                        priceText.text = SJ.Instance.isShowADS("5-5") ? "看广告" : "装备";
                        if (!SJ.Instance.isShowADS("5-5") && adsObj != null && adsObj.activeSelf)
                        {
                            adsObj.SetActive(false);
                            priceText.transform.localPosition = new Vector3(13.2f, -3f, 0);
                        }
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// Dispatches on getType as set by SetSlot; a type other than the three handled does nothing.
    /// </summary>
    public void Buy()
    {
        // _key starts as "5" and becomes the per-type ad key; if the slot type matches no case it
        // stays "5", none of the checks below match, and "5" is passed to showADS.
        string _key = "5";
        string _itemInfo_Name = string.Empty;
        string _itemInfo_Key = "_";
        switch (selectSlot.mySlotType)
        {
            case ECostumeType.Head:
                _itemInfo_Key += selectSlot.myHeadData.key.ToString();
                _key = "5-1";
                break;
            case ECostumeType.Clothes:
                _itemInfo_Key += selectSlot.myClothesData.key.ToString();
                _key = "5-2";
                break;
            case ECostumeType.Pants:
                _itemInfo_Key += selectSlot.myPantsData.key.ToString();
                _key = "5-3";
                break;
            case ECostumeType.HAT:
                _itemInfo_Key += selectSlot.myHatData.key.ToString();
                _key = "5-4";
                break;
            case ECostumeType.SHIELD:
                _itemInfo_Key += selectSlot.myShieldData.key.ToString();
                _key = "5-5";
                break;
        }
        if (getType == EGetCostumeType.DIAMOND)
        {
            // The balance is cast to int before comparing; for example price 300 with 250 crystals
            // fails and shows the not-enough message, while 300 crystals succeeds and leaves 0.
            if (price <= (int)PlayerInfo.Instance.myData.crystal)
            {
                // The slot is marked bought first, then the cost is deducted, then the popup is
                // closed and the payment sound plays.
                selectSlot.BuyThis();
                PlayerInfo.Instance.AddDiamond(-price, true, 0f, 0.2f);
                UI_DressingRoom.Instance.CloseBuyPopup();

                AudioManager.Instance.PlaySFX("ui_payment_cost");
            }
            else
            {
                // On failure nothing is deducted and the popup stays open, showing a translated
                // message with the normal button click sound.
                UIMainManager.Instance.CenterMessage(LanguageManager.instance.translate("notEnoughDiamond"));
                AudioManager.PlayButtonClick();
                Debug.Log("노 다이아");
            }
        }
        else if (getType == EGetCostumeType.GOLD)
        {
            // Same flow as the diamond branch, but checked against and deducted from coins.
            if (price <= (int)PlayerInfo.Instance.myData.coin)
            {
                selectSlot.BuyThis();
                PlayerInfo.Instance.AddCoin(-price, true, 0f, 0.2f);
                UI_DressingRoom.Instance.CloseBuyPopup();

                AudioManager.Instance.PlaySFX("ui_payment_cost");
            }
            else
            {
                UIMainManager.Instance.CenterMessage(LanguageManager.instance.translate("notEnoughMoney"));
                AudioManager.PlayButtonClick();
                Debug.Log("노 돈");
            }
        }
        else if (getType == EGetCostumeType.ADVERTISEMENT)
        {
            Debug.Log("---------------广告位:"+ _key);
            // When isShowADS is false for the key that matches this slot, the costume is granted
            // at once through Success_ShowADSuccess("success") and showADS is never called.
            if (!SJ.Instance.isShowADS("5-1") && "5-1" == _key)
            {
                Success_ShowADSuccess("success");
                return;
            }
            else if (!SJ.Instance.isShowADS("5-2") && "5-2" == _key)
            {
                Success_ShowADSuccess("success");
                return;
            }
            else if (!SJ.Instance.isShowADS("5-3") && "5-3" == _key)
            {
                Success_ShowADSuccess("success");
                return;
            }
            else if (!SJ.Instance.isShowADS("5-4") && "5-4" == _key)
            {
                Success_ShowADSuccess("success");
                return;
            }
            else if (!SJ.Instance.isShowADS("5-5") && "5-5" == _key)
            {
                Success_ShowADSuccess("success");
                return;
            }
            // Passes this GameObject's name and the string "Success_ShowADSuccess", so renaming
            // that method or the object requires the strings to change too.
            SJ.Instance.showADS(gameObject.name, "Success_ShowADSuccess", _key);
        }
    }

    /// <summary>
    /// A message of "success" grants the costume straight away; any other message grants it only if
    /// UI_DressingRoom.Instance.ShowCostumeAD(selectSlot) returns true.
    /// </summary>
    public void Success_ShowADSuccess(string msg)
    {
        if (msg == "success" || UI_DressingRoom.Instance.ShowCostumeAD(selectSlot))
            ShowADSuccess();
    }

    /// <summary>
    /// Registers the selected costume by key, then closes the popup and selects the slot.
    /// </summary>
    public void ShowADSuccess()
    {
        // Stays false only when the slot type matches none of the five cases, in which case the
        // popup stays open and nothing is selected.
        bool isBought = false;
        string _itemInfo_Name = string.Empty;
        string _itemInfo_Key = "_";
        switch (selectSlot.mySlotType)
        {
            case ECostumeType.Head:
                {
                    CostumeHeadData _costumeHeadData = selectSlot.myHeadData;

                    // The purchase is recorded by the costume's key in PlayerInfo, not through the
                    // slot, which is selected afterwards.
                    PlayerInfo.Instance.BuyCostume(_costumeHeadData.key);
                    isBought = true;
                    int count = PlayerInfo.Instance.GetShowCostumeADCount(_costumeHeadData.key);
                    int costumePrice = _costumeHeadData.price;
                    priceText.text = (_costumeHeadData.price - count).ToString("N0");
                    priceText.text += " " + LanguageManager.instance.translate("LEFT");
                    _itemInfo_Key += _costumeHeadData.key.ToString();
                    // The price label ends up empty once the costume is owned.
                    priceText.text = string.Empty;
                }
                break;

            case ECostumeType.Clothes:
                {
                    CostumeClothesData _costumeClothesData = selectSlot.myClothesData;

                    PlayerInfo.Instance.BuyCostume(_costumeClothesData.key);
                    isBought = true;
                    int count = PlayerInfo.Instance.GetShowCostumeADCount(_costumeClothesData.key);

                    int costumePrice = _costumeClothesData.price;

                    priceText.text = (_costumeClothesData.price - count).ToString("N0");
                    priceText.text += " " + LanguageManager.instance.translate("LEFT");
                    _itemInfo_Key += _costumeClothesData.key.ToString();
                    priceText.text = string.Empty;
                }
                break;

            case ECostumeType.Pants:
                {
                    CostumePantsData _costumePantsData = selectSlot.myPantsData;

                    PlayerInfo.Instance.BuyCostume(_costumePantsData.key);
                    isBought = true;
                    int count = PlayerInfo.Instance.GetShowCostumeADCount(_costumePantsData.key);

                    int costumePrice = _costumePantsData.price;

                    priceText.text = (_costumePantsData.price - count).ToString("N0");
                    priceText.text += " " + LanguageManager.instance.translate("LEFT");
                    _itemInfo_Key += _costumePantsData.key.ToString();
                    priceText.text = string.Empty;
                }
                break;

            case ECostumeType.HAT:
                {
                    CostumeHatData _costumeHatData = selectSlot.myHatData;

                    PlayerInfo.Instance.BuyCostume(_costumeHatData.key);
                    isBought = true;
                    int count = PlayerInfo.Instance.GetShowCostumeADCount(_costumeHatData.key);

                    int costumePrice = _costumeHatData.price;

                    priceText.text = (_costumeHatData.price - count).ToString("N0");
                    priceText.text += " " + LanguageManager.instance.translate("LEFT");
                    _itemInfo_Key += _costumeHatData.key.ToString();
                    priceText.text = string.Empty;
                }
                break;

            case ECostumeType.SHIELD:
                {
                    CostumeShieldData _costumeShieldData = selectSlot.myShieldData;

                    PlayerInfo.Instance.BuyCostume(_costumeShieldData.key);
                    isBought = true;
                    int count = PlayerInfo.Instance.GetShowCostumeADCount(_costumeShieldData.key);

                    int costumePrice = _costumeShieldData.price;

                    priceText.text = (_costumeShieldData.price - count).ToString("N0");
                    priceText.text += " " + LanguageManager.instance.translate("LEFT");
                    _itemInfo_Key += _costumeShieldData.key.ToString();
                    priceText.text = string.Empty;
                }
                break;
        }

        // The popup is closed before SelectThis runs on the slot.
        if (isBought)
        {
            UI_DressingRoom.Instance.CloseBuyPopup();
            selectSlot.SelectThis();
        }
    }
}
