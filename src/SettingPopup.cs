/*
 * Settings popup that animates in on enable and blocks scrolling of the main UI until Close
 * unblocks it. Its buttons route to the leaderboard, achievements, a credit panel and a privacy
 * window.
 */
using UnityEngine;
using DG.Tweening;
public class SettingPopup : MonoBehaviour
{
    [SerializeField]
    RectTransform panelRectTransform;
    [SerializeField]
    CanvasGroup canvasGroup;
    [SerializeField]
    private GameObject creditObj;

    private void OnEnable()
    {
        // Alpha and scale are reset first, so every opening replays the fade from 0 and the
        // elastic pop from 0.9 after a 0.1 s delay.
        canvasGroup.alpha = 0.0f;
        canvasGroup.DOFade(1.0f, 0.2f);
        panelRectTransform.localScale = Vector3.one * 0.9f;
        panelRectTransform.DOScale(1.0f, 0.3f).
            SetEase(Ease.OutElastic).
            SetDelay(0.1f);

        AudioManager.Instance.PlaySFX("ui_card_select");
        
        UIMainManager.Instance.OnlyScrollBlockOn();
    }

    public void Close()
    {
        // The popup should be closed through Close, so that OnlyScrollBlockOff pairs with the
        // OnlyScrollBlockOn call in OnEnable.
        gameObject.SetActive(false);
        AudioManager.Instance.PlaySFX("ui_popup_close");
        UIMainManager.Instance.OnlyScrollBlockOff();
    }

    public void LeaderBoard()
    {
        AudioManager.PlayButtonClick();
        SocialPlatformManager.Instance.ShowLeaderBoard();
    }
    public void Achievement()
    {
        AudioManager.PlayButtonClick();
        SocialPlatformManager.Instance.ShowAchievements();
    }
    public void Credit()
    {
        AudioManager.PlayButtonClick();
        creditObj.SetActive(true);
    }
    public void CreditOff()
    {
        AudioManager.PlayButtonClick();
        creditObj.SetActive(false);
    }
    public void ShowPravicy()
    {
        Percent.CrossPromotion.showPrivacyWindow(false);
    }
}
