/*
 * Runs the wave loop for a stage or the tutorial. Awake picks the starting level and background
 * from the selected stage, and SpawnStart begins the first cycle. RemoveBuilding starts the next
 * cycle whenever the tracked building list empties. Each SpawnBuilding call counts one cleared
 * cycle, advances the level every fourth, moves to the next background after a boss, and spawns a
 * normal, special, bonus or boss wave by level. The level, the best wave and the progress UI are
 * updated together on every change.
 */
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using UnityEngine;


public class BuildingManager : MonoBehaviour
{
    public static BuildingManager Instance;

    /// <summary>
    /// Buildings of the current cycle; when it empties, the next cycle is spawned.
    /// </summary>
    public List<Building> spawnBuildingList = new List<Building>();

    public StageInfo selectStageInfo { get; set; }

    [SerializeField] GameObject[] backGroundObjs;
    int selectBackGroundNum;

    public int BUILDINGLEVEL { get; private set; }
    public int BuildingMaxLevel { set; get; }
    /// <summary>
    /// Fraction of the fixed 60-level run, e.g. level 21 gives 0.35.
    /// </summary>
    public float BuildingRatio { get { return ((float)BUILDINGLEVEL / BuildingMaxLevel); } }
    public BigInteger BUILDINGHP
    {
        get
        {
            BigInteger temp = 1;
            // Doubles once per level above 1, giving 2 to the power of level minus 1, e.g. level 4
            // gives 8; level 1 or below gives 1.
            for (int i = BUILDINGLEVEL, addNum = 1; addNum < i; addNum++)
            {
                temp *= 2;
            }
            return temp;
        }
    }

    const float spawnHeight = 16f;

    /// <summary>
    /// Cycles cleared since the level last rose; every fourth raises the level.
    /// </summary>
    int breakBuildingCount;

    public bool buildingSpawnPause;

    [SerializeField] GameObject tutorialBuildingSrc;
    int tutorialBuildingSpawnNum;

    [SerializeField] GameObject tutorial01;
    [SerializeField] GameObject tutorial02;
    [SerializeField] GameObject tutorial03;
    [SerializeField] GameObject tutorial04;

    [SerializeField] GameObject tutorialCompletePopup;

    bool tutorial01Progress;
    bool tutorial02Progress;
    bool tutorial03Progress;
    bool tutorial04Progress;

    /// <summary>
    /// Levels gained since the last bonus box; above 2 it enables the box chance and raises it.
    /// </summary>
    int wavePlusCount;


    private void Awake()
    {
        Instance = this;
        // selectStageNum of -1 means the tutorial; stage n starts at level n*10+1, e.g. stage 2 at
        // 21, and the best wave is raised to that level.
        if (PlayerInfo.Instance.selectStageNum != -1)
        {
            SetBuildingLevel((PlayerInfo.Instance.selectStageNum * 10) + 1);

            if (PlayerInfo.Instance.myData.myBestWave < BUILDINGLEVEL)
            {
                PlayerInfo.Instance.myData.myBestWave = BUILDINGLEVEL;
                PlayerInfo.Instance.SaveData();
            }
        }
        else
        {
            SetBuildingLevel(1);
        }

        for (int i = 0; i < backGroundObjs.Length; i++)
        {
            backGroundObjs[i].SetActive(false);
        }
        selectBackGroundNum = Mathf.Clamp(PlayerInfo.Instance.selectStageNum, 0, backGroundObjs.Length);

        backGroundObjs[selectBackGroundNum].SetActive(true);
    }

    bool IsLast()
    {
        return (selectBackGroundNum + 1 == backGroundObjs.Length);
    }

    bool NextBackGround()
    {
        // Returns false at the last background without changing anything; reaching the last one
        // switches the music if music is on.
        if (selectBackGroundNum + 1 >= backGroundObjs.Length)
            return false;
        backGroundObjs[selectBackGroundNum].SetActive(false);
        backGroundObjs[++selectBackGroundNum].SetActive(true);
        if (selectBackGroundNum == backGroundObjs.Length - 1)
        {
            if (PlayerInfo.Instance.myData.isMusicOn)
                BGMManager.Instance.CrossFadeBGM("Hollywood_Traffic_Jam", 0.2f);
        }
        Debug.Log(selectBackGroundNum + "번째 맵 오픈");
        return true;
    }

