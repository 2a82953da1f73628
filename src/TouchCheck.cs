/*
 * Sits on a scrolling panel and reports the touch in progress: isNowTouching while touch 0 is
 * down, and distY, its vertical distance in screen pixels from where it began. ScrollRectUILimit
 * reads both to tell a vertical scroll from a page swipe. The touch is read from Input, because
 * UIMainManager turns the EventSystem off while the pages are swiped.
 */
using UnityEngine;

public class TouchCheck : MonoBehaviour
{
    public bool isNowTouching = false;
    public float distY = 0;

    private float startY = 0;

    void Update()
    {
        if (Input.touchCount < 1)
        {
            isNowTouching = false;
            distY = 0;
            return;
        }

        Touch touch = Input.GetTouch(0);
        if (touch.phase == TouchPhase.Began)
        {
            startY = touch.position.y;
        }

        isNowTouching = touch.phase != TouchPhase.Ended;
        distY = isNowTouching ? touch.position.y - startY : 0;
    }
}
