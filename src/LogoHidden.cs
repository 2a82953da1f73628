/*
 * Lets the player long-press a UI logo, drag it upward and release it to reveal a hidden reward
 * button. OnPointerDown records the pointer id. Update then counts how long it is held and, after
 * clickDuration, enlarges and dims the image, marks it selected and saves the start position in
 * prevPos. OnDrag moves the logo only while it is selected and never below prevPos. OnPointerUp
 * either tweens it back or sends it up and fades in the hidden button, and GetHiddenItem grants
 * the reward and restores the logo.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LogoHidden : MonoBehaviour, IPointerDownHandler, IDragHandler,IPointerUpHandler
{
    [SerializeField] private RectTransform rectTransform;
    [SerializeField] private Image myImage;
    
    
    
    /// <summary>
    /// -99 means no pointer is held. Only one pointer is tracked at a time, so a second finger is
    /// ignored until the first is released.
    /// </summary>
    private int pointerId = -99;
    private bool isSelect;
    private float clickTotalTime;
    private float clickDuration = 0.5f;
    private Vector2 prevPos;

    private void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
        myImage = GetComponent<Image>();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Ignores a new press while another pointer is tracked, and ignores all presses once the
        // hidden item has been claimed.
        if (pointerId != -99) return;
        if (PlayerInfo.Instance.myData.getHiddenItem) return;
        
        
        pointerId = eventData.pointerId;
    }
    
    [SerializeField] private CanvasGroup hiddenButtonCanvasGroup;
    public void OnDrag(PointerEventData eventData)
    {
        if (pointerId != eventData.pointerId)
            return;
        
        // Dragging does nothing until Update has turned the held press into a selection.
        if (!isSelect) return;

        var pos = rectTransform.anchoredPosition;
        pos.y += eventData.delta.y;
        // Clamps movement so the logo only moves up from where it was selected. For example, with
        // prevPos.y at -300, a position of -290 and a delta of -20 gives -310, which is clamped
        // back to -300.
        if (prevPos.y > pos.y)
        {
            pos.y = prevPos.y;
        }
        rectTransform.anchoredPosition = pos;
        
        Debug.Log(eventData.delta);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (pointerId != eventData.pointerId)
            return;
        // Tracking is reset before the selection check, so a short tap that never became a
        // selection still frees the pointer and restarts the hold timer.
        pointerId = -99;
        clickTotalTime = 0;
        if (!isSelect) return;
        
        isSelect = false;
        

        // While the logo is still below -200, it glides back to its start. Otherwise it flies up
        // to 600 and the hidden button appears.
        if (rectTransform.anchoredPosition.y < -200)
        {
            // Killing the running tweens stops the scale and color tweens started in Update, so
            // they do not fight the restoring tweens.
            rectTransform.DOKill();
            rectTransform.DOScale(1f, 0.3f);
            myImage.DOKill();
            myImage.DOColor(Color.white, 0.2f);
            rectTransform.DOAnchorPosY(prevPos.y, 1.2f).SetEase(Ease.OutQuad);
        }
        else 
        {
            rectTransform.DOKill();
            rectTransform.DOScale(1f, 0.3f);
            myImage.DOKill();
            myImage.DOColor(Color.white, 0.2f);
            rectTransform.DOAnchorPosY(600, 1.2f).SetEase(Ease.OutQuad);
            
            // The button is activated and set to alpha 0 before the fade, so it appears from fully
            // transparent.
            hiddenButtonCanvasGroup.gameObject.SetActive(true);
            hiddenButtonCanvasGroup.alpha = 0;
            hiddenButtonCanvasGroup.DOFade(1, 0.7f);
        }
    }

    private void Update()
    {
        // Held time counts only between a tracked press and selection. With clickDuration 0.5 at
        // 60 fps, selection happens after roughly 30 frames.
        if (!isSelect)
        {
            if (pointerId != -99)
            {
                clickTotalTime += Time.deltaTime;

                if (clickTotalTime > clickDuration)
                {
                    rectTransform.DOScale(1.1f, 0.25f).SetEase(Ease.InOutCubic);
                    isSelect = true;
                    myImage.DOColor(new Color(1,1,1,0.9f),0.2f);
                    // The position saved here is both the floor for dragging and the target when
                    // the logo returns.
                    prevPos = rectTransform.anchoredPosition;
                }
            }
            
        }
    }

    [SerializeField] private GetItemDirection getItemDirection;

    private float delay = 1.6f;
    private float duration = 0.6f;
    public void GetHiddenItem()
    {
        // Setting the flag first makes OnPointerDown refuse every later press on the logo.
        PlayerInfo.Instance.myData.getHiddenItem = true;
        PlayerInfo.Instance.AddDiamond(111,true, delay, duration);
        getItemDirection.GetDiamond();

        // The fly-up tween is killed before snapping back to prevPos, or it would keep moving the
        // logo.
        rectTransform.DOKill();
        rectTransform.anchoredPosition = prevPos;
        hiddenButtonCanvasGroup.gameObject.SetActive(false);
    }
}
