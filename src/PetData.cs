/*
 * One row of the pet table (DataManager.petDataList). name and content are translation keys;
 * petAbilityValues[i] is the value of petAbilitys[i] (attack power as a fraction of the hit,
 * shield cool time in seconds, critical chance in percent, gold bonus in percent, bonus hearts).
 */
using System;
using UnityEngine;

[Serializable]
public class PetData
{
    public EPet key;
    public string name;
    public string content;
    public Sprite icon;
    public EObjectClass grade;
    public GameObject petPrefabs;
    public EPetAbility[] petAbilitys;
    public float[] petAbilityValues;
}
