/*
 * Runs the desert stage. When it is enabled, it becomes the building manager's selected stage and
 * sets the main camera's background to this stage's colour. Its particle methods pass a
 * stage-specific particle system, a position and an emit count to the game manager's break effect.
 * Its seven spawn overrides each create one prefab and hand the resulting Building to the building
 * manager. Awake stores the static instance first, and OnEnable follows, so other code can reach
 * the particle methods by that time.
 */
using UnityEngine;

/// <summary>
/// 사막 스테이지
/// </summary>
public class StageDesertInfo : StageInfo
{
    /// <summary>
    /// Assigned in Awake. If more than one desert stage wakes, the one that ran Awake last keeps
    /// the reference.
    /// </summary>
    public static StageDesertInfo Instance;

    #region Particle

    /// <summary>
    /// Inspector-assigned systems. Each one is passed as-is to the game manager's break effect by
    /// its matching method.
    /// </summary>
    [Header("ParticleSystems")]
    [SerializeField]
    private ParticleSystem ammo01; //탄약 1단계

    [SerializeField]
    private ParticleSystem ammo02; //탄약 2단계

    [SerializeField]
    private ParticleSystem cobra01;

    [SerializeField]
    private ParticleSystem cobra02;

    [SerializeField]
    private ParticleSystem scorpion01; //전갈 1단계

    [SerializeField]
    private ParticleSystem scorpion02; //전갈 2단계

    [SerializeField]
    private ParticleSystem cactus01; //선인장 1단계

    [SerializeField]
    private ParticleSystem cactus02; //선인장 2단계

    [SerializeField]
    private ParticleSystem cactus03; //선인장 3단계

    [SerializeField]
    private ParticleSystem boss; //보스 스테이지

    #endregion

    #region buildings

    /// <summary>
    /// Inspector-assigned prefabs. Each spawn override instantiates exactly one of these and reads
    /// its Building component.
    /// </summary>
    [Header("buildings")]
    [SerializeField]
    private GameObject cactus01Src; //선인장 건물 1단계

    [SerializeField]
    private GameObject cactus02Src; //선인장 건물 2단계

    [SerializeField]
    private GameObject cactus03Src; //선인장 건물 3단계
    [SerializeField]
    private GameObject ammoSrc; //무기고 건물

    [SerializeField]
    private GameObject cobraSrc; //코브라 건물

    [SerializeField]
    private GameObject scorpionSrc; //전갈 건물

    [SerializeField]
    private GameObject bossSrc; //보스 건물

    #endregion

    private void Awake()
    {
        // Runs before this object's OnEnable, so the static reference is already set when the
        // stage registers itself.
        Instance = this;
    }

    private void OnEnable()
    {
        // Whichever stage was enabled most recently becomes the manager's selected stage, so
        // switching stages means enabling the new stage's object. BuildingManager.Instance must
        // already exist at this point.
        BuildingManager.Instance.selectStageInfo = this;
        // bgColor comes from StageInfo and is white unless it is changed in the Inspector.
        Camera.main.backgroundColor = bgColor;
    }

    #region Particle 효과들

    /// <summary>
    /// Regular desert pieces default to 14 particles. Callers may pass a different count.
    /// </summary>
    public void Ammo01Particle(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(ammo01, pos, emitCount);
    }

    public void Ammo02Particle(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(ammo02, pos, emitCount);
    }

    public void Cobra01Particle(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(cobra01, pos, emitCount);
    }

    public void Cobra02Particle(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(cobra02, pos, emitCount);
    }

    public void Scorpion01Particle(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(scorpion01, pos, emitCount);
    }

    public void Scorpion02Particle(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(scorpion02, pos, emitCount);
    }

    public void Cactus01Particle(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(cactus01, pos, emitCount);
    }

    public void Cactus02Particle(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(cactus02, pos, emitCount);
    }

    public void Cactus03Particle(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(cactus03, pos, emitCount);
    }

    /// <summary>
    /// The boss uses a larger default of 22 particles, against 14 for the other desert pieces.
    /// </summary>
    public void BossParticle(Vector3 pos, int emitCount = 22)
    {
        GameManager.Instance.BrokenEffect(boss, pos, emitCount);
    }

    #endregion

    #region 건물 Spawn

    /// <summary>
    /// Normal slots use the cactus prefabs in stage order (1, 2, 3). Special slots use ammo, cobra
    /// and scorpion, and the boss slot uses bossSrc.
    /// </summary>
    public override void SpawnFirstNormal()
    {
        // Worked example: with the player at y = 4, the building appears at (0, 20, 0) with no
        // rotation, because x and z are fixed at zero and y is always 16 above the player.
        GameObject go = Instantiate(cactus01Src, new Vector3(0, PlayerController.Instance.transform.position.y + 16f, 0), Quaternion.identity);
        Building building = go.GetComponent<Building>();
        // The building is handed to the manager straight after creation. Without this call the
        // instance exists in the scene but the manager never receives it.
        BuildingManager.Instance.AddBuilding(building);
    }

    public override void SpawnFirstSpecial()
    {
        GameObject go = Instantiate(ammoSrc, new Vector3(0, PlayerController.Instance.transform.position.y + 16f, 0), Quaternion.identity);
        Building building = go.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(building);
    }

    public override void SpawnSecondNormal()
    {
        GameObject go = Instantiate(cactus02Src, new Vector3(0, PlayerController.Instance.transform.position.y + 16f, 0), Quaternion.identity);
        Building building = go.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(building);
    }

    public override void SpawnSecondSpecial()
    {
        GameObject go = Instantiate(cobraSrc, new Vector3(0, PlayerController.Instance.transform.position.y + 16f, 0), Quaternion.identity);
        Building building = go.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(building);
    }

    public override void SpawnThirdNormal()
    {
        GameObject go = Instantiate(cactus03Src, new Vector3(0, PlayerController.Instance.transform.position.y + 16f, 0), Quaternion.identity);
        Building building = go.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(building);
    }

    public override void SpawnThirdSpecial()
    {
        GameObject go = Instantiate(scorpionSrc, new Vector3(0, PlayerController.Instance.transform.position.y + 16f, 0), Quaternion.identity);
        Building building = go.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(building);
    }

    /// <summary>
    /// Same placement as the other slots, 16 units above the player, but uses the boss prefab.
    /// </summary>
    public override void SpawnBoss()
    {
        GameObject go = Instantiate(bossSrc, new Vector3(0, PlayerController.Instance.transform.position.y + 16f, 0), Quaternion.identity);
        Building building = go.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(building);
    }

    #endregion

}