    public void SetBuildingLevel(int startLevel)
    {
        BUILDINGLEVEL = startLevel;
        // The maximum is reset to 60 each time, so BuildingRatio and the progress bar share it.
        BuildingMaxLevel = 60;
        UIGameManager.Instance.SetWaveNum(BUILDINGLEVEL);
        UIGameManager.Instance.SetGameProgress((float)BUILDINGLEVEL / BuildingMaxLevel);
        UIGameManager.Instance.KillIconRefresh();
    }

    void BuildingLevelUp()
    {
        // The best wave is saved at once whenever the new level beats it.
        BUILDINGLEVEL++;
        if (PlayerInfo.Instance.myData.myBestWave < BUILDINGLEVEL)
        {
            PlayerInfo.Instance.myData.myBestWave = BUILDINGLEVEL;
            PlayerInfo.Instance.SaveData();
        }
        UIGameManager.Instance.SetWaveNum(BUILDINGLEVEL);
        UIGameManager.Instance.SetGameProgress((float)BUILDINGLEVEL / BuildingMaxLevel);
        UIGameManager.Instance.KillIconRefresh();
    }

    public void SpawnStart()
    {
        if (PlayerInfo.Instance.selectStageNum != -1)
            StartCoroutine(SpawnBuilding());
        else
            StartCoroutine(SpawnTutorialBuilding());
    }


    IEnumerator SpawnTutorialBuilding()
    {
        // Counts calls: calls one and two each run one tutorial building, and a third, after the
        // second building is cleared, only restores time scale.
        tutorialBuildingSpawnNum++;

        if(tutorialBuildingSpawnNum>=3)
        {
            Time.timeScale = 1;
            yield break;
        }

        GameObject obj = Instantiate(tutorialBuildingSrc, PlayerController.Instance.transform.position + Vector3.up * spawnHeight, Quaternion.identity);
        Building build = obj.GetComponent<Building>();
        AddBuilding(build);

        if (tutorialBuildingSpawnNum == 1)
        {
            // The first building pauses higher, at y 6, and the second at y -1.
            yield return new WaitUntil(() => build.transform.position.y <= 6);
        }
        else
        {
            yield return new WaitUntil(() => build.transform.position.y <= -1);
        }

        // With time scale 0, WaitUntil still polls every frame, so play waits until
        // Tutorial01Progress or Tutorial03Progress sets its flag; scale is restored before
        // WaitForSeconds, which uses scaled time.
        Time.timeScale = 0;

        if (tutorialBuildingSpawnNum == 1)
        {
            tutorial01.SetActive(true);
        }
        else
        {
            tutorial03.SetActive(true);
        }

        if (tutorialBuildingSpawnNum == 1)
        {
            yield return new WaitUntil(() => tutorial01Progress);
            tutorial01.SetActive(false);
        }
        else
        {
            yield return new WaitUntil(() => tutorial03Progress);
            tutorial03.SetActive(false);
        }

        Time.timeScale = 1;


        if (tutorialBuildingSpawnNum == 1)
        {
            yield return new WaitForSeconds(0.3f);
        }
        else
        {
            yield return new WaitForSeconds(1f);
        }

        Time.timeScale = 0;

        if (tutorialBuildingSpawnNum == 1)
        {
            tutorial02.SetActive(true);
        }
        else
        {
            tutorial04.SetActive(true);
        }


        if (tutorialBuildingSpawnNum == 1)
        {
            yield return new WaitUntil(() => tutorial02Progress);
            tutorial02.SetActive(false);
            // The first building's lessons end here and play resumes; once the list empties,
            // RemoveBuilding starts the second call.
            Time.timeScale = 1;
            yield return null;
            yield break;
        }
        else
        {
            yield return new WaitUntil(() => tutorial04Progress);
            tutorial04.SetActive(false);
            yield return new WaitForSeconds(0.8f);    
            tutorialCompletePopup.SetActive(true);

            UIGameManager.Instance.getItemDirectionManager.GetCoin();
            // Rewards 2000 coins and saves the flags marking both tutorials as shown.
            PlayerInfo.Instance.AddCoin(2000, true, 1.6f, 0.6f);
            PlayerInfo.Instance.myData.isShowTutorials = true;
            PlayerInfo.Instance.myData.isShowSecondTutorialsGoShop = true;
            PlayerInfo.Instance.SaveData();
        }
        while (true)
            yield return null;
    }

