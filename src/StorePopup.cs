/*
 * Shows one store item in a pop-up and runs a caller's action when the player confirms. SetPopup
 * fills in the icon, the translated name and description, the price text and the action through
 * chainable setters. It then picks the in-app, diamond or coin price style, checking isInapp
 * before isDiamond. Enabling the pop-up plays a scale bounce and a sound and hides disableObjs.
 * Disabling it shows them again and turns off both particle objects. DoIt runs the stored action
 * and then hides the pop-up; Close only plays a sound and hides it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;

public class StorePopup : MonoBehaviour
{
    [SerializeField] private Text itemNameText;
    [SerializeField] private Text contentText;
    [SerializeField] private Text priceText;

    [SerializeField] private Image itemIconImage;
    [SerializeField] private Image priceTypeImage;

    [SerializeField] private Sprite diamondSprite;
    [SerializeField] private Sprite coinSprite;

    [SerializeField] private Transform myPanel;

    [SerializeField] private RectTransform priceTrans;

    /// <summary>
    /// These objects are hidden while the pop-up is open and shown again when it closes. Null
    /// entries are skipped both times.
    /// </summary>
    [SerializeField] private GameObject[] disableObjs;
    [SerializeField] private GameObject starParticleObj;
    [SerializeField] private GameObject bgParticleObj;

    /// <summary>
    /// Holds at most one listener, because SetAction clears the event before adding.
    /// </summary>
    private UnityEvent myEvent = new UnityEvent();

    #region Events

    /// <summary>
    /// Both particles start off. ParticleStarOn and ParticleBgPurpleOn switch them on, and
    /// OnDisable switches them off again.
    /// </summary>
    private void Awake() {
        starParticleObj.SetActive(false);
        bgParticleObj.SetActive(false);
    }

    public void ParticleStarOn() {
        starParticleObj.SetActive(true);
    }

    public void ParticleBgPurpleOn() {
        bgParticleObj.SetActive(true);
    }

    public void SetPopup(StoreInfo data, UnityAction ac) {
        SetIcon(data.iconSprite)
        .SetNameText(data.nameText)
        .SetContentText(data.contentText)
        .SetPriceText(data.priceText)
        .SetAction(ac);

        if(data.isInapp) {
            SetInapp();
        }
        else if(data.isDiamond) {
            SetDiamond();
        }
        else {
            SetCoin();
        }
    }

    public StorePopup SetIcon(Sprite icon) {
        itemIconImage.sprite = icon;
        return this;
    }

    /// <summary>
    /// The font is set together with the text, so the translated string uses the current language's
    /// font.
    /// </summary>
    public StorePopup SetNameText(string itemName) {
        itemNameText.text = LanguageManager.instance.translate(itemName);
        itemNameText.font = LanguageManager.instance.getLanguageFont();
        return this;
    }

    public StorePopup SetContentText(string content) {
        contentText.text = LanguageManager.instance.translate(content);
        contentText.font = LanguageManager.instance.getLanguageFont();
        return this;
    }

    /// <summary>
    /// The price string is shown exactly as given, without translation.
    /// </summary>
    public StorePopup SetPriceText(string price) {
        priceText.text = price;
        return this;
    }

    /// <summary>
    /// With no currency icon the price text goes back to the anchor origin. Diamond and coin shift
    /// it 20 units right to make room for the icon.
    /// </summary>
    public StorePopup SetInapp() {
        priceTypeImage.gameObject.SetActive(false);
        priceTrans.anchoredPosition3D = Vector3.zero;
        return this;
    }

    public StorePopup SetDiamond() {
        priceTypeImage.gameObject.SetActive(true);
        priceTypeImage.sprite = diamondSprite;
        priceTrans.anchoredPosition3D = new Vector3(20, 0, 0);
        return this;
    }

    public StorePopup SetCoin() {
        priceTypeImage.gameObject.SetActive(true);
        priceTypeImage.sprite = coinSprite;
        priceTrans.anchoredPosition3D = new Vector3(20, 0, 0);
        return this;
    }

    private void OnEnable() {
        // The panel starts at 95% scale and springs to full size over 0.2 seconds.
        myPanel.localScale = Vector3.one * 0.95f;
        myPanel.DOScale(1f, 0.2f).SetEase(Ease.OutElastic);
        AudioManager.Instance.PlaySFX("ui_card_select");
        foreach (var obj in disableObjs) if (obj) obj.SetActive(false);
    }

    private void OnDisable() {
        foreach(var obj in disableObjs) if(obj) obj.SetActive(true);
        bgParticleObj.SetActive(false);
        starParticleObj.SetActive(false);
    }
    #endregion

    public void SetAction(UnityAction ac) {
        myEvent.RemoveAllListeners();
        myEvent.AddListener(ac);
    }

    /// <summary>
    /// The action runs while the pop-up is still active. Hiding it afterwards triggers OnDisable.
    /// </summary>
    public void DoIt() {
        myEvent.Invoke();
        gameObject.SetActive(false);
    }

    public void Close() {
        AudioManager.Instance.PlaySFX("ui_popup_close");
        gameObject.SetActive(false);
    }
}
