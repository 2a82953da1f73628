/*
 * One row of the clothes costume table: the common costume fields (see CostumeHeadData) and the
 * sprites of the torso and both arms.
 */
using System;
using UnityEngine;

[Serializable]
public class CostumeClothesData
{
    public ECostumeClothes key;
    public string name;
    public Sprite icon;
    public int price;
    public EGetCostumeType type;
    public Sprite body;
    public Sprite neck;
    public Sprite left_arm;
    public Sprite left_elbow;
    public Sprite left_hand;
    public Sprite right_arm;
    public Sprite right_elbow;
    public Sprite right_hand;
}
