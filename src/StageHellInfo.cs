/*
 * Runs the hell stage. When enabled, it becomes the building manager's selected stage and applies
 * its background colour to the main camera. Its particle methods forward one of nine
 * inspector-assigned systems, with a default of 14 particles each, to the game manager's break
 * effect. Its spawn overrides place the level prefabs in the normal slots and the type prefabs in
 * the special slots. Each spawned building appears 16 units above the player and is registered
 * with the building manager.
 */
using UnityEngine;

/// <summary>
/// 지옥 스테이지
/// </summary>
public class StageHellInfo : StageInfo
{
    /// <summary>
    /// Set in Awake. The last hell stage to wake keeps the reference.
    /// </summary>
    public static StageHellInfo Instance;

    #region Particle

    /// <summary>
    /// The type systems come in pairs, such as type01 and type01_2, and each member of a pair has
    /// its own method.
    /// </summary>
    [Header("ParticleSystems")]
    [SerializeField]
    private ParticleSystem type01;
    [SerializeField]
    private ParticleSystem type01_2;
    [SerializeField]
    private ParticleSystem type02;
    [SerializeField]
    private ParticleSystem type02_2;
    [SerializeField]
    private ParticleSystem type03;
    [SerializeField]
    private ParticleSystem type03_2;

    [SerializeField]
    private ParticleSystem level01; //지옥 1단계
    [SerializeField]
    private ParticleSystem level02; //지옥 2단계
    [SerializeField]
    private ParticleSystem level03; //지옥 3단계

    #endregion

    #region buildings

    /// <summary>
    /// Level prefabs fill the normal spawn slots and type prefabs fill the special slots, matched
    /// by number.
    /// </summary>
    [Header("buildings")]
    [SerializeField]
    private GameObject level01Src; //지옥 건물 1단계
    [SerializeField]
    private GameObject level02Src; //지옥 건물 2단계
    [SerializeField]
    private GameObject level03Src; //지옥 건물 3단계

    [SerializeField]
    private GameObject type01Src;
    [SerializeField]
    private GameObject type02Src;
    [SerializeField]
    private GameObject type03Src;

    [SerializeField]
    private GameObject bossSrc; //보스 건물


    #endregion


    private void Awake()
    {
        // Set before OnEnable runs on this object, so the instance exists by the time the stage
        // registers itself.
        Instance = this;
    }

    private void OnEnable()
    {
        // Enabling this stage replaces whichever stage the manager had selected. This requires
        // BuildingManager.Instance to be set first.
        BuildingManager.Instance.selectStageInfo = this;
        // bgColor is inherited from StageInfo and defaults to white.
        Camera.main.backgroundColor = bgColor;
    }

    #region Particle 효과들

    /// <summary>
    /// Every hell particle method defaults to 14 particles. There is no larger boss default here.
    /// </summary>
    public void Type01Particle(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(type01, pos, emitCount);
    }
    public void Type01Particle2(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(type01_2, pos, emitCount);
    }

    public void Type02Particle(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(type02, pos, emitCount);
    }
    public void Type02Particle2(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(type02_2, pos, emitCount);
    }
    public void Type03Particle(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(type03, pos, emitCount);
    }
    public void Type03Particle2(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(type03_2, pos, emitCount);
    }

    public void Level01Particle(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(level01, pos, emitCount);
    }

    public void Level02Particle(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(level02, pos, emitCount);
    }

    public void Level03Particle(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(level03, pos, emitCount);
    }
    #endregion

    #region 건물 Spawn

    /// <summary>
    /// Worked example: with the player at y = 0, the level 1 building appears at (0, 16, 0) with no
    /// rotation.
    /// </summary>
    public override void SpawnFirstNormal()
    {
        GameObject go = Instantiate(level01Src, new Vector3(0, PlayerController.Instance.transform.position.y + 16f, 0), Quaternion.identity);
        Building building = go.GetComponent<Building>();
        // The manager receives each building immediately after it is instantiated.
        BuildingManager.Instance.AddBuilding(building);
    }

    /// <summary>
    /// The first special slot uses type01Src, not a level prefab.
    /// </summary>
    public override void SpawnFirstSpecial()
    {
        GameObject go = Instantiate(type01Src, new Vector3(0, PlayerController.Instance.transform.position.y + 16f, 0), Quaternion.identity);
        Building building = go.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(building);
    }

    public override void SpawnSecondNormal()
    {
        GameObject go = Instantiate(level02Src, new Vector3(0, PlayerController.Instance.transform.position.y + 16f, 0), Quaternion.identity);
        Building building = go.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(building);
    }

    public override void SpawnSecondSpecial()
    {
        GameObject go = Instantiate(type02Src, new Vector3(0, PlayerController.Instance.transform.position.y + 16f, 0), Quaternion.identity);
        Building building = go.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(building);
    }

    public override void SpawnThirdNormal()
    {
        GameObject go = Instantiate(level03Src, new Vector3(0, PlayerController.Instance.transform.position.y + 16f, 0), Quaternion.identity);
        Building building = go.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(building);
    }

    public override void SpawnThirdSpecial()
    {
        GameObject go = Instantiate(type03Src, new Vector3(0, PlayerController.Instance.transform.position.y + 16f, 0), Quaternion.identity);
        Building building = go.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(building);
    }

    /// <summary>
    /// The boss prefab is placed exactly like the other slots.
    /// </summary>
    public override void SpawnBoss()
    {
        GameObject go = Instantiate(bossSrc, new Vector3(0, PlayerController.Instance.transform.position.y + 16f, 0), Quaternion.identity);
        Building building = go.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(building);
    }

    #endregion
}
