/*
 * One row of the head costume table. name is a translation key; price is coins, diamonds or the
 * number of ads to watch, as type says. icon may be null.
 */
using System;
using UnityEngine;

[Serializable]
public class CostumeHeadData
{
    public ECostumeHead key;
    public string name;
    public Sprite icon;
    public int price;
    public EGetCostumeType type;
    public Sprite head;
}
