/*
 * Runs the forest stage. On enable it registers itself with the building manager as the selected
 * stage and sets the main camera's background colour. Most of its particle methods forward a
 * system, a position and an emit count to the game manager's break effect, with default counts
 * that vary by piece. The vine effect is the exception: it moves, orients and scales its own
 * particle system and emits directly. The spawn overrides map the seven StageInfo slots onto
 * forest prefabs, placing each one 16 units above the player and registering it with the building
 * manager.
 */
using UnityEngine;

/// <summary>
/// 숲 스테이지
/// </summary>
public class StageForestInfo : StageInfo
{
    /// <summary>
    /// Assigned in Awake. If several forest stages wake, the last one keeps the reference.
    /// </summary>
    public static StageForestInfo Instance;

    #region Particle

    /// <summary>
    /// Inspector-assigned break systems, each used by exactly one particle method below.
    /// </summary>
    [Header("ParticleSystems")]
    [SerializeField]
    private ParticleSystem woodParticle; //나무 1단계

    [SerializeField]
    private ParticleSystem woodParticle2; //나무 2단계

    [SerializeField]
    private ParticleSystem woodParticle3; //나무 3단계

    [SerializeField]
    private ParticleSystem mushroomParticle; //버섯 1단계

    [SerializeField]
    private ParticleSystem ironMushroomParticle; //버섯 2단계

    [SerializeField]
    private ParticleSystem slimeBigParticle; //슬라임(큰) 1단계

    [SerializeField]
    private ParticleSystem slimeSmallParticle; //슬라임(작은) 2단계


    [SerializeField]
    private ParticleSystem flowerParticle; //꽃 1단계

    [SerializeField]
    private ParticleSystem flowerBigParticle; //꽃 2단계

    [SerializeField]
    private ParticleSystem flowerBossParticle; //꽃 보스

    /// <summary>
    /// Unlike the others, this system is repositioned and emitted directly by VineParticle rather
    /// than through the game manager.
    /// </summary>
    [SerializeField]
    private ParticleSystem vineLeafEffectParticle; //덩굴 잎 파티클

    #endregion

    #region buildings

    /// <summary>
    /// Inspector-assigned prefabs. Every spawn override instantiates one of these and expects a
    /// Building component on it.
    /// </summary>
    [Header("buildings")]
    [SerializeField]
    private GameObject woodBuildingSrc; //나무 건물 1단계

    [SerializeField]
    private GameObject wood2BuildingSrc; //나무 건물 2단계

    [SerializeField]
    private GameObject wood3BuildingSrc; //나무 건물 3단계

    [SerializeField]
    private GameObject mushroomSrc; //버섯 건물

    [SerializeField]
    private GameObject slimeSrc; //슬라임

    [SerializeField]
    private GameObject flowerSrc; //꽃

    [SerializeField]
    private GameObject bossRoseSrc; //장미

    #endregion


    private void Awake()
    {
        // Awake runs before this object's OnEnable, so Instance is set before the stage registers
        // with the manager.
        Instance = this;
    }


    private void OnEnable()
    {
        // The last-enabled stage wins this slot. BuildingManager.Instance must exist before the
        // forest object is enabled.
        BuildingManager.Instance.selectStageInfo = this;
        // Uses the colour inherited from StageInfo, which defaults to white.
        Camera.main.backgroundColor = bgColor;
    }

    #region Particle 효과들

    /// <summary>
    /// Wood pieces default to 22 particles, the same as the flower boss.
    /// </summary>
    public void WoodParticle(Vector3 pos, int emitCount = 22)
    {
        GameManager.Instance.BrokenEffect(woodParticle, pos, emitCount);
    }

    public void WoodParticle2(Vector3 pos, int emitCount = 22)
    {
        GameManager.Instance.BrokenEffect(woodParticle2, pos, emitCount);
    }

    public void WoodParticle3(Vector3 pos, int emitCount = 22)
    {
        GameManager.Instance.BrokenEffect(woodParticle3, pos, emitCount);
    }