    /// <summary>
    /// Each flag releases one wait in SpawnTutorialBuilding and is never cleared.
    /// </summary>
    public void Tutorial01Progress()
    {
        tutorial01Progress = true;
    }
    public void Tutorial02Progress()
    {
        tutorial02Progress = true;
    }

    public void Tutorial03Progress()
    {
        tutorial03Progress = true;
    }

    public void Tutorial04Progress()
    {
        tutorial04Progress = true;
    }

    IEnumerator SpawnBuilding()
    {
        // Holds the whole spawn cycle while buildingSpawnPause is set.
        yield return new WaitUntil(() => !buildingSpawnPause);

        // A level ending in 0 is a boss level, so reaching here on it means the boss was cleared,
        // e.g. level 20 clears stage 2.
        int prevLevelInStage = BUILDINGLEVEL % 10;
        int prevStageNum = BUILDINGLEVEL / 10;
        if (prevLevelInStage == 0)
        {
            // On the last background, clearing the boss ends the game once the player lands, with
            // no level-up or spawn.
            if (IsLast())
            {
                SocialPlatformManager.Instance.WaveClearAchievementCheck(prevStageNum);
                //마지막 보스까지 죽인거
                yield return new WaitUntil(() => !PlayerController.Instance.character.isJump);
                UIGameManager.Instance.GameClear();
                Debug.Log("모든 보스를 죽였다 게임 클리어~~");
                yield break;
            }
            //스테이지 처음 깬거
            if (!PlayerInfo.Instance.IsClearStage(prevStageNum))
            {
                PlayerInfo.Instance.ClearStage(prevStageNum);
                Startup.Instance.SendEvent("Stage_stage" + prevStageNum);
            }

            // 스테이지는 다음단계로 넘어감
            SocialPlatformManager.Instance.WaveClearAchievementCheck(prevStageNum);
            UIGameManager.Instance.TouchBlockOn();
            yield return new WaitUntil(() => !PlayerController.Instance.character.isJump);
            CameraFollow.Instance.isPause = true;
            yield return new WaitForSecondsRealtime(0.6f);

            UIGameManager.Instance.JumpReady();
            yield return new WaitForSecondsRealtime(0.6f);


            UIGameManager.Instance.Jump();

            yield return new WaitForSecondsRealtime(0.8f);

            FrontUI.Instance.LoadingOn();

            PlayerController.Instance.character.rigidbody2D.isKinematic = true;

            // 캐릭터 위치 이동시키기
            PlayerController.Instance.character.rigidbody2D.velocity = Vector3.zero;
            // The player is moved above the new stage while kinematic and hidden by the loading
            // screen, then dropped at speed 20 once the screen lifts.
            PlayerController.Instance.transform.position = new Vector3(0, 17, 0);
            PlayerController.Instance.character.collider2D.isTrigger = false;
            PlayerController.Instance.character.InAir();

            yield return new WaitForSecondsRealtime(0.4f);

            NextBackGround();
            FrontUI.Instance.LoadingOff();

            yield return new WaitForSeconds(0.6f);

            PlayerController.Instance.character.rigidbody2D.isKinematic = false;
            PlayerController.Instance.character.rigidbody2D.velocity = Vector3.down * 20f;
            UIGameManager.Instance.StageMessage();

            yield return new WaitUntil(() => !PlayerController.Instance.character.isJump);

            CameraFollow.Instance.isPause = false;
            UIGameManager.Instance.TouchBlockOff();


            // Moves to the first level of the next stage, e.g. from 20 to 21.
            BuildingLevelUp();
        }
        else
        {
            breakBuildingCount++;

            // Every fourth cleared cycle raises the level, e.g. from level 1, calls 4 and 8 reach
            // levels 2 and 3.
            if (breakBuildingCount % 4 == 0)
            {
                breakBuildingCount = 0;
                BuildingLevelUp();
                wavePlusCount++;
            }

        }

        float bonusBoxRand = 0f;
        if (wavePlusCount > 2)
        {
            // Chance in percent: 35 at a count of 3 and 45 at 4, rising by 10 for each further
            // count; it stays 0 up to 2.
            bonusBoxRand = 25f + (wavePlusCount - 2) * 10f;
        }

        int tempBoss = BUILDINGLEVEL % 10;
        int tempLevel = BUILDINGLEVEL / 10;

        float normalPercent = 65f;

        // Drawn before the bonus roll, which uses its own draw; this value picks normal or
        // special.
        float rand = UnityEngine.Random.Range(0f, 100f);

        // Boss levels never get a bonus box; a box resets the count and replaces the wave.
        if (tempBoss != 0 && UnityEngine.Random.Range(0f, 100f) < bonusBoxRand)
        {
            wavePlusCount = 0;
            SpawnBonusBox();
            yield break;
        }


        // The last digit of the level picks the wave set: 1-3 first, 4-6 second, 7-9 third, each
        // 65 percent normal; 0 spawns the boss.
        int spawnCheckLevel = BUILDINGLEVEL % 10;

        if (0 < spawnCheckLevel && spawnCheckLevel <= 3)
        {
            if (rand <= normalPercent)
            {
                selectStageInfo.SpawnFirstNormal();
            }
            else
            {
                selectStageInfo.SpawnFirstSpecial();
            }
        }
        else if (3 < spawnCheckLevel && spawnCheckLevel <= 6)
        {
            if (rand <= normalPercent)
            {
                selectStageInfo.SpawnSecondNormal();
            }
            else
            {
                selectStageInfo.SpawnSecondSpecial();
            }
        }
        else if (6 < spawnCheckLevel && spawnCheckLevel <= 9)
        {
            if (rand <= normalPercent)
            {
                selectStageInfo.SpawnThirdNormal();
            }
            else
            {
                selectStageInfo.SpawnThirdSpecial();
            }
        }
        else if (spawnCheckLevel == 0)
        {
            // 보스 코루틴 실행
            StartCoroutine(SpawnBossCoroutine());
        }

        yield break;

    }

