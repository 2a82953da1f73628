/*
 * Turns a single pointer's drag into one of four direction events. The first pointer down is
 * tracked until it lifts or 0.1 seconds pass, whichever comes first. At that point the movement
 * from the down position to the last seen position is classified. Movement under 110 units along
 * its larger axis fires nothing; otherwise that axis chooses horizontal or vertical, and the sign
 * chooses the direction.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class Swipe : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler {
    private Vector3 touchDown;
    private Vector3 lastTouchPos;
    /// <summary>
    /// -99 means no pointer is tracked. While one is tracked, other pointers are ignored.
    /// </summary>
    private int pointerId = -99;

    public UnityEvent swipeLeft;
    public UnityEvent swipeRight;
    public UnityEvent swipeUp;
    public UnityEvent swipeDown;
    
    private float totalTime;
    private float limitTime = 0.1f;

    public void OnPointerDown(PointerEventData eventData) {
        if(pointerId != -99) {
            return;
        }

        pointerId = eventData.pointerId;
        lastTouchPos = touchDown = eventData.position;
    }

    public void OnDrag(PointerEventData eventData) {
        if(pointerId != eventData.pointerId) {
            return;
        }

        lastTouchPos = eventData.position;
    }

    public void OnPointerUp(PointerEventData eventData) {
        if (pointerId != eventData.pointerId) {
            return;
        }

        lastTouchPos = eventData.position;

        // If Update already fired at the time limit, Reset has cleared pointerId and this handler
        // returned early above. Each press therefore fires at most once.
        if(totalTime < limitTime) {
            SwipeInvoke();
        }
        Reset();
    }

    private void Reset() {
        pointerId = -99;
        totalTime = 0;
    }

    private void Update() {
        if(pointerId == -99) {
            return;
        }

        totalTime += Time.deltaTime;
        if(totalTime >= limitTime) {
            SwipeInvoke();
            Reset();
        }
    }

    private void SwipeInvoke() {
        var swipe = lastTouchPos - touchDown;

        // When both components have equal size, the check fails and the swipe counts as vertical.
        bool isHorizontal = Mathf.Abs(swipe.x) > Mathf.Abs(swipe.y);
        float axis = isHorizontal ? Mathf.Abs(swipe.x) : Mathf.Abs(swipe.y);
        // For example, a move of (-150, 40) is horizontal with axis 150 and fires swipeLeft. A
        // move of (80, 60) has axis 80 and fires nothing.
        if (axis < 110) {
            return;
        }

        if (isHorizontal) {
            if (swipe.x < 0)
                swipeLeft.Invoke();
            else
                swipeRight.Invoke();
        }
        else if (swipe.y < 0)
            swipeDown.Invoke();
        else
            swipeUp.Invoke();

    }
}
