/*
 * One row of the pants costume table: the common costume fields (see CostumeHeadData) and the
 * sprites of the butt, both legs and both feet.
 */
using System;
using UnityEngine;

[Serializable]
public class CostumePantsData
{
    public ECostumePants key;
    public string name;
    public Sprite icon;
    public int price;
    public EGetCostumeType type;
    public Sprite butt;
    public Sprite left_foot;
    public Sprite left_leg1;
    public Sprite left_leg2;
    public Sprite right_foot;
    public Sprite right_leg1;
    public Sprite right_leg2;
}
