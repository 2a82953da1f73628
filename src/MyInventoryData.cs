/*
 * Serializable inventory holding the selected weapon key and a list of per-weapon records.
 * MyWeaponData derives bonus percent, damage, coin cost and needed count from the weapon's class
 * and Level. Each Next property repeats the calculation for Level + 1. Bonus and damage cap Level
 * at 30, but coin cost and needed count do not.
 */
using System;
using System.Collections.Generic;
using System.Numerics;
using UnityEngine;

[Serializable]
public class MyInventoryData
{
    public EWeapon selectWeaponKey;
    public List<MyWeaponData> myWeaponDataList;
}
[Serializable]
public class MyWeaponData
{
    /// <summary>
    /// All derived properties read weaponClass or weaponDefaultDamage from here, so it must be set
    /// before any of them is used.
    /// </summary>
    public WeaponDataBase baseData;
    public bool IsHave;
    public int HaveCount;
    public int Level;
    public bool isNew;

    /// <summary>
    /// The bonus is a class rarity (C=1, B=2, A=3, S=4) times Level capped at 30. For example, an A
    /// weapon at level 10 gives 3 × 10 = 30, and at level 40 gives 3 × 30 = 90. Any other class
    /// leaves rarity at 0, so its bonus is 0.
    /// </summary>
    public int BonusPercent
    {
        get
        {
            int rarity = 0;
            switch (baseData.weaponClass)
            {
                case EObjectClass.C:
                    rarity = 1;
                    break;
                case EObjectClass.B:
                    rarity = 2;
                    break;
                case EObjectClass.A:
                    rarity = 3;
                    break;
                case EObjectClass.S:
                    rarity = 4;
                    break;
            }
            var cappedLevel = Mathf.Min(Level, 30);
            return rarity * cappedLevel;
        }
    }
    
    /// <summary>
    /// Computes BonusPercent one level higher, still capped at 30, so it equals BonusPercent once
    /// Level reaches 30.
    /// </summary>
    public int NextBonusPercent
    {
        get
        {
            int rarity = 0;
            switch (baseData.weaponClass)
            {
                case EObjectClass.C:
                    rarity = 1;
                    break;
                case EObjectClass.B:
                    rarity = 2;
                    break;
                case EObjectClass.A:
                    rarity = 3;
                    break;
                case EObjectClass.S:
                    rarity = 4;
                    break;
            }
            var cappedLevel = Mathf.Min(Level + 1, 30);
            return rarity * cappedLevel;
        }
    }

    /// <summary>
    /// Damage starts from the base damage and is multiplied once for each level from 1 up to the
    /// capped Level minus 1. The first four steps use a larger factor than later ones. BigInteger
    /// is needed because an S weapon at level 30 grows by about 10^15 times its base, far beyond
    /// int.
    /// </summary>
    public BigInteger Damage
    {
        get
        {
            BigInteger dmg = new BigInteger(baseData.weaponDefaultDamage);
            var cappedLevel = Mathf.Min(Level, 30);
            switch (baseData.weaponClass)
            {
                case EObjectClass.C:
                    // At Level 0 or 1 the loop does not run, so damage stays at base. Example for
                    // C with base 10 at level 6: four doublings give 160, then one step of ×1.5
                    // gives 240.
                    for (int i = 1; i < cappedLevel; i++)
                    {
                        if (i <= 4)
                            dmg = 2 * dmg;
                        else
                            dmg = 15 * dmg / 10;
                        
                    }
                    break;
                case EObjectClass.B:
                    for (int i = 1; i < cappedLevel; i++)
                    {
                        if (i <= 4)
                            dmg = 22 * dmg / 10;
                        else
                            dmg = 17 * dmg / 10;
                        
                    }
                    break;
                case EObjectClass.A:
                    for (int i = 1; i < cappedLevel; i++)
                    {
                        if (i <= 4)
                            dmg = 26 * dmg / 10;
                        else
                            dmg = 2 * dmg;
                        
                    }
                    break;
                case EObjectClass.S:
                    for (int i = 1; i < cappedLevel; i++)
                    {
                        if (i <= 4)
                            dmg = 49 * dmg / 10;
                        else
                            dmg = 332 * dmg / 100;
                        
                    }
                    break;
            }
            

            return dmg;
        }
    }
    
