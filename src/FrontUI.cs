/*
 * Keeps one overlay alive across scenes for a fading loading screen, a game-start loading cover, a
 * touch blocker and an in-app purchase spinner. The first instance survives scene loads, and any
 * later copy destroys itself. Start hands the purchase manager the callbacks that show and hide
 * the spinner. All fades run on unscaled time, so they still play while the game is paused.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class FrontUI : MonoBehaviour
{
	public static FrontUI Instance;

	[SerializeField]
	private CanvasGroup gamestartLoadingGroup;

	[SerializeField]
	private CanvasGroup loadingGroup;

	[SerializeField]
	private GameObject touchBlockObj;

	[SerializeField]
	private GameObject inappLoadingObj;

	public bool isGoAdventure;

	private void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	private void Start()
	{
		loadingGroup.gameObject.SetActive(false);
		TouchBlockOff();
		IapManager.Instance.loadingBlockOn = Instance.InappLoadingOn;
		IapManager.Instance.loadingBlockOff = Instance.InappLoadingOff;
		InappLoadingOff();
	}

	/// <summary>
	/// Fades in over 0.4 seconds, then waits delay real seconds before calling action. With a delay
	/// of 0.5, the action runs about 0.9 seconds after the call.
	/// </summary>
	public void LoadingOn(System.Action action, float delay)
	{
		loadingGroup.gameObject.SetActive(true);
		loadingGroup.DOKill();
		loadingGroup.alpha = 0f;
		loadingGroup.DOFade(1f, 0.4f).SetUpdate(true).OnComplete(delegate
		{
			StartCoroutine(LoadingOnCoroutine(action, delay));
		});
	}

	private IEnumerator LoadingOnCoroutine(System.Action action, float delay)
	{
		yield return new WaitForSecondsRealtime(delay);
		action();
	}

	public void LoadingOn()
	{
		loadingGroup.gameObject.SetActive(true);
		loadingGroup.DOKill();
		loadingGroup.alpha = 0f;
		loadingGroup.DOFade(1f, 0.2f).SetUpdate(true);
	}

	/// <summary>
	/// Skips the fade when the screen is already hidden, and deactivates it only once it is fully
	/// transparent.
	/// </summary>
	public void LoadingOff()
	{
		if (loadingGroup.gameObject.activeSelf)
		{
			loadingGroup.DOKill();
			loadingGroup.DOFade(0f, 0.4f).SetUpdate(true).OnComplete(delegate
			{
				loadingGroup.gameObject.SetActive(false);
			});
		}
	}

	private void OnLevelWasLoaded(int level)
	{
		Debug.Log($"{level}번 Scene Loaded");
	}

	public void TouchBlockOn()
	{
		touchBlockObj.SetActive(true);
	}

	public void TouchBlockOff()
	{
		touchBlockObj.SetActive(false);
	}

	public void InappLoadingOn()
	{
		inappLoadingObj.SetActive(true);
	}

	public void InappLoadingOff()
	{
		inappLoadingObj.SetActive(false);
	}

	public void GameStartLoadingOff()
	{
		gamestartLoadingGroup.DOFade(0f, 0.5f).SetUpdate(true).OnComplete(delegate
		{
			gamestartLoadingGroup.gameObject.SetActive(false);
		});
	}
}
