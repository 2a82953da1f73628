/*
 * Drives one reward icon. Awake caches the icon's RectTransform and Image, the spawner sets the
 * target and sprite, and Boing pops the icon in from zero scale. Move flies the icon to the
 * target's world position. On arrival, TargetBoing pulses the target, plays the money sound and
 * destroys the icon, so SetTarget must come before Move.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GetItemDirectionMove : MonoBehaviour {

    [HideInInspector]
    public RectTransform rectTransform;
    [SerializeField]
    Transform targetTrans;
    [SerializeField]
    Image myImage;

    private void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
        myImage = GetComponent<Image>();
    }

    public void SetTarget(Transform target)
    {
        targetTrans = target;
    }

    public void SetSprite(Sprite sprite)
    {
        myImage.sprite = sprite;
    }

    public void Boing(float delayTime)
    {
        transform.localScale = Vector3.zero;
        // The final scale is random, between 0.7 and 1.2.
        transform.DOScale(Random.Range(1.2f, 0.7f), 0.2f).SetEase(Ease.OutBack).SetDelay(delayTime);
    }

    public void Move()
    {
        float delayTime = Random.Range(0, 0.8f);
        transform.DOMove(targetTrans.transform.position, 0.7f, false).SetDelay(delayTime).SetEase(Ease.InBack).OnComplete(() => { TargetBoing(); });
        // Shrinking starts 0.4 s into the flight and lasts 0.3 s, so the icon vanishes exactly as
        // it lands.
        transform.DOScale(0, 0.3f).SetDelay(delayTime + 0.4f).SetEase(Ease.InBack);
    }

    void TargetBoing()
    {
        // Killing the target's running pulse lets each arriving icon restart the pulse from 50 to
        // 65.
        targetTrans.DOKill();
        (targetTrans as RectTransform).sizeDelta = new Vector2(50, 50);
        (targetTrans as RectTransform).DOSizeDelta(new Vector2(65, 65), 0.2f).SetUpdate(true).SetEase(Ease.OutBack);
        AudioManager.Instance.PlaySFX("ui_money_increase");
        
        Destroy(gameObject);
    }

}