    IEnumerator SpawnBossCoroutine()
    {
        Debug.Log("Waiting~");
        // Waits for the player to come down to y -2.9 before the boss message, then 0.8 s of real
        // time before spawning.
        yield return new WaitUntil(() => PlayerController.Instance.transform.position.y <= -2.9f);
        UIGameManager.Instance.BossMessage();
        yield return new WaitForSecondsRealtime(0.8f);
        selectStageInfo.SpawnBoss();
        yield break;
    }

    [SerializeField] GameObject itemSrc;

    void SpawnBonusBox()
    {
        GameObject obj = Instantiate(itemSrc, PlayerController.Instance.transform.position + Vector3.up * spawnHeight, Quaternion.identity);
        Building build = obj.GetComponent<Building>();
        AddBuilding(build);
    }

    public void RemoveBuilding(Building building)
    {
        // Untracked or already removed buildings are ignored, so one emptying starts exactly one
        // new cycle.
        if (spawnBuildingList.Contains(building))
        {
            spawnBuildingList.Remove(building);
            if (spawnBuildingList.Count <= 0)//한 턴이 끝났으면 다시 소환
            {
                if (PlayerInfo.Instance.selectStageNum != -1)
                    StartCoroutine(SpawnBuilding());
                else
                    StartCoroutine(SpawnTutorialBuilding());

                UIGameManager.Instance.FloorSetActive(false);
            }
        }
    }

    public void AddBuilding(Building building)
    {
        if (!spawnBuildingList.Contains(building))
        {
            spawnBuildingList.Add(building);
        }
    }

    public bool IsBetterNearBuilding(Building building)
    {
        // A sole remaining building always counts as nearest, even below the player.
        if (spawnBuildingList.Count == 1 && spawnBuildingList.Contains(building))
        {
            return true;
        }

        float nearest = Mathf.Infinity;
        Building nearestBuilding = null;
        for (int i = 0; i < spawnBuildingList.Count; i++)
        {
            Vector3 offset = spawnBuildingList[i].transform.position - PlayerController.Instance.transform.position;
            // Only buildings at or above the player's height compete, compared by squared
            // distance, which keeps the order of true distance without a square root.
            if (offset.y >= 0)
            {
                float sqrDistance = offset.sqrMagnitude;
                if (sqrDistance < nearest)
                {
                    nearestBuilding = spawnBuildingList[i];
                    nearest = sqrDistance;
                }
            }
        }
        // False when no building is at or above the player.
        return nearestBuilding == building;
    }
}