    /// <summary>
    /// Both mushroom effects default to 6 particles, the smallest default in this stage.
    /// </summary>
    public void MushroomParticle(Vector3 pos, int emitCount = 6)
    {
        GameManager.Instance.BrokenEffect(mushroomParticle, pos, emitCount);
    }

    public void IronMushroomParticle(Vector3 pos, int emitCount = 6)
    {
        GameManager.Instance.BrokenEffect(ironMushroomParticle, pos, emitCount);
    }

    public void SlimeBigParticle(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(slimeBigParticle, pos, emitCount);
    }

    public void SlimeSmallParticle(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(slimeSmallParticle, pos, emitCount);
    }

    /// <summary>
    /// Default counts for flowers are 8 for the small one and 14 for the big one.
    /// </summary>
    public void FlowerParticle(Vector3 pos, int emitCount = 8)
    {
        GameManager.Instance.BrokenEffect(flowerParticle, pos, emitCount);
    }

    public void FlowerBigParticle(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(flowerBigParticle, pos, emitCount);
    }

    public void FlowerBossParticle(Vector3 pos, int emitCount = 22)
    {
        GameManager.Instance.BrokenEffect(flowerBossParticle, pos, emitCount);
    }

    /// <summary>
    /// Moves and turns the shared vine system itself, so every call repositions it for the next
    /// emission. For example, scale 2 sets localScale to (2, 2, 2). The emit count is fixed at 21
    /// and cannot be overridden.
    /// </summary>
    public void VineParticle(Vector3 pos, Vector3 forward, float scale = 1)
    {
        vineLeafEffectParticle.transform.position = pos;
        vineLeafEffectParticle.transform.forward = forward;
        vineLeafEffectParticle.transform.localScale = Vector3.one * scale;
        // Emits directly rather than through the game manager's break effect.
        vineLeafEffectParticle.Emit(21);
    }
    #endregion

    #region 건물 Spawn

    /// <summary>
    /// Normal slots use the three wood prefabs in order. Special slots use mushroom, slime and
    /// flower, and the boss slot uses the rose prefab.
    /// </summary>
    public override void SpawnFirstNormal()
    {
        // Worked example: with the player at y = 10, the building spawns at (0, 26, 0) with
        // identity rotation.
        GameObject go = Instantiate(woodBuildingSrc, new Vector3(0, PlayerController.Instance.transform.position.y + 16f, 0), Quaternion.identity);
        Building building = go.GetComponent<Building>();
        // Passing the new building to the manager right after creation is what puts it under the
        // manager's control.
        BuildingManager.Instance.AddBuilding(building);
    }

    public override void SpawnFirstSpecial()
    {
        GameObject go = Instantiate(mushroomSrc, new Vector3(0, PlayerController.Instance.transform.position.y + 16f, 0), Quaternion.identity);
        Building building = go.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(building);
    }

    public override void SpawnSecondNormal()
    {
        GameObject go = Instantiate(wood2BuildingSrc, new Vector3(0, PlayerController.Instance.transform.position.y + 16f, 0), Quaternion.identity);
        Building building = go.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(building);
    }

    public override void SpawnSecondSpecial()
    {
        GameObject go = Instantiate(slimeSrc, new Vector3(0, PlayerController.Instance.transform.position.y + 16f, 0), Quaternion.identity);
        Building building = go.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(building);
    }

    public override void SpawnThirdNormal()
    {
        GameObject go = Instantiate(wood3BuildingSrc, new Vector3(0, PlayerController.Instance.transform.position.y + 16f, 0), Quaternion.identity);
        Building building = go.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(building);
    }

    public override void SpawnThirdSpecial()
    {
        GameObject go = Instantiate(flowerSrc, new Vector3(0, PlayerController.Instance.transform.position.y + 16f, 0), Quaternion.identity);
        Building building = go.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(building);
    }

    /// <summary>
    /// Boss placement matches the other slots: x and z are zero and y is 16 above the player.
    /// </summary>
    public override void SpawnBoss()
    {
        GameObject go = Instantiate(bossRoseSrc, new Vector3(0, PlayerController.Instance.transform.position.y + 16f, 0), Quaternion.identity);
        Building building = go.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(building);
    }

    #endregion
}
