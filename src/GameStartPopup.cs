/*
 * Acts as the stage-select popup. Each time it opens, it unlocks the buttons of cleared stages,
 * fades and scales itself in, and takes over the back button until it closes. Choosing a stage
 * stores its number and loads the game scene.
 */
using DG.Tweening;
using UnityEngine;

public class GameStartPopup : MonoBehaviour
{
	[SerializeField]
	private RectTransform gameStartPopupTrans;

	[SerializeField]
	private CanvasGroup canvasGroup;

	[SerializeField]
	private GameObject[] activeBtnObjs;

	[SerializeField]
	private GameObject[] inActiveBtnObjs;

	private void Awake()
	{
		if (canvasGroup == null)
		{
			canvasGroup = GetComponent<CanvasGroup>();
		}
	}

	private void OnEnable()
	{
		Refresh();
		if (canvasGroup)
		{
			canvasGroup.alpha = 0f;
		}
		if (canvasGroup)
		{
			canvasGroup.DOFade(1f, 0.15f);
		}
		if (gameStartPopupTrans)
		{
			gameStartPopupTrans.localScale = Vector3.one * 0.9f;
		}
		if (gameStartPopupTrans)
		{
			gameStartPopupTrans.DOScale(1f, 0.2f).SetEase(Ease.OutBack);
		}
		AudioManager.Instance.PlaySFX("ui_card_select");
		UIMainManager.Instance.backButtonAction = Close;
	}

	public void Close()
	{
		gameObject.SetActive(false);
		AudioManager.Instance.PlaySFX("ui_popup_close");
		UIMainManager.Instance.backButtonAction = null;
	}

	private void Refresh()
	{
		// Index i stands for stage i + 1, so inActiveBtnObjs must be at least as long as
		// activeBtnObjs. A cleared stage shows its active button and hides its locked one.
		for (int i = 0; i < activeBtnObjs.Length; i++)
		{
			if (PlayerInfo.Instance.IsClearStage(i + 1))
			{
				inActiveBtnObjs[i].SetActive(false);
				activeBtnObjs[i].SetActive(true);
			}
			else
			{
				inActiveBtnObjs[i].SetActive(true);
				activeBtnObjs[i].SetActive(false);
			}
		}
	}

	public void SetStage(int num)
	{
		PlayerInfo.Instance.selectStageNum = num;
		UIMainManager.Instance.GoGameScene();
	}
}
