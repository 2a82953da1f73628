/*
 * One row of the hat table: the common costume fields (see CostumeHeadData) and the hat sprite,
 * null for no hat.
 */
using System;
using UnityEngine;

[Serializable]
public class CostumeHatData
{
    public ECostumeHat key;
    public string name;
    public Sprite icon;
    public int price;
    public EGetCostumeType type;
    public Sprite hat;
}
