/*
 * Runs the sky stage. Enabling it makes it the building manager's selected stage and sets the main
 * camera's background colour. Its particle methods pass a stage-specific system, a position and an
 * emit count to the game manager's break effect, defaulting to 14 particles and 22 for the boss.
 * The spawn overrides fill the normal slots with the cloud prefabs and the special slots with the
 * bird, wing slime and rocket prefabs. Each new building sits 16 units above the player and is
 * registered with the building manager.
 */
using UnityEngine;

/// <summary>
/// 하늘 스테이지
/// </summary>
public class StageSkyInfo : StageInfo
{
    /// <summary>
    /// Assigned in Awake. If several sky stages exist, the last to wake keeps the reference.
    /// </summary>
    public static StageSkyInfo Instance;

    #region Particle

    /// <summary>
    /// Inspector-assigned break systems, each forwarded unchanged by its matching method.
    /// </summary>
    [Header("ParticleSystems")]
    [SerializeField]
    private ParticleSystem bird01; //새 1단계

    [SerializeField]
    private ParticleSystem bird02; //새 2단계

    [SerializeField]
    private ParticleSystem wingSlime01; //날개 슬라임 1단계

    [SerializeField]
    private ParticleSystem wingSlime02; //날개 슬라임 2단계

    [SerializeField]
    private ParticleSystem rocket01; //로켓 1단계

    [SerializeField]
    private ParticleSystem rocket02; //로켓 2단계

    [SerializeField]
    private ParticleSystem cloud01; //구름 1단계

    [SerializeField]
    private ParticleSystem cloud02; //구름 2단계

    [SerializeField]
    private ParticleSystem cloud03; //구름 3단계

    [SerializeField]
    private ParticleSystem boss; //보스 스테이지

    #endregion

    #region buildings

    /// <summary>
    /// Inspector-assigned prefabs. Each spawn override instantiates one of them and reads its
    /// Building component.
    /// </summary>
    [Header("buildings")]
    [SerializeField]
    private GameObject cloud01Src; //구름 건물 1단계

    [SerializeField]
    private GameObject cloud02Src; //구름 건물 2단계

    [SerializeField]
    private GameObject cloud03Src; //구름 건물 3단계

    [SerializeField]
    private GameObject birdSrc; //새 건물

    [SerializeField]
    private GameObject wingSlimeSrc; //날개 슬라임 건물

    [SerializeField]
    private GameObject rocketSrc; //로켓 건물

    [SerializeField]
    private GameObject bossSrc; //보스 건물

    #endregion

    private void Awake()
    {
        // Awake precedes this object's OnEnable, so Instance is ready when the stage registers
        // itself.
        Instance = this;
    }

    private void OnEnable()
    {
        // The most recently enabled stage becomes the manager's selection.
        // BuildingManager.Instance has to exist before this object is enabled.
        BuildingManager.Instance.selectStageInfo = this;
        // The colour comes from StageInfo and is white unless it is set in the Inspector.
        Camera.main.backgroundColor = bgColor;
    }

    #region Particle 효과들

    /// <summary>
    /// Regular sky pieces default to 14 particles. Callers may pass their own count.
    /// </summary>
    public void Bird01Particle(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(bird01, pos, emitCount);
    }

    public void Bird02Particle(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(bird02, pos, emitCount);
    }

    public void WingSlime01Particle(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(wingSlime01, pos, emitCount);
    }

    public void WingSlime02Particle(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(wingSlime02, pos, emitCount);
    }

    public void Rocket01Particle(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(rocket01, pos, emitCount);
    }

    public void Rocket02Particle(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(rocket02, pos, emitCount);
    }

    public void Cloud01Particle(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(cloud01, pos, emitCount);
    }

    public void Cloud02Particle(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(cloud02, pos, emitCount);
    }

    public void Cloud03Particle(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(cloud03, pos, emitCount);
    }

    /// <summary>
    /// The boss default of 22 is higher than the 14 used by the other sky pieces.
    /// </summary>
    public void BossParticle(Vector3 pos, int emitCount = 22)
    {
        GameManager.Instance.BrokenEffect(boss, pos, emitCount);
    }
    #endregion

    #region 건물 Spawn

    /// <summary>
    /// Normal slots use cloud prefabs 1 to 3 in order. Specials use bird, wing slime and rocket, in
    /// that order.
    /// </summary>
    public override void SpawnFirstNormal()
    {
        // Worked example: with the player at y = 7.5, the cloud appears at (0, 23.5, 0) with
        // identity rotation.
        GameObject go = Instantiate(cloud01Src, new Vector3(0, PlayerController.Instance.transform.position.y + 16f, 0), Quaternion.identity);
        Building building = go.GetComponent<Building>();
        // The building is registered with the manager immediately. Without this call the manager
        // never receives the new instance.
        BuildingManager.Instance.AddBuilding(building);
    }

    public override void SpawnFirstSpecial()
    {
        GameObject go = Instantiate(birdSrc, new Vector3(0, PlayerController.Instance.transform.position.y + 16f, 0), Quaternion.identity);
        Building building = go.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(building);
    }

    public override void SpawnSecondNormal()
    {
        GameObject go = Instantiate(cloud02Src, new Vector3(0, PlayerController.Instance.transform.position.y + 16f, 0), Quaternion.identity);
        Building building = go.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(building);
    }

    public override void SpawnSecondSpecial()
    {
        GameObject go = Instantiate(wingSlimeSrc, new Vector3(0, PlayerController.Instance.transform.position.y + 16f, 0), Quaternion.identity);
        Building building = go.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(building);
    }

    public override void SpawnThirdNormal()
    {
        GameObject go = Instantiate(cloud03Src, new Vector3(0, PlayerController.Instance.transform.position.y + 16f, 0), Quaternion.identity);
        Building building = go.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(building);
    }

    public override void SpawnThirdSpecial()
    {
        GameObject go = Instantiate(rocketSrc, new Vector3(0, PlayerController.Instance.transform.position.y + 16f, 0), Quaternion.identity);
        Building building = go.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(building);
    }

    /// <summary>
    /// Same placement rule as the other slots, using the boss prefab.
    /// </summary>
    public override void SpawnBoss()
    {
        GameObject go = Instantiate(bossSrc, new Vector3(0, PlayerController.Instance.transform.position.y + 16f, 0), Quaternion.identity);
        Building building = go.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(building);
    }

    #endregion

}
