/*
 * One row of the weapon table (DataManager.weaponDataList). weaponName is a translation key and
 * weaponDefaultDamage the level-1 damage. The sprite is not part of InventoryManager's save: a
 * loaded entry takes its base data from the table again.
 */
using System;
using UnityEngine;

[Serializable]
public class WeaponDataBase
{
    public EWeapon weaponKey;
    public string weaponName;
    [NonSerialized]
    public Sprite weaponSprite;
    public EObjectClass weaponClass;
    public ESkill weaponSkill;
    public long weaponDefaultDamage;
}
