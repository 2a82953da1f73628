/*
 * One row of the shield table: the common costume fields (see CostumeHeadData) and the shield
 * sprite; null keeps the sprite already shown.
 */
using System;
using UnityEngine;

[Serializable]
public class CostumeShieldData
{
    public ECostumeShield key;
    public string name;
    public Sprite icon;
    public int price;
    public EGetCostumeType type;
    public Sprite shield;
}
