/*
 * Keeps the weapon inventory in one instance that survives scene loads; the Instance getter creates
 * it on first use, as PlayerInfo's does. MyInventoryData (the selected weapon and one MyWeaponData
 * per weapon of DataManager's table) is serialized with BinaryFormatter, Base64-encoded and stored
 * in ObscuredPrefs as a single string. On load every table weapon gets an entry: a saved one keeps
 * its counts and level and takes its base data from the table again, a missing one starts locked at
 * level 0. A first launch (no save) grants the selected weapon, SWORD_01, as the hero's starting
 * weapon, as PlayerInfo grants the starting outfit. Adding pieces and upgrading save at once; other
 * changes persist when SaveData runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class InventoryManager : MonoBehaviour
{
    const string INVENTORYDATA = "MyInventoryData";

    private static InventoryManager sInstance;

    public MyInventoryData myData;
    public Dictionary<EWeapon, MyWeaponData> myWeaponDataDic = new Dictionary<EWeapon, MyWeaponData>();

    public static InventoryManager Instance
    {
        get
        {
            // AddComponent runs Awake at once, which claims the instance and loads the data.
            if (sInstance == null)
            {
                new GameObject("@InventoryManager").AddComponent<InventoryManager>();
            }
            return sInstance;
        }
    }

    void Awake()
    {
        if (sInstance == null)
        {
            sInstance = this;
            DontDestroyOnLoad(gameObject);
            LoadData();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void LoadData()
    {
        MyInventoryData saved = null;
        string sData = ObscuredPrefs.GetString(INVENTORYDATA);
        if (!string.IsNullOrEmpty(sData))
        {
            BinaryFormatter formatter = new BinaryFormatter();
            saved = (MyInventoryData)formatter.Deserialize(new MemoryStream(Convert.FromBase64String(sData)));
        }

        myData = new MyInventoryData();
        myData.myWeaponDataList = new List<MyWeaponData>();
        if (saved != null)
        {
            myData.selectWeaponKey = saved.selectWeaponKey;
        }

        foreach (WeaponDataBase baseData in DataManager.Instance.weaponDataList)
        {
            if (myWeaponDataDic.ContainsKey(baseData.weaponKey))
                continue;

            MyWeaponData data = null;
            if (saved != null)
            {
                data = saved.myWeaponDataList.Find(w => w.baseData.weaponKey == baseData.weaponKey);
            }
            if (data == null)
            {
                data = new MyWeaponData();
            }
            data.baseData = baseData;

            myData.myWeaponDataList.Add(data);
            myWeaponDataDic.Add(baseData.weaponKey, data);
        }

        if (saved == null)
        {
            AddNewWeapon(myData.selectWeaponKey, 1);
        }
    }

    public void SaveData()
    {
        BinaryFormatter formatter = new BinaryFormatter();
        MemoryStream memoryStream = new MemoryStream();
        formatter.Serialize(memoryStream, myData);

        ObscuredPrefs.SetString(INVENTORYDATA, Convert.ToBase64String(memoryStream.ToArray()));
        ObscuredPrefs.Save();
    }

    public MyWeaponData GetWeaponData(EWeapon key)
    {
        MyWeaponData data;
        myWeaponDataDic.TryGetValue(key, out data);
        return data;
    }

    /// <summary>
    /// Every piece counts toward the next upgrade; the first one also unlocks the weapon at level 1
    /// and marks it new.
    /// </summary>
    public void AddNewWeapon(EWeapon key, int count)
    {
        MyWeaponData data = GetWeaponData(key);
        if (!data.IsHave)
        {
            data.IsHave = true;
            data.isNew = true;
            data.Level = Mathf.Max(data.Level, 1);
        }
        data.HaveCount += count;
        SaveData();
    }

    /// <summary>
    /// Upgrades under the rule WeaponInfoPopup shows: owned, below level 30, HaveCount at least
    /// NextNeedCount and coins at least needCoin. Both costs are read at the current level, then
    /// the pieces and coins are taken and the level goes up by one.
    /// </summary>
    public bool UpgradeWeapon(EWeapon key)
    {
        MyWeaponData data = GetWeaponData(key);
        if (!data.IsHave || data.Level >= 30 || data.HaveCount < data.NextNeedCount || PlayerInfo.Instance.myData.coin < data.needCoin)
            return false;

        PlayerInfo.Instance.AddCoin(-data.needCoin);
        data.HaveCount -= data.NextNeedCount;
        data.Level++;
        SaveData();
        return true;
    }

    /// <summary>
    /// The royal power: the sum of the bonus percent of every owned weapon.
    /// </summary>
    public int GetBonusPercent()
    {
        int percent = 0;
        foreach (MyWeaponData data in myData.myWeaponDataList)
        {
            if (data.IsHave)
                percent += data.BonusPercent;
        }
        return percent;
    }
}
