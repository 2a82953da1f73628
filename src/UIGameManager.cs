/*
 * Runs the in-game HUD of a run and the screens around it: the drop-in start sequence, hearts,
 * wave progress, floor HP, damage numbers, combo, boss banner, pause, the game-over coin payout
 * and the clear sequence. Other components reach it through the static Instance and mostly push
 * values in (score, progress, floor HP, combo, hits), which it turns into DOTween animations on UI
 * elements. Awake applies saved audio settings and resets the overlays, then Start runs the
 * coroutine that drops the player in and calls GameManager.GameStart. HitCharacter counts hearts
 * down; at zero it offers one revive or goes to GameOverUI, which swaps the main view for the
 * score view. Time.timeScale is shared state: several paths set it to 0, so tweens that must still
 * play use unscaled updates.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using ZentatorUtils.BigInt;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class UIGameManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the most recently awakened instance is the one every caller reaches.
    /// </summary>
    public static UIGameManager Instance;
    /// <summary>
    /// Mirrors whether touchblockObj is shown; only TouchBlockOn and TouchBlockOff change it.
    /// </summary>
    public bool isTouchBlock { get; private set; }

    /// <summary>
    /// Radial overlay on the shield button; ShieldCoolTime drives its fill and hides it again when
    /// the cooldown ends.
    /// </summary>
    public Image shieldCooltimeImage;

    #region shield slide

    /// <summary>
    /// Parent for heart pickups spawned by HeartGenerate; their anchored positions are computed in
    /// this parent's space.
    /// </summary>
    [SerializeField] private Transform heartPivotTrans;
    /// <summary>
    /// Destination each spawned heart flies to, passed to HeartMove.SetTarget.
    /// </summary>
    [SerializeField] private Transform heartTargetTrans;
    [SerializeField] private GameObject heartSrc;
    [SerializeField] private CustomButton shieldCustomButton;


    [SerializeField] private GameObject touchblockObj;
    /// <summary>
    /// Slide button for the weapon skill; GameStartCoroutine picks its sprites from the weapon's
    /// skill, and SetSkillFillAmount fills it.
    /// </summary>
    [SerializeField] private CustomButton attackSlideCustomButton;
    [SerializeField] public CustomButton jumpSlideCustomButton;
    [SerializeField] public CustomButton shieldSlideCustomButton;

    /// <summary>
    /// Each skill has a colour, a slider sprite and a slide sprite; GameStartCoroutine uses only
    /// the two sprites of the current weapon's skill.
    /// </summary>
    [SerializeField] private Color criticalSkillColor;
    [SerializeField] private Sprite criticalSkillSliderSprite;
    [SerializeField] private Sprite criticalSkillSprite;

    [SerializeField] private Color onePunchSkillColor;
    [SerializeField] private Sprite onePunchSkillSliderSprite;
    [SerializeField] private Sprite onePunchSkillSprite;

    [SerializeField] private Color giganTicSkillColor;
    [SerializeField] private Sprite giganTicSkillSliderSprite;
    [SerializeField] private Sprite giganTicSkillSprite;

    [SerializeField] private Color magicSpellSkillColor;
    [SerializeField] private Sprite magicSpellSkillSliderSprite;
    [SerializeField] private Sprite magicSpellSkillSprite;

    #endregion


    [SerializeField] private Image gameProgressTopImage;
    [SerializeField] private Image bloodScreenImage;
    [SerializeField] private Image whiteScreenImage;
    [SerializeField] private Image blackScreenImage;

    private Canvas myCanvas;

    #region main

    [Header("main")] [SerializeField] private GameObject mainObj;
    [SerializeField] private GameObject pausePopupObj;
    [SerializeField] private Transform coinUITrans;
    [SerializeField] private Transform diamondUITrans;
    [SerializeField] private RectTransform leftMoveBtnTrans;
    [SerializeField] private RectTransform rightMoveBtnTrans;
    [SerializeField] private GameObject getCoinMsgObjSrc;
    /// <summary>
    /// Heart icons, one per point of characterHp; SetHeart shows the first characterHp entries and
    /// hides the rest.
    /// </summary>
    [SerializeField] private GameObject[] hearts;
    /// <summary>
    /// Empty-heart icons paired by index with hearts.
    /// </summary>
    [SerializeField] private GameObject[] blanks;
    [SerializeField] private Sprite attackOriginalSprite;
    [SerializeField] private Sprite skillSprite;
    [SerializeField] private GameObject[] bossKillIconObj;
    [SerializeField] private Transform floorHpBarTrans;
    [SerializeField] private Image floorHpTopImage;
    [SerializeField] private Text floorHpText;
    [SerializeField] private GameObject floorHpObj;
    [SerializeField] private Text scoreText;
    [SerializeField] private CanvasGroup stageNameCanvasGroup;
    [SerializeField] private RectTransform stageNameTrans;
    [SerializeField] private RectTransform gameStartTextTrans;
    [SerializeField] private Text waveTextText;
    [SerializeField] private Text stageNameText;
    public GetItemDirection getItemDirectionManager;

    [SerializeField] private RectTransform bossMessageTrans;
    [SerializeField] private RectTransform bossMessageShadowTrans;

    [SerializeField] private ParticleSystem particle;
    
    /// <summary>
    /// Easing curve that GameProgressCoroutine samples with a 0 to 1 time ratio; the loop ends once
    /// the curve's output reaches 1.
    /// </summary>
    [Header("progressAnimCurve")] [SerializeField]
    private AnimationCurve myCurve;

    /// <summary>
    /// Handle to the running progress tween, kept so a new SetGameProgress call can stop the old
    /// one first.
    /// </summary>
    private Coroutine progress;

    /// <summary>
    /// Marker moved along the progress bar to the current fill position.
    /// </summary>
    [SerializeField] private RectTransform waveArrowRectTransform;

    [SerializeField] private Text waveNumText;

    #endregion

    #region onHit

    /// <summary>
    /// Hearts left in this run. Start sets it to 3, SetHpFour can raise it, each hit lowers it, and
    /// zero triggers the game-over path.
    /// </summary>
    private int characterHp = 3;
    private int characterHp2 = 4;

    /// <summary>
    /// Coins gathered this run through GetCoin; GameOverUI shows it and uses it as the base of the
    /// bonus payout.
    /// </summary>
    private int getCoinTotal = 0;
    /// <summary>
    /// True for 0.15 seconds after each hit; a new hit restarts that window.
    /// </summary>
    public bool hitSpastic = false;

    #endregion

    #region ScoreUI

    [Header("ScoreUI")] [SerializeField] private GameObject scoreObj;
    [SerializeField] private Text endScoreText;
    [SerializeField] private Text getCoinTotalText;
    [SerializeField] private Text getCoinADSRatioText;
    [SerializeField] private Text getCoinADSRatioText2;
    [SerializeField] private Text getCoinADSValueText;
    [SerializeField] private GameObject getAdsCoinBtnObj;
    [SerializeField] private GameObject getAdsCoinBtnObjNoAds;
    [SerializeField] private GameObject gotAdsCoinBtnObj;
    [SerializeField] private GameObject getCoinDouble;
    [SerializeField] private GameObject getCoinNotDouble;
    /// <summary>
    /// Extra coins granted when the bonus is claimed: total times the multiplier, minus the total
    /// already earned.
    /// </summary>
    private int getCoinAdsValue;
    private int getCoinRatio = 1;

    /// <summary>
    /// Disabled during the game-over transition so no UI input lands while the screens swap, then
    /// re-enabled by GameOverUICoroutine.
    /// </summary>
    [SerializeField] private EventSystem eventSystem;

    #endregion

    #region damage TEXT

    [Header("damage Text")] [SerializeField]
    private GameObject damageTextSrc;

    [SerializeField] private GameObject damageBonusTextSrc;
    [SerializeField] private GameObject damageCriticalTextSrc;
    [SerializeField] private Transform damagePosTrans;

    #endregion

    #region moveSide

    /// <summary>
    /// Last floor HP shown; -1 means nothing is cached, so the next FloorHp call always redraws.
    /// </summary>
    private BigInteger prevHp = -1;

    /// <summary>
    /// Guards SideMoveOn and SideMoveOff so each runs only when the state actually flips.
    /// </summary>
    private bool isSideOn = false;

    #endregion

    #region combo

    [SerializeField] private CanvasGroup comboCanvas;
    [SerializeField] private Text comboText;
    [SerializeField] private Transform comboTrans;
    /// <summary>
    /// Colour stops sampled by combo size; the three arrays are read by the same ratio, from low
    /// combo at index 0 to high combo at the end.
    /// </summary>
    [SerializeField] private Color[] gradientLeftColor;
    [SerializeField] private Color[] gradientRightColor;
    [SerializeField] private Color[] outlineColor;
    [SerializeField] private TextMeshProUGUI comboTextPro;
    /// <summary>
    /// Last combo shown, so SetCombo only animates when the value changes.
    /// </summary>
    private int prevCombo = 0;

    #endregion

    #region Setting

    [SerializeField] private GameObject soundOn;
    [SerializeField] private GameObject soundOff;
    [SerializeField] private GameObject musicOn;
    [SerializeField] private GameObject musicOff;
    [SerializeField] private GameObject CreditObj;
    /// <summary>
    /// Lets the first SoundOn call, made from Awake, skip the button click sound that later calls
    /// play.
    /// </summary>
    bool soundFirst = true;

    #endregion

    #region GameClear

    [Header("GameClear")]
    [SerializeField]
    private CanvasGroup mainCanvasGroup;

    [SerializeField] private CanvasGroup gameclearCanvasGroup;
    [SerializeField] private GameObject fireworksParticleObj;
    [SerializeField] private RectTransform creditTrans;
    [SerializeField] private Sprite clearCharSprite;
    [SerializeField] private Image otlImage;
    [SerializeField] private Text gameoverText;

    [SerializeField] private GameObject skipBtn;
    #endregion

    #region oneMore

    /// <summary>
    /// Allows one revive offer per scene load; ShowOneMore sets it and nothing here clears it.
    /// </summary>
    private bool isWatchedOnemore = false;
    [SerializeField] private GameObject onemorePopup;
    [SerializeField] private CanvasGroup onemorePopupCanvasGroup;
    [SerializeField] private Image onemoreTimeLimitImage;
    [SerializeField] private CanvasGroup noThanksGroup;

    #endregion

    private string facebookURL = string.Empty;
    public Camera uiCamera;

    /// <summary>
    /// Resets overlays and hearts, applies the saved sound and music settings, and blocks touch for
    /// stage -1.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        shieldCooltimeImage.gameObject.SetActive(false);
        whiteScreenImage.gameObject.SetActive(false);
        bloodScreenImage.gameObject.SetActive(false);
        myCanvas = GetComponentInChildren<Canvas>();
        // Other paths here leave the time scale at 0 (side move, revive popup), so a reloaded
        // scene starts running again.
        Time.timeScale = 1f;
        // A ratio of 0 also calls SlideOff, so the skill slide starts disabled.
        SetSkillFillAmount(0);

        foreach (var heart in hearts)
        {
            heart.SetActive(true);
        }

        foreach (var blank in blanks)
        {
            blank.SetActive(false);
        }

        blackScreenImage.gameObject.SetActive(false);

        mainObj.SetActive(true);
        scoreObj.SetActive(false);

        if (PlayerInfo.Instance.myData.isSoundOn)
        {
            SoundOn();
        }
        else
        {
            SoundOff();
        }

        if (PlayerInfo.Instance.myData.isMusicOn)
        {
            MusicOn();
            // Stage 5 gets its own track at 0.2 volume; every other stage uses the looping track
            // at 0.1. MusicOn repeats this choice.
            if (PlayerInfo.Instance.selectStageNum == 5)
            {
                BGMManager.Instance.CrossFadeBGM("Hollywood_Traffic_Jam", 1f);
                BGMManager.Instance.masterVolume = 0.2f;
            }
            else
            {
                BGMManager.Instance.CrossFadeBGM("horror_01_loop", 1f);
                BGMManager.Instance.masterVolume = 0.1f;
            }
        }
        else
        {
            MusicOff();
        }

        // Stage -1 keeps touch blocked from the start, and GameStartCoroutine leaves it blocked
        // for that stage.
        if (PlayerInfo.Instance.selectStageNum == -1)
        {
            TouchBlockOn();
        }
    }

    /// <summary>
    /// The start coroutine runs synchronously up to its first yield, then TouchBlockOn follows, so
    /// input stays blocked until the coroutine releases it about 1.6 seconds later.
    /// </summary>
    private void Start()
    {
        FloorSetActive(false);
        SetScore(0);
        StartCoroutine(GameStartCoroutine());
        TouchBlockOn();
        characterHp = 3;
        // Kept one above characterHp and changed alongside it by SetHpFour and HitCharacter.
        characterHp2 = characterHp + 1;
        SetHeart();
    }

    /// <summary>
    /// Adds a heart only when the pet gives a bonus heart, plays the particle effect and redraws
    /// hearts. Each call adds one more, so it is meant to be called once per run.
    /// </summary>
    public void SetHpFour()
    {
        if (PlayerController.Instance.petBonusHeart != 0)
        {
            characterHp++;
            characterHp2++;
            particle.Play();
            SetHeart();
        }
    }

    public void KillIconRefresh()
    {
        int level = BuildingManager.Instance.BUILDINGLEVEL;
        int index = level / 10;
    }

    /// <summary>
    /// Shows the loading screen and reloads scene index 2 through ReLoadGameScene after the 0.5
    /// second argument.
    /// </summary>
    public void GameRestart()
    {
        FrontUI.Instance.LoadingOn(ReLoadGameScene, 0.5f);
    }

    private void ReLoadGameScene()
    {
        SceneManager.LoadScene(2);
    }

    /// <summary>
    /// Start sequence: sets the weapon-skill sprites, pauses the camera, drops the player in from
    /// above, shows the stage banner, then after 1.3 seconds releases touch and the camera and
    /// starts the game. Skills not listed in the switch keep the button's default sprites.
    /// </summary>
    private IEnumerator GameStartCoroutine()
    {
        MyData myData = PlayerInfo.Instance.myData;
        FrontUI.Instance.LoadingOff();

        #region 무기 스킬 UI 설정

        switch (PlayerController.Instance.myWeapon.weaponData.baseData.weaponSkill)
        {
            case ESkill.CRITICAL_BUFF:
                attackSlideCustomButton.SetSlideBarSprite(criticalSkillSliderSprite);
                attackSlideCustomButton.SetSlideSprite(criticalSkillSprite);
                break;
            case ESkill.GIGANTIC:
                attackSlideCustomButton.SetSlideBarSprite(giganTicSkillSliderSprite);
                attackSlideCustomButton.SetSlideSprite(giganTicSkillSprite);
                break;
            case ESkill.ONEPUNCHMAN:
                attackSlideCustomButton.SetSlideBarSprite(onePunchSkillSliderSprite);
                attackSlideCustomButton.SetSlideSprite(onePunchSkillSprite);
                break;
            case ESkill.SPELL_FLAME:
                attackSlideCustomButton.SetSlideBarSprite(magicSpellSkillSliderSprite);
                attackSlideCustomButton.SetSlideSprite(magicSpellSkillSprite);
                break;
        }

        #endregion

        // Waits one physics step before the camera is paused and the player is moved.
        yield return new WaitForFixedUpdate();

        CameraFollow.Instance.isPause = true;

        yield return new WaitForSeconds(0.3f);

        // Places the player high above the play area with a downward speed of 20 and physics
        // turned on, so the player falls in while the stage banner plays.
        PlayerController.Instance.transform.position = new Vector3(0, 17, 0);
        PlayerController.Instance.character.collider2D.isTrigger = false;
        PlayerController.Instance.character.limitVelocity = 30f;
        PlayerController.Instance.character.InAir();
        PlayerController.Instance.character.rigidbody2D.isKinematic = false;
        PlayerController.Instance.character.rigidbody2D.velocity = Vector3.down * 20;

        StageMessage();
        yield return new WaitForSeconds(1.3f);

        // Stage -1 never releases the touch block here.
        if (PlayerInfo.Instance.selectStageNum != -1)
        {
            TouchBlockOff();
        }

        CameraFollow.Instance.isPause = false;
        GameManager.Instance.GameStart();
        // Counted only after the start sequence finishes, so a run left during the drop is not
        // counted.
        myData.gamePlayCount++;
    }

    /// <summary>
    /// The wave label and stage name both come from BUILDINGLEVEL / 10. For example, level 23 gives
    /// index 2: the label shows wave 21 and the third name is used. Index 6 and above matches no
    /// case, so the name stays empty.
    /// </summary>
    public void StageMessage()
    {
        stageNameTrans.gameObject.SetActive(true);
        stageNameCanvasGroup.alpha = 1;
        waveTextText.text = string.Format("第 {0} 波", (BuildingManager.Instance.BUILDINGLEVEL / 10) * 10 + 1);
        string stageName = string.Empty;
        switch (BuildingManager.Instance.BUILDINGLEVEL / 10)
        {
            case 0:
                stageName = "绿色森林";
                break;
            case 1:
                stageName = "浅绿海洋";
                break;
            case 2:
                stageName = "蓝色天空";
                break;
            case 3:
                stageName = "黄色沙漠";
                break;
            case 4:
                stageName = "棕色工厂";
                break;
            case 5:
                stageName = "烈火地狱";
                break;
        }

        stageNameText.text = stageName;
        // Both banners start at y 300; the stage banner then slides down to -750 over 0.9 seconds,
        // fades out over 0.7 seconds and is deactivated.
        stageNameTrans.anchoredPosition3D = new Vector3(0, 300, 0);
        gameStartTextTrans.anchoredPosition3D = new Vector3(0, 300, 0);
        stageNameTrans.DOAnchorPosY(-750, 0.9f).SetEase(Ease.OutQuad).OnComplete(() =>
        {
            stageNameCanvasGroup.DOFade(0, 0.7f).OnComplete(() => { stageNameCanvasGroup.gameObject.SetActive(false); }
            );
        });
    }

    /// <summary>
    /// Starts the loading screen with GoMainAction as its callback, which loads the main menu scene
    /// by name.
    /// </summary>
    public void GoMainUI()
    {
        FrontUI.Instance.LoadingOn(GoMainAction, 0.5f);
        Debug.Log("---------------广告位：9");
        SJ.Instance.showADS("9");
    }

    private void GoMainAction()
    {
        SceneManager.LoadScene("MainUI");
    }

    /// <summary>
    /// GameManager.GamePause returns the new state; true shows the pause popup and false hides it.
    /// </summary>
    public void GamePause()
    {
        if (GameManager.Instance.GamePause())
        {
            pausePopupObj.SetActive(true);
            Debug.Log("---------------广告位：8");
            SJ.Instance.showADS("8");
        }
        else
        {
            pausePopupObj.SetActive(false);
        }
    }

    #region blackScreen

    /// <summary>
    /// Always restarts from transparent black and fades to opaque over 0.6 seconds, even if the
    /// screen was already visible.
    /// </summary>
    public void BlackScreenOn()
    {
        if (!blackScreenImage.gameObject.activeSelf)
        {
            blackScreenImage.gameObject.SetActive(true);
        }

        blackScreenImage.color = new Color(0, 0, 0, 0);
        blackScreenImage.DOColor(Color.black, 0.6f);
    }

    /// <summary>
    /// Fades to transparent, then deactivates the image so it stops covering the UI.
    /// </summary>
    public void BlackScreenOff()
    {
        blackScreenImage.DOColor(new Color(0, 0, 0, 0), 0.6f).OnComplete(() =>
        {
            blackScreenImage.gameObject.SetActive(false);
        });
    }

    #endregion

    #region buttonevent

    public void Attack()
    {
        PlayerController.Instance.Attack();
    }

    public void Jump()
    {
        PlayerController.Instance.Jump();
    }

    public void JumpReady()
    {
        PlayerController.Instance.JumpReady();
    }

    #region ShieldSlideButton

    public void ShieldOn()
    {
        PlayerController.Instance.Shield();
    }

    public void ShieldOff()
    {
        PlayerController.Instance.ShieldOff();
    }

    public void SkillOn()
    {
        PlayerController.Instance.Skill();
    }


    /// <summary>
    /// Blocks the shield button and starts the coroutine that tracks
    /// PlayerController.SHIELDCOOLTIMERATIO until it reaches 1.
    /// </summary>
    public void ShieldCoolTimeOn()
    {
        shieldCustomButton.isButtonBlock = true;
        StopCoroutine(ShieldCoolTime());
        StartCoroutine(ShieldCoolTime());
        shieldCooltimeImage.gameObject.SetActive(true);
    }

    /// <summary>
    /// Polls once per frame. The overlay fill is 1 minus the cooldown ratio, so a ratio of 0.25
    /// gives 0.75 and the overlay shrinks as the cooldown runs out. At a ratio of 1 or more it
    /// hides the overlay and unblocks the button.
    /// </summary>
    private IEnumerator ShieldCoolTime()
    {
        WaitForEndOfFrame wait = new WaitForEndOfFrame();
        while (true)
        {
            shieldCooltimeImage.fillAmount = 1 - PlayerController.Instance.SHIELDCOOLTIMERATIO;
            if (PlayerController.Instance.SHIELDCOOLTIMERATIO >= 1)
            {
                break;
            }

            yield return wait;
        }

        shieldCooltimeImage.gameObject.SetActive(false);
        shieldCustomButton.isButtonBlock = false;
    }

    #endregion

    /// <summary>
    /// A ratio of 1 or more switches the skill slide on; anything below switches it off. The fill
    /// is set either way.
    /// </summary>
    public void SetSkillFillAmount(float ratio)
    {
        if (ratio >= 1)
        {
            attackSlideCustomButton.SlideOn();
        }
        else
        {
            attackSlideCustomButton.SlideOff();
        }

        attackSlideCustomButton.SlideFillAmount(ratio);
    }

    public void SetJumpSkillFillAmount(float ratio)
    {
        jumpSlideCustomButton.SlideFillAmount(ratio);
    }

    #endregion

    #region touch

    public void TouchBlockOn()
    {
        isTouchBlock = true;
        if (touchblockObj != null)
        {
            touchblockObj.SetActive(true);
        }
    }

    public void TouchBlockOff()
    {
        isTouchBlock = false;
        if (touchblockObj != null)
        {
            touchblockObj.SetActive(false);
        }
    }

    #endregion

    #region GameUI

    /// <summary>
    /// Clamps the target to 0..1 and restarts the animation from the bar's current fill, so rapid
    /// calls chain smoothly instead of jumping.
    /// </summary>
    public void SetGameProgress(float ratio)
    {
        ratio = Mathf.Clamp01(ratio);
        if (progress != null)
        {
            StopCoroutine(progress);
        }

        progress = StartCoroutine(GameProgressCoroutine(ratio));
    }

    /// <summary>
    /// Over 0.15 seconds, lerps the bar fill from its start value to the target along myCurve and
    /// moves the wave arrow to the matching x. The bar length is the canvas width scaled by a fixed
    /// factor. For example, a fill of 0.5 on a 1080 wide canvas puts the arrow at about 493.
    /// </summary>
    private IEnumerator GameProgressCoroutine(float target)
    {
        float totalTime = 0;
        float duration = 0.15f;
        float startFillAmount = gameProgressTopImage.fillAmount;
        float totalLength = 0.9132851f * ((RectTransform) myCanvas.transform).sizeDelta.x;
        while (true)
        {
            totalTime += Time.deltaTime;
            float ratio = totalTime / duration;
            ratio = myCurve.Evaluate(ratio);

            float fillAmount = Mathf.Lerp(startFillAmount, target, ratio);
            gameProgressTopImage.fillAmount = fillAmount;

            float x = totalLength * fillAmount;
            waveArrowRectTransform.anchoredPosition3D = new Vector3(x, 0, 0);
            if (ratio >= 1)
            {
                break;
            }

            yield return null;
        }
    }

    /// <summary>
    /// Two banners enter from opposite sides (the shadow from x -1300, the main one from x 1300).
    /// Each squashes and stretches in three 0.1 second steps, holds 0.9 seconds, leaves toward the
    /// side it did not come from, then is deactivated. A run takes about 1.7 seconds.
    /// </summary>
    public void BossMessage()
    {
        if (!bossMessageTrans.gameObject.activeSelf)
        {
            bossMessageTrans.gameObject.SetActive(true);
        }

        if (!bossMessageShadowTrans.gameObject.activeSelf)
        {
            bossMessageShadowTrans.gameObject.SetActive(true);
        }

        bossMessageShadowTrans.anchoredPosition = (new Vector3(-1300, -550));
        bossMessageShadowTrans.DOAnchorPosX(0, 0.25f).OnComplete(() =>
        {
            bossMessageShadowTrans.DOScale(new Vector3(0.95f, 1.08f, 1), 0.1f).OnComplete(() =>
            {
                bossMessageShadowTrans.DOScale(new Vector3(1.03f, 0.95f, 1), 0.1f).OnComplete(() =>
                {
                    bossMessageShadowTrans.DOScale(new Vector3(1, 1, 1), 0.1f).OnComplete(() =>
                    {
                        bossMessageShadowTrans.DOAnchorPosX(1300, 0.25f).SetDelay(0.9f).OnComplete(() =>
                        {
                            bossMessageShadowTrans.gameObject.SetActive(false);
                        });
                    });
                });
            });
        });

        bossMessageTrans.anchoredPosition = new Vector3(1300, -550);
        bossMessageTrans.DOAnchorPosX(0, 0.25f).OnComplete(() =>
        {
            bossMessageTrans.DOScale(new Vector3(0.95f, 1.08f, 1), 0.1f).OnComplete(() =>
            {
                bossMessageTrans.DOScale(new Vector3(1.03f, 0.95f, 1), 0.1f).OnComplete(() =>
                {
                    bossMessageTrans.DOScale(new Vector3(1, 1, 1), 0.1f).OnComplete(() =>
                    {
                        bossMessageTrans.DOAnchorPosX(-1300, 0.25f).SetDelay(0.9f).OnComplete(() =>
                        {
                            bossMessageTrans.gameObject.SetActive(false);
                        });
                    });
                });
            });
        });
    }

    public void SetWaveNum(int num)
    {
        waveNumText.text = string.Format("第 {0} 波", num);
    }

    #endregion

    /// <summary>
    /// Adds to the run total read by GameOverUI. The floating popup is spawned only when its prefab
    /// is assigned.
    /// </summary>
    public void GetCoin(int coin)
    {
        getCoinTotal += coin;
        if (getCoinMsgObjSrc)
        {
            GameObject generatedMsgObj = Instantiate(getCoinMsgObjSrc, coinUITrans);
            var coinText = generatedMsgObj.GetComponent<CoinText>();
            coinText.SetCoin(coin);
        }
    }

    /// <summary>
    /// Shows a popup under the diamond counter using the coin popup prefab; diamonds are not added
    /// to any total here.
    /// </summary>
    public void GetDiamond(int diamond)
    {
        if (getCoinMsgObjSrc)
        {
            GameObject generatedMsgObj = Instantiate(getCoinMsgObjSrc, diamondUITrans);
            var coinText = generatedMsgObj.GetComponent<CoinText>();
            coinText.SetCoin(diamond);
        }
    }

    #region onHit

    /// <summary>
    /// Removes a heart, plays the hit sound and redraws hearts. Only an exact drop to zero starts
    /// the end path: if isShowADS("2") is true and the one revive has not been offered, the revive
    /// popup opens; otherwise GameOverUI runs.
    /// </summary>
    public void HitCharacter()
    {
        characterHp--;
        characterHp2--;
        AudioManager.Instance.PlaySFX("player_hit");
        SetHeart();
        if (characterHp == 0)
        {
            Debug.Log("----------------------广告位2");
            if (SJ.Instance.isShowADS("2"))
            {
                if (!ShowOneMore())
                {
                    GameOverUI();
                }
            }
            else
            {
                GameOverUI();
            }
        }

        hitSpastic = true;
        // Cancels a pending reset so the 0.15 second window counts from the latest hit. Invoke
        // uses scaled time.
        if (IsInvoking("SpasticRemove"))
        {
            CancelInvoke("SpasticRemove");
        }

        Invoke("SpasticRemove", 0.15f);
    }

    private void SpasticRemove()
    {
        hitSpastic = false;
    }

    /// <summary>
    /// Runs once per game; isGameOver returns early on later calls, such as the clear coroutine
    /// finishing after a skip. It saves data, blocks touch, rolls the coin multiplier, fills the
    /// score screen and starts the screen swap.
    /// </summary>
    public void GameOverUI()
    {
        if (GameManager.Instance.isGameOver)
        {
            return;
        }

        // Puts the time scale back to 1, since the revive popup may have stopped it and the
        // transition waits use scaled time.
        Time.timeScale = 1;
        GameManager.Instance.isGameOver = true;
        PlayerInfo.Instance.SaveData();
        TouchBlockOn();
        endScoreText.text = scoreText.text;
        getCoinTotalText.text = "+" + getCoinTotal.ToString("N0");

        eventSystem.enabled = false;

        // Multiplier roll on 0..100: up to 65 gives x2, up to 90 gives x3, above gives x4. The
        // payout is the extra over what was earned: 120 coins at x3 gives 3 * 120 - 120 = 240.
        float random = Random.Range(0.0f, 100f);
        if (random <= 65)
        {
            getCoinRatio = 2;
        }
        else if (random <= 90)
        {
            getCoinRatio = 3;
        }
        else
        {
            getCoinRatio = 4;
        }

        getCoinAdsValue = getCoinRatio * getCoinTotal - getCoinTotal;
        getCoinADSRatioText.text = "x" + getCoinRatio;
        getCoinADSRatioText2.text = "x" + getCoinRatio;
        getCoinADSValueText.text = "+" + getCoinAdsValue.ToString("N0");

        StartCoroutine(GameOverUICoroutine());

        if (PlayerInfo.Instance.myData.isRemoveADS)
        {
            getAdsCoinBtnObjNoAds.SetActive(true);
            getAdsCoinBtnObj.SetActive(false);
        }
        else
        {
            getAdsCoinBtnObj.SetActive(false);
            getAdsCoinBtnObjNoAds.SetActive(false);
        }

        if (PlayerInfo.Instance.myData.isDoubleCoin)
        {
            getCoinDouble.SetActive(true);
            getCoinNotDouble.SetActive(false);
        }
        else
        {
            getCoinDouble.SetActive(false);
            getCoinNotDouble.SetActive(true);
        }
        Debug.Log("----------------------广告位10" + SJ.Instance.isShowADS("10"));
        // The final visibility of the bonus button and the not-doubled marker depends on
        // isShowADS("10"), overriding the branches above.
        getAdsCoinBtnObj.SetActive(SJ.Instance.isShowADS("10"));
        getCoinNotDouble.SetActive(getCoinNotDouble.activeSelf && SJ.Instance.isShowADS("10"));
        
        SocialPlatformManager.Instance.ScoreReport(GameManager.Instance.SCORE);
    }

    /// <summary>
    /// At 0.4 seconds fades to black; 0.7 seconds later swaps main for score under the black and
    /// fades back; after another 0.6 seconds restores input and releases the touch block.
    /// </summary>
    private IEnumerator GameOverUICoroutine()
    {
        yield return new WaitForSeconds(0.4f);
        BlackScreenOn();
        yield return new WaitForSeconds(0.7f);
        mainObj.SetActive(false);
        scoreObj.SetActive(true);
        BlackScreenOff();
        
        yield return new WaitForSeconds(0.6f);
        eventSystem.enabled = true;
        TouchBlockOff();
        mainObj.SetActive(false);
        scoreObj.SetActive(true);
        Debug.Log("ads------------游戏结束-----------");
    }

    /// <summary>
    /// Players with ads removed get the bonus at once. Otherwise showADS is given this object's
    /// name and the method name as a string for its success callback, so renaming
    /// Success_ShowADSuccess or this GameObject would break that callback.
    /// </summary>
    public void ShowADSGetCoin()
    {
        if (PlayerInfo.Instance.myData.isRemoveADS)
        {
            ShowADSuccess();
        }
        else
        {
            Debug.Log("-------------广告位10");
            SJ.Instance.showADS(gameObject.name, "Success_ShowADSuccess", "10");
        }
    }

    /// <summary>
    /// Success callback named in ShowADSGetCoin. Like ShowADSuccess, it hides both bonus buttons,
    /// shows the claimed state and adds getCoinAdsValue coins with the pickup animation.
    /// </summary>
    void Success_ShowADSuccess(string msg)
    {
        getAdsCoinBtnObj.SetActive(false);
        getAdsCoinBtnObjNoAds.SetActive(false);
        gotAdsCoinBtnObj.SetActive(true);
        PlayerInfo.Instance.AddCoin(getCoinAdsValue, true, 1.6f, 0.6f);
        getItemDirectionManager.GetCoin();
    }

    void ShowADSuccess()
    {
        getAdsCoinBtnObj.SetActive(false);
        getAdsCoinBtnObjNoAds.SetActive(false);
        gotAdsCoinBtnObj.SetActive(true);
        PlayerInfo.Instance.AddCoin(getCoinAdsValue, true, 1.6f, 0.6f);
        getItemDirectionManager.GetCoin();
    }
    #endregion
    /// <summary>
    /// Shows hearts below characterHp and hides the rest. A blank is toggled only when its index is
    /// below blanks.Length - 1, so with four blanks only indices 0 to 2 follow the hearts.
    /// </summary>
    private void SetHeart()
    {
        for (int i = 0; i < hearts.Length; i++)
        {
            if (i < characterHp)
            {
                hearts[i].gameObject.SetActive(true);
                if (blanks.Length - 1 > i)
                {
                    blanks[i].gameObject.SetActive(false);
                }
            }
            else
            {
                hearts[i].gameObject.SetActive(false);
                if (blanks.Length - 1 > i)
                {
                    blanks[i].gameObject.SetActive(true);
                }
            }
        }
    }

    public void SetScore(int score)
    {
        scoreText.text = score.ToString("N0");
    }


    /// <summary>
    /// Skips when hp matches the cached value. The fill is a whole percent from integer BigInteger
    /// division: hp 1,234 of 5,000 gives 123,400 / 5,000 = 24, so 0.24. Each redraw also gives the
    /// bar a 1.07 to 1 scale pulse.
    /// </summary>
    public void FloorHp(BigInteger hp, BigInteger maxHp)
    {
        if (prevHp == hp)
        {
            return;
        }

        floorHpText.text = string.Format("{0}/{1}", hp.ToStringN0(), maxHp.ToStringN0());
        float ratio = (float) (hp * 100 / maxHp).IntValue() / 100;
        floorHpTopImage.fillAmount = ratio;
        floorHpBarTrans.localScale = 1.07f * Vector3.one;
        floorHpBarTrans.DOScale(1, 0.2f);
        prevHp = hp;
        // Clearing the cache at zero means the next call always redraws, even if it also reports
        // 0.
        if (hp == 0)
        {
            prevHp = -1;
        }
        else
        {
            prevHp = hp;
        }
    }

    public void FloorSetActive(bool active)
    {
        floorHpObj.SetActive(active);
    }

    public void DamageUI(Vector3 worldPos, BigInteger damage)
    {
        GenerateDamageUI(damageTextSrc, worldPos, damage);
    }

    public void BonusDamageUI(Vector3 worldPos, BigInteger damage)
    {
        GenerateDamageUI(damageBonusTextSrc, worldPos, damage);
    }

    public void CriticalDamageUI(Vector3 worldPos, BigInteger damage)
    {
        GenerateDamageUI(damageCriticalTextSrc, worldPos, damage);
    }

    /// <summary>
    /// Spawns the damage prefab under damagePosTrans, jitters the world x by up to 0.3 either way,
    /// and maps the main camera's viewport point to canvas units. For example, viewport (0.5, 0.25)
    /// on a 1080 by 1920 canvas gives (540, 480).
    /// </summary>
    void GenerateDamageUI(GameObject src, Vector3 worldPos, BigInteger damage)
    {
        GameObject generatedMsgObj = Instantiate(src, damagePosTrans);
        var damageText = generatedMsgObj.GetComponent<DamageText>();
        damageText.SetDamage(damage);
        RectTransform textRectTransform = (RectTransform) generatedMsgObj.transform;
        Vector2 canvasSize = ((RectTransform) myCanvas.transform).sizeDelta;

        worldPos += new Vector3(Random.Range(-0.3f, 0.3f), 0, 0);
        Vector3 viewPos = Camera.main.WorldToViewportPoint(worldPos);
        textRectTransform.anchoredPosition3D = new Vector3(canvasSize.x * viewPos.x,
            canvasSize.y * viewPos.y, 0);
    }

    /// <summary>
    /// DOKill restarts the flash on repeated hits instead of stacking tweens. The unscaled update
    /// lets it finish while time is stopped.
    /// </summary>
    public void HitBloodScreen()
    {
        bloodScreenImage.gameObject.SetActive(true);
        bloodScreenImage.DOKill();
        bloodScreenImage.color = new Color(1, 0, 0, 0.3f);
        bloodScreenImage.DOColor(new Color(1, 0, 0, 0), 0.25f).SetDelay(0.1f).SetUpdate(true).OnComplete(() =>
        {
            bloodScreenImage.gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// Starts fully white and fades to clear over duration after delay, in unscaled time; a new
    /// call cancels the running fade.
    /// </summary>
    public void FlashScreen(float duration, float delay = 0)
    {
        whiteScreenImage.gameObject.SetActive(true);
        whiteScreenImage.DOKill();
        whiteScreenImage.color = Color.white;
        whiteScreenImage.DOColor(new Color(1, 1, 1, 0), duration).SetUpdate(true).SetDelay(delay).OnComplete(() =>
        {
            whiteScreenImage.gameObject.SetActive(false);
        });
    }


    #region sideMove

    /// <summary>
    /// Stops game time and slides both move buttons in from off screen (x ±400 to ±192). The tweens
    /// use unscaled time because the time scale is 0.
    /// </summary>
    public void SideMoveOn()
    {
        if (isSideOn)
            return;
        isSideOn = true;
        Time.timeScale = 0;
        CanMoveMessage();
        leftMoveBtnTrans.anchoredPosition3D = new Vector3(-400, 540, 0);
        leftMoveBtnTrans.DOAnchorPosX(192, 0.7f).SetUpdate(true).SetEase(Ease.OutQuint);
        rightMoveBtnTrans.anchoredPosition3D = new Vector3(400, 540, 0);
        rightMoveBtnTrans.DOAnchorPosX(-192, 0.7f).SetUpdate(true).SetEase(Ease.OutQuint);
    }

    /// <summary>
    /// Slides the buttons back out and moves the player to the opposite side of its current anchor:
    /// Left calls MoveRight, Right calls MoveLeft, and any other anchor does not move it.
    /// </summary>
    public void SideMoveOff()
    {
        if (!isSideOn)
            return;
        isSideOn = false;
        leftMoveBtnTrans.DOAnchorPosX(-400, 0.7f).SetUpdate(true).SetEase(Ease.OutQuint);
        rightMoveBtnTrans.DOAnchorPosX(400, 0.7f).SetUpdate(true).SetEase(Ease.OutQuint);
        if (PlayerController.Instance.myPosAnchor == EFloorAnchor.Left)
        {
            PlayerController.Instance.MoveRight();
        }
        else if (PlayerController.Instance.myPosAnchor == EFloorAnchor.Right)
        {
            PlayerController.Instance.MoveLeft();
        }
    }

    private void CanMoveMessage()
    {
    }

    private IEnumerator CanMoveMessageCoroutine()
    {
        yield return new WaitForSecondsRealtime(0.8f);
    }

    #endregion


    #region combo

    /// <summary>
    /// A combo of 0 only resets the cache. A new non-zero value pops the counter from 0.7 to full
    /// scale, fades it out after 0.6 seconds, and tints it by how far it is toward 50: a combo of
    /// 25 samples the colour arrays at 0.5, and 50 or more uses their last stops.
    /// </summary>
    public void SetCombo(int combo)
    {
        if (combo == 0)
        {
            prevCombo = combo;
            return;
        }

        if (prevCombo != combo)
        {
            comboTextPro.text = string.Format("x{0}", combo);
            // Killing the running tweens first makes each new value restart the pop and fade from
            // the start.
            comboTrans.DOKill();
            comboCanvas.DOKill();
            comboCanvas.alpha = 1;
            comboTrans.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            comboTrans.DOScale(1, 0.2f).SetEase(Ease.OutBack);
            comboCanvas.DOFade(0, 0.4f).SetDelay(0.6f);
            prevCombo = combo;

            float ratio = Mathf.InverseLerp(0, 50f, combo);
            Color bottomLeftColor = myColor.LerpArray(ratio, gradientLeftColor);
            Color bottomRightColor = myColor.LerpArray(ratio, gradientRightColor);
            Color myOutlineColor = myColor.LerpArray(ratio, outlineColor);
            comboTextPro.colorGradientPreset.bottomLeft = bottomLeftColor;
            comboTextPro.colorGradientPreset.bottomRight = bottomRightColor;
            comboTextPro.fontMaterial.SetColor("_OutlineColor", myOutlineColor);
        }
    }

    #endregion

    #region setting

    /// <summary>
    /// Enables sound in PlayerInfo, hides soundOn and shows soundOff, and restarts effects. The
    /// click plays only after the first call, because the first call comes from Awake.
    /// </summary>
    public void SoundOn()
    {
        PlayerInfo.Instance.SoundOn();
        if (soundOn)
        {
            soundOn.SetActive(false);
        }

        if (soundOff)
        {
            soundOff.SetActive(true);
        }

        AudioManager.Instance.SFXStart();
        if (!soundFirst)
        {
            AudioManager.PlayButtonClick();
        }
        else
        {
            soundFirst = false;
        }
    }

    public void SoundOff()
    {
        PlayerInfo.Instance.SoundOff();
        if (soundOn)
        {
            soundOn.SetActive(true);
        }

        if (soundOff)
        {
            soundOff.SetActive(false);
        }

        AudioManager.Instance.SFXStop();
    }

    /// <summary>
    /// If UnPauseBGM returns false, the track is started fresh with the same per-stage choice as
    /// Awake.
    /// </summary>
    public void MusicOn()
    {
        PlayerInfo.Instance.MusicOn();
        if (musicOn)
        {
            musicOn.SetActive(false);
        }

        if (musicOff)
        {
            musicOff.SetActive(true);
        }

        if (!BGMManager.Instance.UnPauseBGM())
        {
            if (PlayerInfo.Instance.selectStageNum == 5)
            {
                BGMManager.Instance.CrossFadeBGM("Hollywood_Traffic_Jam", 1f);
                BGMManager.Instance.masterVolume = 0.2f;
            }
            else
            {
                BGMManager.Instance.masterVolume = 0.1f;
                BGMManager.Instance.CrossFadeBGM("horror_01_loop", 1f);
            }
        }
    }

    public void MusicOff()
    {
        PlayerInfo.Instance.MusicOff();
        if (musicOn)
        {
            musicOn.SetActive(true);
        }

        if (musicOff)
        {
            musicOff.SetActive(false);
        }

        BGMManager.Instance.PauseBGM();
    }

    public void SocialLeaderBoard()
    {
        SocialPlatformManager.Instance.ShowLeaderBoard();
        AudioManager.PlayButtonClick();
    }

    public void SocialAchievement()
    {
        SocialPlatformManager.Instance.ShowAchievements();
        AudioManager.PlayButtonClick();
    }

    public void Credit()
    {
        CreditObj.SetActive(true);
        AudioManager.PlayButtonClick();
    }

    public void CreditOff()
    {
        CreditObj.SetActive(false);
        AudioManager.PlayButtonClick();
    }

    /// <summary>
    /// Opens the address stored in PlayerInfo, or a fixed fallback page when that string is empty.
    /// </summary>
    public void OpenURLFacebook()
    {
        string _url = PlayerInfo.Instance.facebookURL;

        if (_url.Equals(string.Empty))
        {
            Application.OpenURL("https://www.facebook.com/gamestudio.example");
            Debug.Log("안들어옴");
        }
        else
        {
            Application.OpenURL(_url);
            Debug.Log("들어옴");
        }
    }

    public void OpenURLYouTube()
    {
        Application.OpenURL("https://www.youtube.com/channel/CHANNEL_ID");
    }

    #endregion


    /// <summary>
    /// Plays the clear music, saves, blocks touch, starts the clear overlay, scrolls the credits
    /// from y -1000 to 1550 over 20 seconds and makes the character dance. The skip button appears
    /// only for players who already cleared once.
    /// </summary>
    public void GameClear()
    {
        BGMManager.Instance.CrossFadeBGM("clear", 0.4f);
        PlayerInfo.Instance.SaveData();
        TouchBlockOn();
        StartCoroutine(GameClearCoroutine());
        creditTrans.anchoredPosition3D = new Vector3(0, -1000, 0);
        creditTrans.DOAnchorPosY(1550, 20).SetEase(Ease.Linear);
        gameoverText.text = "GAME CLEAR";
        otlImage.sprite = clearCharSprite;
        otlImage.SetNativeSize();

        PlayerController.Instance.character.CharacterDance();
        if (PlayerInfo.Instance.myData.gameClear)
        {
            skipBtn.SetActive(true);
        }
        else
        {
            skipBtn.SetActive(false);
        }
    }

    /// <summary>
    /// Cross-fades main out and the clear overlay in, shows fireworks for 23 scaled seconds, then
    /// marks the game cleared and goes to GameOverUI.
    /// </summary>
    private IEnumerator GameClearCoroutine()
    {
        mainCanvasGroup.DOFade(0, 0.4f).OnComplete(() => { mainCanvasGroup.gameObject.SetActive(false); });
        gameclearCanvasGroup.gameObject.SetActive(true);
        gameclearCanvasGroup.alpha = 0;
        gameclearCanvasGroup.DOFade(1, 0.4f);

        fireworksParticleObj.SetActive(true);
        yield return new WaitForSeconds(23);
        fireworksParticleObj.SetActive(false);
        gameclearCanvasGroup.DOFade(0, 0.4f).OnComplete(() => { gameclearCanvasGroup.gameObject.SetActive(false); });
        PlayerInfo.Instance.myData.gameClear = true;
        skipBtn.SetActive(false);
        GameOverUI();
    }

    /// <summary>
    /// Ends the clear sequence early. The still-running GameClearCoroutine later sets gameClear,
    /// and its own GameOverUI call returns early because isGameOver is already set.
    /// </summary>
    public void GameClearSkip()
    {
        fireworksParticleObj.SetActive(false);
        gameclearCanvasGroup.DOFade(0, 0.4f).OnComplete(() => { gameclearCanvasGroup.gameObject.SetActive(false); });
        skipBtn.SetActive(false);
        GameOverUI();
    }

    #region oneMore

    /// <summary>
    /// Starts the popup coroutine by its string name so StopCoroutine with that name can end it. It
    /// returns true only the first time; after that the caller goes straight to game over.
    /// </summary>
    public bool ShowOneMore()
    {
        if (!isWatchedOnemore)
        {
            StartCoroutine("ShowOnemorePopup");
            isWatchedOnemore = true;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Blocks touch, stops game time, then fades in the popup after 0.7 real seconds and the
    /// decline option 1.4 real seconds later. Realtime waits and unscaled tweens are needed because
    /// the time scale is 0.
    /// </summary>
    private IEnumerator ShowOnemorePopup()
    {
        TouchBlockOn();
        Time.timeScale = 0;
        float totalTime = 0;
        float duration = 4f;
        yield return new WaitForSecondsRealtime(0.7f);
        onemorePopup.SetActive(true);
        onemorePopupCanvasGroup.alpha = 0;
        onemorePopupCanvasGroup.DOFade(1, 0.4f).SetUpdate(true);
        noThanksGroup.gameObject.SetActive(false);
        bool nothanks = false;

        yield return new WaitForSecondsRealtime(1.4f);
        noThanksGroup.gameObject.SetActive(true);
        noThanksGroup.alpha = 0;
        noThanksGroup.DOFade(1, 0.4f).SetUpdate(true);
    }

    /// <summary>
    /// Stops the popup coroutine, hides the popup and ends the game. GameOverUI puts the time scale
    /// back to 1.
    /// </summary>
    public void OneMoreNoThanks()
    {
        StopCoroutine("ShowOnemorePopup");
        onemorePopup.SetActive(false);
        GameOverUI();
    }


    /// <summary>
    /// Stops the popup coroutine and passes showADS this object's name and the success method's
    /// name as a string; renaming either breaks the callback.
    /// </summary>
    public void OneMoreYes()
    {
        StopCoroutine("ShowOnemorePopup");
        Debug.Log("----------------------广告位2");
        SJ.Instance.showADS(gameObject.name, "Success_OneMoreAdSuccess", "2");
    }

    public void Success_OneMoreAdSuccess(string msg)
    {
        OneMoreAdSuccess();
    }


    private void OneMoreAdSuccess()
    {
        onemorePopup.SetActive(false);
        StartCoroutine(OneMoreYesCoroutine());
    }


    /// <summary>
    /// Revives with one heart while time is stopped. If a building exists, its first floor's HP is
    /// saved, the building is destroyed and removed, SpawnBoss is called, and the saved HP is
    /// copied onto index 0 of the list, which therefore must have an entry after SpawnBoss. After
    /// one real second, time and touch resume.
    /// </summary>
    private IEnumerator OneMoreYesCoroutine()
    {
        Time.timeScale = 0;
        characterHp = 1;
        SetHeart();

        if (BuildingManager.Instance.spawnBuildingList.Count > 0)
        {
            var nowBuilding = BuildingManager.Instance.spawnBuildingList[0];
            BigInteger nowHp = nowBuilding.floorList[0].nowHp;
            BigInteger maxHp = nowBuilding.floorList[0].maxHp;
            Destroy(nowBuilding.gameObject);
            BuildingManager.Instance.spawnBuildingList.Remove(nowBuilding);
            BuildingManager.Instance.selectStageInfo.SpawnBoss();
            var newBuilding = BuildingManager.Instance.spawnBuildingList[0];
            newBuilding.floorList[0].SetHp(nowHp, maxHp);
        }

        yield return new WaitForSecondsRealtime(1);
        Time.timeScale = 1;
        TouchBlockOff();
    }

    #endregion

    /// <summary>
    /// Maps a world position through uiCamera's viewport into canvas units, spawns a heart under
    /// heartPivotTrans at that point and sends it to heartTargetTrans over 0.7 seconds. Nothing
    /// spawns if heartSrc is unassigned.
    /// </summary>
    public void HeartGenerate(Vector3 pos)
    {
        if (heartSrc)
        {
            Vector3 viewPos = uiCamera.WorldToViewportPoint(pos);
            RectTransform parentTrans = (RectTransform) myCanvas.transform;
            Vector2 anchoredPos = new Vector2(parentTrans.sizeDelta.x * viewPos.x,
                parentTrans.sizeDelta.y * viewPos.y);

            GameObject generatedObj = Instantiate(heartSrc, heartPivotTrans);
            HeartMove heartMove = generatedObj.GetComponent<HeartMove>();
            RectTransform heartTrans = (RectTransform) heartMove.transform;
            heartTrans.anchoredPosition = anchoredPos;
            heartMove.SetTarget(heartTargetTrans, 0.7f);
        }
    }
}
