/*
 * Creates the weapon object once as a child with an identity local transform and keeps its
 * WeaponBase; each enable feeds it the inventory's selected weapon data. Awake runs before
 * OnEnable, so the weapon exists before the first ReFresh.
 */
using UnityEngine;


public class CharacterWeapon : MonoBehaviour
{
    [SerializeField] GameObject weaponObjSrc;

    WeaponBase weaponBase;

    void Awake()
    {
        GameObject go = Instantiate(weaponObjSrc, transform);
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;

        weaponBase = go.GetComponent<WeaponBase>();
    }
    void OnEnable()
    {
        ReFresh();
    }
    public void ReFresh()
    {
        MyWeaponData myData = InventoryManager.Instance.GetWeaponData(InventoryManager.Instance.myData.selectWeaponKey);
        weaponBase.SetWeaponBaseData(myData);
    }
}
