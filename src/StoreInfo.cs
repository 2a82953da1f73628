/*
 * Inspector data of one store item for StorePopup.SetPopup. nameText and contentText are
 * translation keys; isInapp is checked before isDiamond, and neither means a coin price.
 */
using System;
using UnityEngine;

[Serializable]
public class StoreInfo
{
    public Sprite iconSprite;
    public string nameText;
    public string contentText;
    public string priceText;
    public bool isInapp;
    public bool isDiamond;
}
