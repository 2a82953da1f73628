/*
 * Animates the rate-us popup in on every enable and closes it by deactivating it. The yes button
 * first opens the app's store page.
 */
using DG.Tweening;
using UnityEngine;

public class RateUsPopup : MonoBehaviour {

    [SerializeField]
    CanvasGroup canvasGroup;
    [SerializeField]
    Transform popupTrans;

    /// <summary>
    /// Alpha and scale are reset before tweening, so every reopening replays the 0.3 s fade and the
    /// 0.95-to-1 elastic scale.
    /// </summary>
    void OnEnable () {
        canvasGroup.alpha = 0;
        canvasGroup.DOFade(1, 0.3f);
        popupTrans.localScale = Vector3.one * 0.95f;
        popupTrans.DOScale(1, 0.3f).SetEase(Ease.OutElastic);
    }

    public void RateUsYes()
    {
        Application.OpenURL("market://details?id=com.example.royalblade");
        RateUsClose();
    }

    public void RateUsClose()
    {
        gameObject.SetActive(false);
        AudioManager.PlayButtonClick();
    }
}
