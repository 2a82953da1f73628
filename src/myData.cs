/*
 * Serializable save record of player progress: tutorial flags, ad and purchase options, sound
 * settings, the equipped costume pieces and pet, and currency and stat counters. Most flags and
 * counters use ObscuredBool or ObscuredInt from the anti-cheat library, which keep values obscured
 * in memory. rvWatchedCount, isSendWatch3Times and the costume and pet enums are plain types.
 */
using System;
using System.Numerics;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;


[Serializable]
public class MyData
{
    public ObscuredBool isShowTutorials = false;
    public ObscuredBool isShowSecondTutorialsGoShop = false;
    public ObscuredBool isShowSecondTutorialsGacha = false;
    public ObscuredBool isShowSecondTutorialsGoInventory = false;
    public ObscuredBool isShowSecondTutorialsUpgrade = false;
    public int rvWatchedCount;
    public bool isSendWatch3Times;
    public ObscuredBool isRemoveADS= false;
    public ObscuredBool isDoubleCoin= false;
    public ObscuredBool isSoundOn= true;
    public ObscuredBool isMusicOn = true;
    public ObscuredBool watchedRateUs = false;
    /// <summary>
    /// Set by LogoHidden.GetHiddenItem and checked in its OnPointerDown, so the hidden logo stays
    /// locked once the reward is claimed.
    /// </summary>
    public ObscuredBool getHiddenItem = false;
    public ObscuredBool petGachaPlaying = false;
    public ObscuredBool gameClear = false;
    public ECostumeHead myCostumeHead;
    public ECostumeClothes myCostumeClothes;
    public ECostumePants myCostumePants;
    public ECostumeHat myCostumeHat;
    public ECostumeShield myCostumeShield;
    public EPet myPet;
    public ObscuredInt coin = 0;
    public ObscuredInt crystal = 0;
    public ObscuredInt myBestWave = 0;
    public ObscuredInt gamePlayCount = 0;
}
