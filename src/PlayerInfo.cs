/*
 * Keeps the player's saved progress in one singleton that survives scene loads. The MyData object
 * (coin and crystal totals, sound and music settings) is serialized with BinaryFormatter,
 * Base64-encoded and stored in ObscuredPrefs as a single string. Costume and pet ownership,
 * ad-view counts, stage clears, the starter pack and reward-video cooldown end times each use
 * their own ObscuredPrefs keys, and daily packs use plain PlayerPrefs. Awake loads MyData, then
 * the cooldowns, then copies coin and crystal into SHOWCOIN and SHOWCRYSTAL. AddCoin and
 * AddDiamond change the real totals at once and animate those display values toward them with
 * restartable coroutines.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using System;

public class PlayerInfo : MonoBehaviour
{

    /// <summary>
    /// Holds the single live instance. Either the first Awake or the Instance getter sets it, and
    /// Awake compares against it to destroy duplicates.
    /// </summary>
    private static PlayerInfo sInstance;

    public MyData myData;

    const string MYDATA = "MyData";
    const string HAVECHECKPET = "ISHAVEPET_{0}";
    const string CostumeHeadKey = "COSTUME_HEAD_{0}";
    const string CostumeClothesKey = "COSTUME_CLOTHES_{0}";
    const string CostumePantsKey = "COSTUME_PANTS_{0}";
    const string CostumeHatKey = "COSTUME_HAT_{0}";
    const string CostumeShieldKey = "COSTUME_SHIELD_{0}";

    const string CostumeShowAdCount = "_AdShowCount";

    public static PlayerInfo Instance
    {
        get
        {
            // AddComponent runs Awake while sInstance is still null. So Awake claims the instance
            // and loads the saved data before this getter returns.
            if (sInstance == null)
            {
                sInstance = new GameObject("@PlayerInfo").AddComponent<PlayerInfo>();
                DontDestroyOnLoad(sInstance.gameObject);
            }
            return sInstance;
        }
    }

    /// <summary>
    /// These display values differ from the real totals in myData only while a count animation is
    /// running.
    /// </summary>
    public int SHOWCOIN { get; set; }
    public int SHOWCRYSTAL { get; set; }

    public int selectStageNum { get; set; }

    /// <summary>
    /// Only LoadExtraData sets these, so they stay empty and false until it runs.
    /// </summary>
    public string facebookURL { get; private set; }
    public bool howToGet { get; private set; }



    void Awake()
    {
        // 변수초기화

        facebookURL = string.Empty;
        howToGet = false;

        // A second PlayerInfo, such as one placed in a later scene, destroys its own GameObject
        // and leaves the existing data untouched.
        if (sInstance == null)
        {
            sInstance = this;
            DontDestroyOnLoad(this);
            Application.targetFrameRate = 60;
            Screen.sleepTimeout = SleepTimeout.NeverSleep;

            // LoadData must come before the SHOWCOIN copy, because on a first launch it is what
            // creates myData.
            LoadData();

            LoadRewardVideoCoolTime();

            SHOWCOIN = myData.coin;
            SHOWCRYSTAL = myData.crystal;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // 익스트라데이터 로드
    public void LoadExtraData(bool isSuccess)
    {
        // The values come only from ExtraData when it exists. "how" is truncated to int, so 0 or
        // 0.7 gives false and 1 or 2 gives true.
        if(Percent.CrossPromotion.ExtraData != null)
        {
            facebookURL = Percent.CrossPromotion.ExtraData.GetString("facebook");
            howToGet = (int)Percent.CrossPromotion.ExtraData.GetNumber("how") == 0 ? false : true;
        }
    }

    #region Player Set Info

    public void SaveData()
    {
        // The whole MyData object is serialized, so field changes persist only when this runs.
        // ObscuredPrefs.Save also flushes any other pending ObscuredPrefs writes.
        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
        System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
        formatter.Serialize(memoryStream, myData);

        ObscuredPrefs.SetString(MYDATA, Convert.ToBase64String(memoryStream.GetBuffer()));
        ObscuredPrefs.Save();
    }

    void LoadData()
    {
        string sData = ObscuredPrefs.GetString(MYDATA);

        // An empty or missing MYDATA entry is treated as a first launch.
        if (!string.IsNullOrEmpty(sData))
        {
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(Convert.FromBase64String(sData));

            myData = (MyData)formatter.Deserialize(memoryStream);
        }
        else
        {
            // myData must exist before the BuyCostume calls, because each one calls SaveData,
            // which serializes myData. The starting outfit is granted here as ownership flags.
            myData = new MyData();

            BuyCostume(ECostumeClothes.Normal);
            BuyCostume(ECostumeHead.Normal);
            BuyCostume(ECostumePants.Normal);
            BuyCostume(ECostumeHat.NONE);
            BuyCostume(ECostumeShield.DEFAULT);

            SaveData();
        }
    }

    /// <summary>
    /// Each sound and music change is saved at once.
    /// </summary>
    public void SoundOn()
    {
        myData.isSoundOn = true;
        SaveData();
    }

    public void SoundOff()
    {
        myData.isSoundOn = false;
        SaveData();
    }

    public void MusicOn()
    {
        myData.isMusicOn = true;
        SaveData();
    }

    public void MusicOff()
    {
        myData.isMusicOn = false;
        SaveData();
    }


    /// <summary>
    /// Ownership is a separate flag per item, keyed by the enum's integer value, and is not part of
    /// MyData. For example, EPet value 2 reads "ISHAVEPET_2", and a key never set reads false.
    /// </summary>
    public bool IsHavePet(EPet key)
    {
        return ObscuredPrefs.GetBool(string.Format(HAVECHECKPET, (int)key), false);
    }

    /// <summary>
    /// Sets the flag only; unlike BuyCostume, it does not call SaveData.
    /// </summary>
    public void GetPet(EPet key)
    {
        ObscuredPrefs.SetBool(string.Format(HAVECHECKPET, (int)key), true);
    }

    public bool IsHaveCostume(ECostumeHead key)
    {
        return ObscuredPrefs.GetBool(string.Format(CostumeHeadKey, (int)key), false);
    }

    public bool IsHaveCostume(ECostumeClothes key)
    {
        return ObscuredPrefs.GetBool(string.Format(CostumeClothesKey, (int)key), false);
    }

    public bool IsHaveCostume(ECostumePants key)
    {
        return ObscuredPrefs.GetBool(string.Format(CostumePantsKey, (int)key), false);

    }

    public bool IsHaveCostume(ECostumeHat key)
    {
        return ObscuredPrefs.GetBool(string.Format(CostumeHatKey, (int)key), false);
    }

    public bool IsHaveCostume(ECostumeShield key)
    {
        return ObscuredPrefs.GetBool(string.Format(CostumeShieldKey, (int)key), false);
    }

    /// <summary>
    /// The SaveData call ends in ObscuredPrefs.Save, which also flushes the new flag.
    /// </summary>
    public void BuyCostume(ECostumeHead key)
    {
        ObscuredPrefs.SetBool(string.Format(CostumeHeadKey, (int)key), true);
        SaveData();
    }

    public void BuyCostume(ECostumeClothes key)
    {
        ObscuredPrefs.SetBool(string.Format(CostumeClothesKey, (int)key), true);
        SaveData();
    }

    public void BuyCostume(ECostumePants key)
    {
        ObscuredPrefs.SetBool(string.Format(CostumePantsKey, (int)key), true);
        SaveData();
    }

    public void BuyCostume(ECostumeHat key)
    {
        ObscuredPrefs.SetBool(string.Format(CostumeHatKey, (int)key), true);
        SaveData();
    }

    public void BuyCostume(ECostumeShield key)
    {
        ObscuredPrefs.SetBool(string.Format(CostumeShieldKey, (int)key), true);
        SaveData();
    }

    /// <summary>
    /// Counts one more ad view under the costume key plus "_AdShowCount", e.g.
    /// "COSTUME_HEAD_3_AdShowCount", and reports whether the views now reach the costume's price.
    /// With price 3, the first two calls return false and the third returns true. The counter keeps
    /// growing on later calls, and no ownership is granted here.
    /// </summary>
    public bool ShowCostumeAD(ECostumeHead key)
    {
        string adCountKey = string.Format(CostumeHeadKey, (int)key);
        adCountKey += CostumeShowAdCount;

        int count = ObscuredPrefs.GetInt(adCountKey, 0);
        count++;
        ObscuredPrefs.SetInt(adCountKey, count);

        return DataManager.Instance.GetCostumeHead(key).price <= count;
    }

    public bool ShowCostumeAD(ECostumeClothes key)
    {
        string adCountKey = string.Format(CostumeClothesKey, (int)key);
        adCountKey += CostumeShowAdCount;

        int count = ObscuredPrefs.GetInt(adCountKey, 0);
        count++;
        ObscuredPrefs.SetInt(adCountKey, count);

        return DataManager.Instance.GetCostumeClothes(key).price <= count;
    }

    public bool ShowCostumeAD(ECostumePants key)
    {
        string adCountKey = string.Format(CostumePantsKey, (int)key);
        adCountKey += CostumeShowAdCount;

        int count = ObscuredPrefs.GetInt(adCountKey, 0);
        count++;
        ObscuredPrefs.SetInt(adCountKey, count);

        return DataManager.Instance.GetCostumePants(key).price <= count;
    }

    public bool ShowCostumeAD(ECostumeHat key)
    {
        string adCountKey = string.Format(CostumeHatKey, (int)key);
        adCountKey += CostumeShowAdCount;

        int count = ObscuredPrefs.GetInt(adCountKey, 0);
        count++;
        ObscuredPrefs.SetInt(adCountKey, count);

        return DataManager.Instance.GetCostumeHat(key).price <= count;
    }

    public bool ShowCostumeAD(ECostumeShield key)
    {
        string adCountKey = string.Format(CostumeShieldKey, (int)key);
        adCountKey += CostumeShowAdCount;

        int count = ObscuredPrefs.GetInt(adCountKey, 0);
        count++;
        ObscuredPrefs.SetInt(adCountKey, count);

        return DataManager.Instance.GetCostumeShield(key).price <= count;
    }

    /// <summary>
    /// Reads the same counter without incrementing it and gives 0 if no view was ever counted.
    /// </summary>
    public int GetShowCostumeADCount(ECostumeHead key)
    {
        string adCountKey = string.Format(CostumeHeadKey, (int)key);
        adCountKey += CostumeShowAdCount;

        return ObscuredPrefs.GetInt(adCountKey, 0);
    }

    public int GetShowCostumeADCount(ECostumeClothes key)
    {
        string adCountKey = string.Format(CostumeClothesKey, (int)key);
        adCountKey += CostumeShowAdCount;

        return ObscuredPrefs.GetInt(adCountKey, 0);
    }

    public int GetShowCostumeADCount(ECostumePants key)
    {
        string adCountKey = string.Format(CostumePantsKey, (int)key);
        adCountKey += CostumeShowAdCount;

        return ObscuredPrefs.GetInt(adCountKey, 0);
    }

    public int GetShowCostumeADCount(ECostumeHat key)
    {
        string adCountKey = string.Format(CostumeHatKey, (int)key);
        adCountKey += CostumeShowAdCount;

        return ObscuredPrefs.GetInt(adCountKey, 0);
    }

    public int GetShowCostumeADCount(ECostumeShield key)
    {
        string adCountKey = string.Format(CostumeShieldKey, (int)key);
        adCountKey += CostumeShowAdCount;

        return ObscuredPrefs.GetInt(adCountKey, 0);
    }

    /// <summary>
    /// CoinCoroutine is started by name, so AddCoin stores its delay and duration here and the
    /// coroutine reads them when it begins.
    /// </summary>
    float coinDelay = 0;
    float coinDuration = 0.2f;
    /// <summary>
    /// The total changes at once, and a negative value subtracts. With isSave false, the change
    /// stays in memory until the next SaveData. Stopping the running animation before restarting
    /// makes the new one begin from the value currently shown.
    /// </summary>
    public void AddCoin(int amount, bool isSave = true, float delay = 0, float duration = 0.2f)
    {
        myData.coin += amount;

        if (isSave == true)
            SaveData();

        coinDelay = delay;        
        coinDuration = duration;

        StopCoroutine("CoinCoroutine");
        StartCoroutine("CoinCoroutine");

    }

    IEnumerator CoinCoroutine()
    {

        // Starting from the displayed value rather than the old total keeps the count smooth when
        // a new addition interrupts an earlier animation.
        int startCoin = SHOWCOIN;

        float totalTime = 0;
        float duration = coinDuration;
        

        // The delay is measured in real time, but the progress below accumulates scaled
        // Time.deltaTime.
        yield return new WaitForSecondsRealtime(coinDelay);

        while (true)
        {
            totalTime += Time.deltaTime;
            float ratio = totalTime / duration;

            // The target is reread each frame, and Lerp clamps ratio to 1, so the last frame lands
            // on the total. Example: from 100 to 150 over 0.2 s, at 0.1 s the ratio is 0.5 and 125
            // is shown; the int cast drops fractions.
            SHOWCOIN = (int)Mathf.Lerp(startCoin, myData.coin, ratio);

            if (ratio >= 1)
                break;

            yield return null;
        }

    }

    float diaDelay = 0;
    float diaDuration = 0.2f;
    /// <summary>
    /// Follows the same flow as AddCoin, applied to myData.crystal and SHOWCRYSTAL.
    /// </summary>
    public void AddDiamond(int amount, bool isSave = true, float delay = 0, float duration = 0.2f)
    {
        myData.crystal += amount;

        if (isSave == true)
            SaveData();

        diaDelay = delay;
        diaDuration = duration;
        StopCoroutine("CrystalCoroutine");
        StartCoroutine("CrystalCoroutine");
    }


    IEnumerator CrystalCoroutine()
    {

        int startCrystal = SHOWCRYSTAL;

        float totalTime = 0;
        float duration = diaDuration;

        yield return new WaitForSecondsRealtime(diaDelay);

        while (true)
        {
            totalTime += Time.deltaTime;
            float ratio = totalTime / duration;

            SHOWCRYSTAL = (int)Mathf.Lerp(startCrystal, myData.crystal, ratio);

            if (ratio >= 1)
                break;

            yield return null;
        }

    }

    const string DIAMONDCOOLTIME = "DiamondCoolTime";
    const string GOLDBOXCOOLTIME = "GoldBoxCoolTime";
    const string EXPENSIVEGOLDBOXCOOLTIME = "ExpensiveGoldBoxCoolTime";

    /// <summary>
    /// Returns the time left as mm:ss. An enum value without a case keeps DateTime.Now, and a
    /// cooldown never set is the default DateTime, so both give "00:00".
    /// </summary>
    public string GetRewardVideoLeftCoolTime(ERewardVideo rewardVideo)
    {
        DateTime endTime = DateTime.Now;
        switch (rewardVideo)
        {
            case ERewardVideo.FREE_DIAMOND:
                endTime = diamondRewardVideoCoolTime;
                break;
            case ERewardVideo.FREE_GOLDBOX:
                endTime = goldBoxRewardVideoCoolTime;
                break;
            case ERewardVideo.FREE_EXPENSIVEGOLDBOX:
                endTime = expensiveGoldBoxRewardVideoCoolTime;
                break;
        }

        TimeSpan subtractTime = endTime.Subtract(DateTime.Now);
        return GetTimeToString(subtractTime);
    }

    string GetTimeToString(TimeSpan timeSpan)
    {
        if (timeSpan.TotalSeconds > 0)
        {
            // Only the Minutes and Seconds parts are printed, each padded to two digits; for
            // example, 4 min 7 s gives "04:07".
            return string.Format("{0}:{1}", timeSpan.Minutes.ToString("D2"), timeSpan.Seconds.ToString("D2"));
        }
        else
        {
            return "00:00";
        }
    }

    public DateTime diamondRewardVideoCoolTime { get; private set; }
    public DateTime goldBoxRewardVideoCoolTime { get; private set; }
    public DateTime expensiveGoldBoxRewardVideoCoolTime { get; private set; }

    /// <summary>
    /// Starts a cooldown ending coolTime minutes plus 2 seconds from now; coolTime 10 at 12:00:00
    /// ends at 12:10:02. The end time is kept in memory for GetRewardVideoLeftCoolTime and saved as
    /// DateTime.ToBinary text so LoadRewardVideoCoolTime can restore it.
    /// </summary>
    public void ShowAdsDiamondRewardVideo(ERewardVideo rewardVideo, int coolTime)
    {
        DateTime coolTimeDate = DateTime.Now.AddMinutes(coolTime).AddSeconds(2);
        string key = string.Empty;
        switch (rewardVideo)
        {
            case ERewardVideo.FREE_DIAMOND:
                key = DIAMONDCOOLTIME;
                diamondRewardVideoCoolTime = coolTimeDate;
                break;
            case ERewardVideo.FREE_GOLDBOX:
                key = GOLDBOXCOOLTIME;
                goldBoxRewardVideoCoolTime = coolTimeDate;
                break;
            case ERewardVideo.FREE_EXPENSIVEGOLDBOX:
                key = EXPENSIVEGOLDBOXCOOLTIME;
                expensiveGoldBoxRewardVideoCoolTime = coolTimeDate;
                break;
        }

        ObscuredPrefs.SetString(key, coolTimeDate.ToBinary().ToString());
        Debug.Log(key + " CoolTime : " + coolTimeDate.ToString());
    }

    void LoadRewardVideoCoolTime()
    {
        // -1 marks that nothing was saved, and the property then keeps its default DateTime, which
        // always reads as expired. The same steps repeat for each of the three keys.
        long bin = -1;
        string load = ObscuredPrefs.GetString(DIAMONDCOOLTIME, string.Empty);
        if (load != string.Empty)
        {
            bin = Convert.ToInt64(load);
        }
        if (bin != -1)
        {
            diamondRewardVideoCoolTime = DateTime.FromBinary(bin);
        }

        bin = -1;
        load = ObscuredPrefs.GetString(GOLDBOXCOOLTIME, string.Empty);
        if (load != string.Empty)
        {
            bin = Convert.ToInt64(load);
        }
        if (bin != -1)
        {
            goldBoxRewardVideoCoolTime = DateTime.FromBinary(bin);
        }

        bin = -1;
        load = ObscuredPrefs.GetString(EXPENSIVEGOLDBOXCOOLTIME, string.Empty);
        if (load != string.Empty)
        {
            bin = Convert.ToInt64(load);
        }
        if (bin != -1)
        {
            expensiveGoldBoxRewardVideoCoolTime = DateTime.FromBinary(bin);
        }
    }


    /// <summary>
    /// Uses one flag per stage number, e.g. stage 5 uses "IsClearStage_5". A stage never cleared
    /// reads false.
    /// </summary>
    const string STAGECLEARKEY = "IsClearStage_{0}";

    public bool IsClearStage(int stageNum)
    {
        string key = string.Format(STAGECLEARKEY, stageNum);
        return ObscuredPrefs.GetBool(key, false);
    }

    public void ClearStage(int stageNum)
    {
        string key = string.Format(STAGECLEARKEY, stageNum);
        ObscuredPrefs.SetBool(key, true);
    }

    /// <summary>
    /// The purchase flag stays true once set.
    /// </summary>
    public bool IsBuyStarterPack()
    {
        return ObscuredPrefs.GetBool("STARTERPACKBUY", false);
    }

    public void BuyStarterPack()
    {
        ObscuredPrefs.SetBool("STARTERPACKBUY", true);
    }

    /// <summary>
    /// Daily packs use plain PlayerPrefs, with one day-of-year entry per pack name. A pack bought
    /// on day 45 reads true on day 45 and false on day 46.
    /// </summary>
    public bool IsBoughtPackge(EStorePack packType)
    {
        int day = DateTime.Now.DayOfYear;//지금 날짜를 구합니다.
        int oldDay = PlayerPrefs.GetInt("NowDayYear_" + packType.ToString(), 0);//전에 저장되있는 날짜값을 구합니다 저장되있는 날짜가 없으면 0을 리턴하게됩니다.
        if (day == oldDay) // 그리고 날짜가 다르면 false 같으면 true
            return true;
        else
            return false;
    }

    public void BuyPackge(EStorePack packType)
    {
        PlayerPrefs.SetInt("NowDayYear_" + packType.ToString(), DateTime.Now.DayOfYear);
    }

    #endregion


}
