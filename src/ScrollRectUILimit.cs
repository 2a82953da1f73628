/*
 * Acts only while this panel's world X is within 0.01 of zero. During a touch it sums vertical
 * movement into dist. Once the parent TouchCheck reports a vertical distance of 2 or more, it sets
 * the UIMainManager scroll block and re-enables the event system. After release, Reset clears the
 * block 0.3 s later, and OnDisable cancels a pending Reset.
 */
using UnityEngine;

public class ScrollRectUILimit : MonoBehaviour {
    private TouchCheck myTouchCheck;
    float totalTime = 0f;
    float coolTime = 0.1f;
    [HideInInspector]
    public RectTransform rectTransform;
    private Vector3 prevPos = Vector3.zero;

    private int pointerID = -99;

    [HideInInspector]
    public float dist = 0;

    float startPosX = 0;


    // Use this for initialization
    void Awake () {
        rectTransform = GetComponent<RectTransform>();
        myTouchCheck = GetComponentInParent<TouchCheck>();
    }

    private void Start()
    {
        startPosX = transform.position.x;
    }

    void LateUpdate () {

        if(Mathf.Abs(transform.position.x) > 0.01f)
        {
            return;
        }

        if (myTouchCheck.isNowTouching)
        {
            dist += Mathf.Abs(rectTransform.anchoredPosition3D.y - prevPos.y);

            if (Mathf.Abs(myTouchCheck.distY) >= 2f)
            {
                UIMainManager.Instance.fastDragBlock = true;
                UIMainManager.Instance.OnlyScrollBlockOn();

                if(UIMainManager.Instance.eventSystem.enabled == false)
                {
                    UIMainManager.Instance.eventSystem.enabled = true;
                }
            }
        }
        else
        {
            // The IsInvoking check keeps at most one Reset pending. While the touch stays
            // released, a new Reset is scheduled after each one runs.
            if(IsInvoking("Reset") == false)
            {
                Invoke("Reset", 0.3f);
            }
            
            dist = 0;
        }

        prevPos = rectTransform.anchoredPosition3D;
    }

    private void OnDisable()
    {
        if(IsInvoking("Reset") == true)
        {
            CancelInvoke("Reset");
        }
    }

    public void Reset()
    {
        UIMainManager.Instance.fastDragBlock = false;
        dist = 0;
        UIMainManager.Instance.OnlyScrollBlockReset();
    }
}
