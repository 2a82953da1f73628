/*
 * Polls raw touches every frame and presses this button when a 2D raycast through a parent camera
 * hits its collider, without going through the EventSystem. A touch that begins on this collider
 * records its finger, fires the down event and sets the pressed look. When the same finger ends,
 * the up event fires and Reset restores the look. Nothing is processed while UIGameManager reports
 * a touch block.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CustomButtonCollider2d : MonoBehaviour
{
    Camera uiCamera;
    [HideInInspector]
    public Collider2D collider2D;

    public Image targetImage;

    public ButtonType type;

    public bool isButtonBlock;
    public bool isMultiTouchActive;

    public Sprite onDownSprite;
    public Sprite onUpSprite;

    [SerializeField]
    UnityEvent onDownEvent;
    [SerializeField]
    UnityEvent onUpEvent;

    private int pointerId = -99;

    public Color onDownColor = new Color(0.3f, 0.3f, 0.3f, 1);
    public Color onUpColor = Color.white;

    private void Awake()
    {
        if (targetImage == null)
            targetImage = GetComponent<Image>();

        // The camera must be on this object or one of its ancestors.
        uiCamera = GetComponentInParent<Camera>();

        collider2D = GetComponent<Collider2D>();
    }

    private void Reset()
    {
        switch (type)
        {
            case ButtonType.Image:
                targetImage.color = onUpColor;

                break;

            case ButtonType.Sprite:

                targetImage.sprite = onUpSprite;
                break;
        }
    }


    void Update()
    {
        if (UIGameManager.Instance.isTouchBlock)
            return;

       

        for (int i = 0; i < Input.touchCount; i++)
        {
            if (Input.GetTouch(i).phase == TouchPhase.Began)
            {
                Ray ray = uiCamera.ScreenPointToRay(Input.GetTouch(i).position); 
                // Casts up to 100 units and only against colliders on the UI layer.
                RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction,100f, LayerMask.GetMask("UI"));

                if (hit.collider != null)
                {
                    // Any other hit, or a blocked button, leaves pointerId unchanged.
                    if(hit.collider == collider2D && !isButtonBlock) 
                    {
                        pointerId = Input.GetTouch(i).fingerId;
                        onDownEvent.Invoke(); 
                        switch (type)
                        {
                            case ButtonType.Image:
                                targetImage.color = onDownColor;

                                break;

                            case ButtonType.Sprite:
                                targetImage.sprite = onDownSprite;
                                break;
                        }
                    }
                }
            }

            else if (Input.GetTouch(i).phase == TouchPhase.Ended && Input.GetTouch(i).fingerId == pointerId)
            {
                // Only the finger that pressed this button can release it; -99 marks that no
                // finger holds it.
                pointerId = -99;
                onUpEvent.Invoke();
                Reset();
            }
        }
    }
}
