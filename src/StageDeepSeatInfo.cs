/*
 * Deep-sea stage setup that registers itself with BuildingManager as the active stage when
 * enabled. It spawns this stage's building prefabs for each StageInfo spawn slot. It also emits
 * the break particles that this stage's FloorBreakEffect classes, such as SquidEffect and
 * Squid2Effect, request by position. Particles go through GameManager.BrokenEffect, with 14
 * particles by default and 22 for the boss.
 */
using UnityEngine;

public class StageDeepSeatInfo : StageInfo
{
    /// <summary>
    /// Set by every Awake, so the most recently awakened instance is the one the effect classes
    /// reach.
    /// </summary>
    public static StageDeepSeatInfo Instance;

    /// <summary>
    /// Break particle templates, one per XxxParticle method below; fugu and whale each have two.
    /// </summary>
    [Header("ParticleSystems")]
    [SerializeField]
    ParticleSystem fugu01;
    [SerializeField]
    ParticleSystem fugu02;
    [SerializeField]
    ParticleSystem fish01;
    [SerializeField]
    ParticleSystem fish02;
    [SerializeField]
    ParticleSystem fish03;
    [SerializeField]
    ParticleSystem whale01;
    [SerializeField]
    ParticleSystem whale02;
    [SerializeField]
    ParticleSystem squid01;
    [SerializeField]
    ParticleSystem squid02;
    [SerializeField]
    ParticleSystem boss;


    /// <summary>
    /// Prefabs spawned by the overrides. Each needs a Building component on its root, because the
    /// spawn methods pass GetComponent&lt;Building&gt; straight to AddBuilding.
    /// </summary>
    [Header("buildings")]
    [SerializeField]
    private GameObject fish01Src;
    [SerializeField]
    private GameObject fish02Src;
    [SerializeField]
    private GameObject fish03Src;
    [SerializeField]
    private GameObject fuguSrc;
    [SerializeField]
    private GameObject squidSrc;
    [SerializeField]
    private GameObject whaleSrc;
    [SerializeField]
    private GameObject bossSrc;

    void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        // After this, BuildingManager's selectStageInfo points at this object; bgColor is
        // inherited from StageInfo.
        BuildingManager.Instance.selectStageInfo = this;
        Camera.main.backgroundColor = bgColor;
    }

    /// <summary>
    /// Defaults to 14 particles; callers may pass another count.
    /// </summary>
    public void Fugu01Particle(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(fugu01, pos, emitCount);
    }
    public void Fugu02Particle(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(fugu02, pos, emitCount);
    }
    public void Fish01Particle(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(fish01, pos, emitCount);
    }
    public void Fish02Particle(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(fish02, pos, emitCount);
    }
    public void Fish03Particle(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(fish03, pos, emitCount);
    }
    public void Whale01Particle(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(whale01, pos, emitCount);
    }
    public void Whale02Particle(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(whale02, pos, emitCount);
    }
    public void Squid01Particle(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(squid01, pos, emitCount);
    }
    public void Squid02Particle(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(squid02, pos, emitCount);
    }
    /// <summary>
    /// The boss burst defaults to 22 particles.
    /// </summary>
    public void BossParticle(Vector3 pos, int emitCount = 22)
    {
        GameManager.Instance.BrokenEffect(boss, pos, emitCount);
    }

    /// <summary>
    /// Every spawn places its prefab at x 0, 16 units above the player, then hands it to
    /// BuildingManager; for example, a player at y 4 gets the building at (0, 20, 0).
    /// </summary>
    public override void SpawnFirstNormal()
    {
        GameObject obj = Instantiate(fish01Src, new Vector3(0, PlayerController.Instance.transform.position.y + 16, 0), Quaternion.identity);

        Building building = obj.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(building);
    }

    /// <summary>
    /// Special slots use different prefabs: first fugu, second squid, third whale. Normal slots use
    /// fish01, fish02 and fish03 in turn.
    /// </summary>
    public override void SpawnFirstSpecial()
    {
        GameObject obj = Instantiate(fuguSrc, new Vector3(0, PlayerController.Instance.transform.position.y + 16, 0), Quaternion.identity);

        Building building = obj.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(building);
    }

    public override void SpawnSecondNormal()
    {
        GameObject obj = Instantiate(fish02Src, new Vector3(0, PlayerController.Instance.transform.position.y + 16, 0), Quaternion.identity);

        Building building = obj.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(building);
    }

    public override void SpawnSecondSpecial()
    {
        GameObject obj = Instantiate(squidSrc, new Vector3(0, PlayerController.Instance.transform.position.y + 16, 0), Quaternion.identity);

        Building building = obj.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(building);
    }

    public override void SpawnThirdNormal()
    {
        GameObject obj = Instantiate(fish03Src, new Vector3(0, PlayerController.Instance.transform.position.y + 16, 0), Quaternion.identity);

        Building building = obj.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(building);
    }

    public override void SpawnThirdSpecial()
    {
        GameObject obj = Instantiate(whaleSrc, new Vector3(0, PlayerController.Instance.transform.position.y + 16, 0), Quaternion.identity);

        Building building = obj.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(building);
    }

    /// <summary>
    /// The boss prefab uses the same spawn height and registration as the other slots.
    /// </summary>
    public override void SpawnBoss()
    {
        GameObject obj = Instantiate(bossSrc, new Vector3(0, PlayerController.Instance.transform.position.y + 16, 0), Quaternion.identity);

        Building building = obj.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(building);
    }
}