    /// <summary>
    /// Mirrors Damage at Level + 1 capped at 30, so the two are equal once Level reaches 30.
    /// </summary>
    public BigInteger NextDamage
    {
        get
        {
            BigInteger dmg = new BigInteger(baseData.weaponDefaultDamage);
            var cappedLevel = Mathf.Min(Level + 1, 30);
            
            
            switch (baseData.weaponClass)
            {
                case EObjectClass.C:
                    for (int i = 1; i < cappedLevel; i++)
                    {
                        if (i <= 4)
                            dmg = 2 * dmg;
                        else
                            dmg = 15 * dmg / 10;
                    }
                    break;
                            case EObjectClass.B:
                                for (int i = 1; i < cappedLevel; i++)
                                {
                                    if (i <= 4)
                                        dmg = 22 * dmg / 10;
                                    else
                                        dmg = 17 * dmg / 10;
                        
                                }
                                break;
                            case EObjectClass.A:
                                for (int i = 1; i < cappedLevel; i++)
                                {
                                    if (i <= 4)
                                        dmg = 26 * dmg / 10;
                                    else
                                        dmg = 2 * dmg;
                        
                                }
                                break;
                            case EObjectClass.S:
                                for (int i = 1; i < cappedLevel; i++)
                                {
                                    if (i <= 4)
                                        dmg = 49 * dmg / 10;
                                    else
                                        dmg = 332 * dmg / 100;
                        
                                }
                                break;
                        }
            

                        return dmg;
            
        }
    }

    /// <summary>
    /// The coin cost to upgrade from the current Level uses a table for low levels and a formula
    /// above it, and Level 0 is always free. The formulas continue the tables without a jump.
    /// </summary>
    public int needCoin
    {
        get
        {
            switch (baseData.weaponClass)
            {
                        case EObjectClass.C:
                            switch (Level)
                            {
                                case 0: return 0;
                                case 1: return 1000;
                                case 2: return 2000;
                                case 3: return 3000;
                                case 4: return 4500;
                                case 5: return 6000;
                                case 6: return 7500;
                                // C above level 6 costs 1500 more per level. For example, level 7
                                // gives 7 × 1500 − 1500 = 9000, right after level 6's 7500.
                                default: return (Level * 1500) - 1500;
                            }
                        case EObjectClass.B:
                            switch (Level)
                            {
                                case 0: return 0;
                                case 1: return 3000;
                                case 2: return 4000;
                                case 3: return 5000;
                                case 4: return 6000;
                                case 5: return 7000;
                                case 6: return 8000;
                                case 7: return 9000;
                                case 8: return 10000;
                                case 9: return 11000;
                                // B above level 9 gives 2000 + 1000 × Level. For example, level 10
                                // gives 12000, right after 11000.
                                default: return (2000 + Level * 1000);
                            }
                        case EObjectClass.A:
                            switch (Level)
                            {
                                case 0: return 0;
                                case 1: return 5000;
                                case 2: return 7500;
                                case 3: return 10000;
                                case 4: return 12500;
                                case 5: return 15000;
                                case 6: return 17500;
                                // A above level 6 gives 2500 + 2500 × Level. For example, level 7
                                // gives 20000, right after 17500.
                                default: return 2500 + Level * 2500;
                            } 
                        case EObjectClass.S:
                            switch (Level)
                            {
                                case 0: return 0;
                                case 1: return 10000;
                                case 2: return 15000;
                                case 3: return 20000;
                                case 4: return 25000;
                                case 5: return 30000;
                                // S stays at 30000 from level 5 upward.
                                default: return 30000;
                            }
                // Any class other than C, B, A or S uses this table, which stays at 100000 from
                // level 17 on.
                default:
                    switch (Level)
                    {
                        case 0: return 0;
                        case 1: return 5000;
                        case 2: return 10000;
                        case 3: return 20000;
                        case 4: return 30000;
                        case 5: return 40000;
                        case 6: return 40000;
                        case 7: return 50000;
                        case 8: return 50000;
                        case 9: return 60000;
                        case 10: return 60000;
                        case 11: return 70000;
                        case 12: return 70000;
                        case 13: return 80000;
                        case 14: return 80000;
                        case 15: return 90000;
                        case 16: return 90000;
                        default: return 100000;
                    }
            }
        }
    }

    /// <summary>
    /// Number of copies needed for the next level. S needs 2 for levels 0–5, 3 for levels 6–10 and
    /// 4 above that.
    /// </summary>
    public int NextNeedCount
    {
        get
        {
            switch (baseData.weaponClass)
            {
                case EObjectClass.S:

                    switch (Level)
                    {
                        case 0:
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                            return 2;
                        case 6:
                        case 7:
                        case 8:
                        case 9:
                        case 10:
                            return 3;
                        default:
                            return 4;
                    }
                default:
                    // Other classes use integer division. For example, levels 0, 1, 2, 3 and 4
                    // need 1, 2, 2, 3 and 3.
                    if (Level % 2 == 0)
                        return Level / 2 + 1;
                    return Level / 2 + 2;
            }
        }
    }
}
