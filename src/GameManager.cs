/*
 * Drives one game scene's shared feedback: camera shakes, particle bursts and spawned effects, the
 * animated score counter, the combo count, the pause toggle and a skill sequence that freezes
 * time. Other scripts reach it through the static Instance set in Awake, and it pushes score and
 * combo to UIGameManager. A skill runs SkillAction first, then a real-time coroutine that fires
 * the caller's callback, and ends in SkillActionOver, which restores touch and time scale.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class GameManager : MonoBehaviour
{
	public static GameManager Instance;

	[SerializeField]
	private Transform cameraTrans;

	[SerializeField]
	private Transform cameraModelTrans;

	[SerializeField]
	private ParticleSystem coinEffect;

	[SerializeField]
	private ParticleSystem diamondEffect;

	[SerializeField]
	private ParticleSystem floorBrokenEffect;

	[SerializeField]
	private GameObject floorDustParticleObjSrc;

	[SerializeField]
	private GameObject floorDustLeftParticleObjSrc;

	[SerializeField]
	private GameObject floorDustRightParticleObjSrc;

	[SerializeField]
	private GameObject hitSrc;

	[SerializeField]
	private GameObject fireHitSrc;

	[SerializeField]
	private GameObject criticalHitSrc;

	[SerializeField]
	private GameObject skillActiveSrc;

	[SerializeField]
	private GameObject skillActiveDustSrc;

	[SerializeField]
	private GameObject skillActiveRedSrc;

	[SerializeField]
	private GameObject skillActiveRedDustSrc;

	public bool isGameOver;

	public int combo { get; private set; }

	public bool IsPaused { get; private set; }

	/// <summary>
	/// The displayed score, which trails score while ScoreCoroutine counts toward it.
	/// </summary>
	public int SCORE { get; private set; }

	public bool IsGameStart { get; private set; }

	/// <summary>
	/// The actual running total; AddScore adds here first and the displayed counter catches up.
	/// </summary>
	private int score;

	[SerializeField]
	private GameObject shieldBounceEffectSrc;

	[SerializeField]
	private GameObject warningObj;

	[SerializeField]
	private GameObject whiteBGObj;

	[SerializeField]
	private GameObject blackBGObj;

	/// <summary>
	/// Real-time seconds the skill sequence waits after its callback before it ends.
	/// </summary>
	public float SkillOverWaitTime;

	private Action skillBgOffAction;

	private Coroutine skillCoroutine;

	public ParticleSystem tempRedGlowParticle;

	private void Awake()
	{
		Instance = this;
		IsGameStart = false;
		IsPaused = false;
	}

	/// <summary>
	/// Killing the running shake and resetting the rotation first stops overlapping shakes from
	/// leaving the camera tilted. The shake runs on unscaled time, so it still plays during a skill
	/// freeze or pause.
	/// </summary>
	public void ShakeRotateCamera(float shakePower = 2.5f, float duration = 0.4f)
	{
		if (cameraTrans)
		{
			cameraTrans.DOKill();
			cameraTrans.rotation = Quaternion.identity;
			cameraTrans.DOShakeRotation(duration, shakePower, 100, 90f).SetUpdate(true).OnComplete(delegate
			{
				cameraTrans.rotation = Quaternion.identity;
			});
		}
	}

	/// <summary>
	/// Follows the same restart rule as ShakeRotateCamera, but shakes the camera model's local
	/// position in every direction.
	/// </summary>
	public void ShakePositionCamera(float shakePower = 0.5f, float duration = 0.3f)
	{
		if (cameraModelTrans)
		{
			cameraModelTrans.DOKill();
			cameraModelTrans.localPosition = Vector3.zero;
			cameraModelTrans.localRotation = Quaternion.identity;
			cameraModelTrans.DOShakePosition(duration, shakePower, 100, 360f).SetUpdate(true).OnComplete(delegate
			{
				cameraModelTrans.localPosition = Vector3.zero;
			});
		}
	}

	public void BrokenEffect(ParticleSystem particle, Vector3 pos, int emitCount = 14)
	{
		if (particle != null)
		{
			particle.transform.position = pos;
			particle.Emit(emitCount);
		}
	}

	public void CoinEffect(Vector3 pos)
	{
		if (coinEffect != null)
		{
			coinEffect.transform.position = pos;
			coinEffect.Emit(7);
		}
	}

	public void DiamondEffect(Vector3 pos)
	{
		if (diamondEffect != null)
		{
			diamondEffect.transform.position = pos;
			diamondEffect.Emit(14);
		}
	}

	public void DustGroundParticle(Vector3 pos)
	{
		Instantiate(floorDustLeftParticleObjSrc, pos, Quaternion.identity);
		Instantiate(floorDustRightParticleObjSrc, pos, Quaternion.identity);
	}

	public void GameStart()
	{
		IsGameStart = true;
		BuildingManager.Instance.SpawnStart();
	}

	/// <summary>
	/// Restarting the coroutine makes each new count start from the currently shown SCORE instead
	/// of jumping.
	/// </summary>
	public void AddScore(int addScore)
	{
		score += addScore;
		StopCoroutine("ScoreCoroutine");
		StartCoroutine("ScoreCoroutine");
	}

	/// <summary>
	/// Counts SCORE from its current value to score over 0.25 seconds. From 100 to 150, the ratio
	/// at 0.1 seconds is 0.4, so SCORE shows 120. Lerp clamps the ratio, so the last step lands
	/// exactly on score. The coroutine uses scaled time, so the count stalls while time scale is 0.
	/// </summary>
	private IEnumerator ScoreCoroutine()
	{
		float totalTime = 0f;
		float duration = 0.25f;
		int start = SCORE;
		int end = score;
		while (true)
		{
			totalTime += Time.deltaTime;
			float ratio = totalTime / duration;
			SCORE = (int)Mathf.Lerp(start, end, ratio);
			UIGameManager.Instance.SetScore(SCORE);
			if (ratio >= 1f)
			{
				break;
			}
			yield return null;
		}
	}

	/// <summary>
	/// Toggles pause and returns the new state; true means time scale is now 0.
	/// </summary>
	public bool GamePause()
	{
		IsPaused = !IsPaused;
		if (IsPaused)
		{
			Time.timeScale = 0f;
		}
		else
		{
			Time.timeScale = 1f;
		}
		return IsPaused;
	}

	/// <summary>
	/// Places the bounce effect at the player's horizontal position and at the given height.
	/// </summary>
	public void ShieldEffect(Vector3 pos)
	{
		Vector3 position = PlayerController.Instance.transform.position;
		position.y = pos.y;
		if (shieldBounceEffectSrc)
		{
			Instantiate(shieldBounceEffectSrc, position, Quaternion.identity);
		}
	}

	public void WarningGenerate(Vector3 pos)
	{
		Instantiate(warningObj, pos, Quaternion.identity);
	}

	/// <summary>
	/// Uses the fire hit and plays its sound whenever the player's pet attack power percent is
	/// nonzero.
	/// </summary>
	public void HitParticle(Vector3 pos, Quaternion rot)
	{
		GameObject hitObjSrc = hitSrc;
		if (PlayerController.Instance.petAttackPowerPercent != 0.0)
		{
			AudioManager.Instance.PlaySFX("fire");
			hitObjSrc = fireHitSrc;
		}
		if (hitObjSrc)
		{
			GameObject hitObj = Instantiate(hitObjSrc, pos, rot);
			if (hitObj)
			{
				hitObj.transform.localScale = Vector3.one;
			}
		}
	}

	public void HitCriticalParticle(Vector3 pos, Quaternion rot)
	{
		if (criticalHitSrc)
		{
			GameObject hitObj = Instantiate(criticalHitSrc, pos, rot);
			if (hitObj)
			{
				hitObj.transform.localScale = Vector3.one * 2f;
			}
		}
	}

	/// <summary>
	/// Freezes time and input for a skill. The coroutine runs only up to its first real-time wait
	/// before returning, and it reads the callback after that wait, so storing the callback on the
	/// following line still takes effect.
	/// </summary>
	public void SkillAction(Action skillOffAction, bool isSameTime = false)
	{
		UIGameManager.Instance.TouchBlockOn();
		AudioManager.Instance.PlaySFX("player_skill_active3");
		Time.timeScale = 0f;
		skillCoroutine = StartCoroutine(SkillActionBGCoroutine(isSameTime));
		skillBgOffAction = skillOffAction;
	}

	public void RedActiveEffect()
	{
		Vector3 position = Camera.main.transform.position;
		position.z = 0f;
		Instantiate(skillActiveRedDustSrc, position, Quaternion.identity);
		Instantiate(skillActiveRedSrc, PlayerController.Instance.transform.position + Vector3.up * 0.7f, Quaternion.identity);
	}

	public void BlueActiveEffect()
	{
		Vector3 position = Camera.main.transform.position;
		position.z = 0f;
		Instantiate(skillActiveDustSrc, position, Quaternion.identity);
		Instantiate(skillActiveSrc, PlayerController.Instance.transform.position + Vector3.up * 0.7f, Quaternion.identity);
	}

	/// <summary>
	/// Every wait is real-time because time scale is 0 here. The callback fires at 0.1 seconds when
	/// isSameTime is set and at 0.6 seconds otherwise. The sequence ends SkillOverWaitTime seconds
	/// after 0.6, so a wait time of 1 ends it at 1.6 seconds.
	/// </summary>
	private IEnumerator SkillActionBGCoroutine(bool isSameTime)
	{
		if (whiteBGObj)
		{
			whiteBGObj.SetActive(true);
		}
		yield return new WaitForSecondsRealtime(0.1f);
		if (whiteBGObj)
		{
			whiteBGObj.SetActive(false);
		}
		if (blackBGObj)
		{
			blackBGObj.GetComponent<SpriteRenderer>().color = Color.black;
		}
		if (blackBGObj)
		{
			blackBGObj.SetActive(true);
		}
		if (isSameTime && skillBgOffAction != null)
		{
			skillBgOffAction();
		}
		yield return new WaitForSecondsRealtime(0.5f);
		if (!isSameTime && skillBgOffAction != null)
		{
			skillBgOffAction();
		}
		yield return new WaitForSecondsRealtime(SkillOverWaitTime);
		SkillActionOver();
	}

	public void SkillActionOver()
	{
		UIGameManager.Instance.TouchBlockOff();
		if (blackBGObj)
		{
			blackBGObj.GetComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, 0.8f);
		}
		if (blackBGObj)
		{
			blackBGObj.GetComponent<SpriteRenderer>().DOColor(new Color(0f, 0f, 0f, 0.8f), 0.2f);
		}
		Time.timeScale = 1f;
	}

	/// <summary>
	/// Stops the pending sequence without calling SkillActionOver, so restoring time scale and
	/// touch is left to whoever calls that method.
	/// </summary>
	public void SkillCancel()
	{
		if (skillCoroutine != null)
		{
			StopCoroutine(skillCoroutine);
		}
	}

	public void BlackBGOff()
	{
		if (blackBGObj)
		{
			blackBGObj.GetComponent<SpriteRenderer>().DOColor(new Color(0f, 0f, 0f, 0f), 0.2f).OnComplete(delegate
			{
				blackBGObj.SetActive(false);
			});
		}
	}

	public void PlayTempParticle(Vector3 pos)
	{
		tempRedGlowParticle.transform.position = pos;
		tempRedGlowParticle.Emit(30);
	}

	public void AddCombo()
	{
		combo++;
		UIGameManager.Instance.SetCombo(combo);
	}

	public void ResetCombo()
	{
		combo = 0;
		UIGameManager.Instance.SetCombo(combo);
	}
}
