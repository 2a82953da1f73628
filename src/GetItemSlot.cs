/*
 * Presents a newly won weapon in a slot. Each time the slot is enabled, it flashes white and the
 * flash fades out over 0.4 s after a 0.15 s delay, then hides. At the same time, the slot settles
 * from 1.3 times its size to normal over 0.5 s. SetData looks up the weapon, shows its sprite and
 * shows its translated name in both text fields with the current language font. It then picks the
 * background by class.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GetItemSlot : MonoBehaviour
{
    [SerializeField]
    Image slotBgImage;
    [SerializeField]
    Image objectImage;
    [SerializeField]
    Image flashImage;
    [SerializeField]
    Text objectName;
    [SerializeField]
    Text objectNameToo;
    [SerializeField]
    CanvasGroup itemCanvasGroup;
    [SerializeField]
    Sprite slotBG01;
    [SerializeField]
    Sprite slotBG02;
    [SerializeField]
    Sprite slotBG03;
    [SerializeField]
    Sprite slotBG04;

    void OnEnable()
    {
        // The flash starts fully opaque, so the fade always runs from full white.
        flashImage.gameObject.SetActive(true);
        flashImage.color = Color.white;
        flashImage.DOColor(new Color(1, 1, 1, 0), 0.4f).SetDelay(0.15f).OnComplete(() => { flashImage.gameObject.SetActive(false); });

        transform.localScale = Vector3.one * 1.3f;
        transform.DOScale(1, 0.5f);
    }

    public void SetData(EWeapon weapon)
    {
        WeaponDataBase weaponData = DataManager.Instance.GetWeaponData(weapon);

        objectImage.sprite = weaponData.weaponSprite;
        objectName.text = LanguageManager.instance.translate(weaponData.weaponName);
        objectName.font = LanguageManager.instance.getLanguageFont();

        objectNameToo.text = LanguageManager.instance.translate(weaponData.weaponName);
        objectNameToo.font = LanguageManager.instance.getLanguageFont();
        // Classes C, B, A and S map to slotBG01 through slotBG04. Any other class leaves the
        // current background unchanged.
        switch (weaponData.weaponClass)
        {
            case EObjectClass.C:
                slotBgImage.sprite = slotBG01;
                break;
            case EObjectClass.B:
                slotBgImage.sprite = slotBG02;
                break;
            case EObjectClass.A:
                slotBgImage.sprite = slotBG03;
                break;
            case EObjectClass.S:
                slotBgImage.sprite = slotBG04;
                break;
        }
    }
}
