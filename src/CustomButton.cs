/*
 * Makes a UI Image act as a press button that can switch into a vertical slide control. Pointer
 * down records the pointer, applies the pressed look and fires onDownEvent at the end of the
 * frame. Pointer up fires onSlideEvent if a slide-mode bar was dragged above 180, otherwise
 * onUpEvent, and Reset then restores the look and tweens the bar home. SlideOn and SlideOff toggle
 * the mode, and pointerId ties down, drag and up to one pointer unless multi-touch is on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class CustomButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    public Image targetImage;
    public Image targetSlideImage;
    public Image swipeImage;
    public Image glowImage;

    public ButtonType type;

    public bool isButtonBlock;
    public bool isMultiTouchActive;

    public Sprite onDownSprite;
    public Sprite onUpSprite;
    public bool isSlideSkill;

    [SerializeField]
    RectTransform slideRectransform;


    [SerializeField]
    UnityEvent onDownEvent;
    [SerializeField]
    UnityEvent onUpEvent;
    [SerializeField]
    UnityEvent onSlideEvent;
    /// <summary>
    /// -99 means no pointer holds the button.
    /// </summary>
    private int pointerId = -99;

    public Color onDownColor = new Color(0.3f, 0.3f, 0.3f, 1);
    public Color onUpColor = Color.white;

    Vector3 startPos;
    RectTransform myRectTransform;
    Canvas myCanvas;

    public GameObject slideArrowImage;

    Sprite myOriginalSprite;
    [SerializeField]
    Sprite slideImageSprite;


    private void Awake()
    {
        if (targetImage == null)
            targetImage = GetComponent<Image>();

        myRectTransform = transform as RectTransform;
        startPos = myRectTransform.anchoredPosition3D;

        myCanvas = GetComponentInParent<Canvas>();

        myOriginalSprite = targetImage.sprite;
    }

    private void Start()
    {
        // Every button starts in normal mode, with the main image shown and the glow transparent.
        SlideOff();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // With multi-touch off, a second press is ignored while one is held; with it on, each new
        // press takes over pointerId.
        if (!isMultiTouchActive)
        {
            if (pointerId != -99)
            {
                return;
            }
        }

        // A blocked press records no pointer, so with multi-touch off its drag and release are
        // dropped too.
        if (isButtonBlock)
            return;

        // onDownEvent is deferred to the end of this frame, after the pointer and the pressed look
        // below are set.
        StartCoroutine(OnPointerDownInvokeCorou());
        
       
        pointerId = eventData.pointerId;

        switch (type)
        {
            case ButtonType.Image:
                targetImage.color = onDownColor;

                if (targetSlideImage)
                {
                    targetSlideImage.color = onDownColor;
                }

                break;

            case ButtonType.Sprite:
                targetImage.sprite = onDownSprite;
                break;
        }

        if (slideRectransform != null)
        {
            // A bar above 250 is still in Reset's bump animation; a new press snaps it to zero.
            if (slideRectransform.anchoredPosition3D.y > 250f)
            {
                slideRectransform.anchoredPosition3D = Vector3.zero;
            }
        }
    }

    IEnumerator OnPointerDownInvokeCorou()
    {
        yield return new WaitForEndOfFrame();
        onDownEvent.Invoke();

    }
    public void OnDrag(PointerEventData eventData)
    {
    
        if (!isMultiTouchActive)
        {
            if (pointerId != eventData.pointerId)
            {
                return;
            }
        }

        if (!isSlideSkill)
            return;

        // Only y follows the pointer, measured in this button's local space and clamped to 0–356;
        // for example, local y 400 puts the bar at 356.
        var pos = slideRectransform.anchoredPosition;
        pos.y = GetLocalAnchoredPos(eventData.position).y;
        pos.y = Mathf.Clamp(pos.y, 0f, 356f);
        slideRectransform.anchoredPosition = pos;
    }


    public void OnPointerUp(PointerEventData eventData)
    {
        if (!isMultiTouchActive)
        {
            if (pointerId != eventData.pointerId)
            {
                return;
            }
        }
        if (isSlideSkill)
        {
  
            // Release height picks the event: above 180 fires onSlideEvent, otherwise onUpEvent.
            if (slideRectransform.anchoredPosition3D.y > 180f)
            {
                onSlideEvent.Invoke();
            }
            else
            {
                onUpEvent.Invoke();
            }
        }
        else
        {
            onUpEvent.Invoke();
        }

        Reset();
    }

    /// <summary>
    /// Clears a press left open by disabling, so a stale pointerId cannot block later presses.
    /// </summary>
    private void OnDisable()
    {
        Reset();
    }

    /// <summary>
    /// Restores the released look and returns the bar. Above 250 the bar bumps to 356 at scale 1.15
    /// over 0.15 s, and after 0.4 s goes back to 0 at scale 1; otherwise it slides to 0 in 0.2 s.
    /// SetUpdate(true) lets these tweens run while Time.timeScale is 0. Example: a release at 200
    /// fires onSlideEvent but only slides the bar home.
    /// </summary>
    private void Reset()
    {
        pointerId = -99;

        switch (type)
        {
            case ButtonType.Image:
                targetImage.color = onUpColor;

                if (targetSlideImage)
                {
                    targetSlideImage.color = onUpColor;
                }

                break;

            case ButtonType.Sprite:

                targetImage.sprite = onUpSprite;
                break;
        }

        if (slideRectransform != null)
        {
            if (slideRectransform.anchoredPosition3D.y > 250f)
            {
                slideRectransform.DOAnchorPosY(356f, 0.15f).SetUpdate(true).OnComplete(() => { slideRectransform.DOAnchorPosY(0f, 0.15f).SetUpdate(true).SetDelay(0.4f); });
                slideRectransform.DOScale(1.15f, 0.15f).SetUpdate(true).OnComplete(() => { slideRectransform.DOScale(1f, 0.15f).SetUpdate(true).SetDelay(0.4f); });
            }
            else
                slideRectransform.DOAnchorPosY(0f, 0.2f).SetUpdate(true);
        }
    }

    public void SetSlideSprite(Sprite sprite)
    {
        slideImageSprite = sprite;
        targetSlideImage.sprite = slideImageSprite;
    }

    Vector2 GetLocalAnchoredPos(Vector2 screenPos)
    {
        Vector2 localPoint;
        // Overlay canvases need a null camera, and a point that can't be mapped onto the rect
        // yields zero.
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(
            myRectTransform, screenPos, myCanvas.renderMode == RenderMode.ScreenSpaceOverlay ? null : myCanvas.worldCamera, out localPoint))
        {
            return localPoint;
        }
        return Vector2.zero;
    }



    //슬라이드 >>>
    public void SlideOn()
    {
        // In slide mode, drags move the bar, the arrow shows, the main image hides and the glow
        // becomes opaque.
        isSlideSkill = true;

        if (slideArrowImage)
        {
            slideArrowImage.SetActive(true);
        }

        ButtonSpriteSlide();

        if (glowImage)
        {
            var glowColor = glowImage.color;
            glowColor.a = 1f;
            glowImage.color = glowColor;
        }
    }

    public void SlideOff()
    {
        isSlideSkill = false;
        if (slideArrowImage)
        {
            slideArrowImage.SetActive(false);
        }

        if (glowImage)
        {
            var glowColor = glowImage.color;
            glowColor.a = 0f;
            glowImage.color = glowColor;
        }



        ButtonSpriteOriginal();
    }


    public void ButtonSpriteOriginal()
    {
        targetImage.gameObject.SetActive(true);
    }

    public void ButtonSpriteSlide()
    {
        targetImage.gameObject.SetActive(false);
    }

    public void SetSlideBarSprite(Sprite sprite)
    {
        if (swipeImage != null)
        {
            swipeImage.sprite = sprite;
        }
    }

    public void SetSlideColor(Color color)
    {

        // Each image keeps its own alpha, so the glow visibility set by SlideOn and SlideOff
        // survives a recolor.
        Color newColor = color;
        if (swipeImage != null)
        {
            newColor.a = swipeImage.color.a;
            swipeImage.color = newColor;
        }

        if (glowImage != null)
        {
            newColor.a = glowImage.color.a;
            glowImage.color = newColor;
        }
    }

    public void SlideFillAmount(float ratio)
    {
        // Unity clamps fillAmount to 0–1, and the value shows only on an Image of Filled type.
        targetSlideImage.fillAmount = ratio;
    }
    //슬라이드  ^^^

}
