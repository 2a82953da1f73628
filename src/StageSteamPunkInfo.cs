/*
 * Supplies the steam-punk stage's break particles and building spawns to the shared game managers.
 * Awake publishes the component as the static Instance so break-effect scripts can reach it.
 * OnEnable registers it as BuildingManager's selected stage info and sets the main camera's
 * background to the inherited bgColor. Each particle method passes one serialized ParticleSystem,
 * a world position and an emit count to GameManager.BrokenEffect. Each Spawn override clones one
 * building prefab at x 0, 16 units above the player, and hands its Building component to
 * BuildingManager.
 */
using UnityEngine;

public class StageSteamPunkInfo : StageInfo {

    /// <summary>
    /// Holds whichever instance ran Awake last; callers reach the particle methods through it.
    /// </summary>
    public static StageSteamPunkInfo Instance;

    [Header("ParticleSystems")]

    [SerializeField] private ParticleSystem type01;
    [SerializeField] private ParticleSystem type01_2;

    [SerializeField] private ParticleSystem type02;
    [SerializeField] private ParticleSystem type02_2;

    [SerializeField] private ParticleSystem type03;
    [SerializeField] private ParticleSystem type03_2;

    /// <summary>
    /// One system for each normal building level, used by the Level particle methods.
    /// </summary>
    [SerializeField] private ParticleSystem level01;
    [SerializeField] private ParticleSystem level02;
    [SerializeField] private ParticleSystem level03;

    [SerializeField] private ParticleSystem boss;

    [Header("buildings")]

    [SerializeField] private GameObject level01Src;
    [SerializeField] private GameObject level02Src;
    [SerializeField] private GameObject level03Src;

    [SerializeField] private GameObject type01Src;
    [SerializeField] private GameObject type02Src;
    [SerializeField] private GameObject type03Src;

    [SerializeField] private GameObject bossSrc;

    private void Awake() {
        Instance = this;
    }

    /// <summary>
    /// This runs on every enable, so re-enabling the stage selects it again and resets the camera
    /// colour. Camera.main must exist when it runs.
    /// </summary>
    private void OnEnable() {
        BuildingManager.Instance.selectStageInfo = this;
        Camera.main.backgroundColor = bgColor;
    }
            
    /// <summary>
    /// The default is 14 particles for normal and special buildings; BossParticle defaults to 22.
    /// </summary>
    public void Type01Particle(Vector3 pos, int emitCount = 14) {
        GameManager.Instance.BrokenEffect(type01, pos, emitCount);
    }

    public void Type01Particle2(Vector3 pos, int emitCount = 14) {
        GameManager.Instance.BrokenEffect(type01_2, pos, emitCount);
    }

    public void Type02Particle(Vector3 pos, int emitCount = 14) {
        GameManager.Instance.BrokenEffect(type02, pos, emitCount);
    }

    public void Type02Particle2(Vector3 pos, int emitCount = 14) {
        GameManager.Instance.BrokenEffect(type02_2, pos, emitCount);
    }

    public void Type03Particle(Vector3 pos, int emitCount = 14) {
        GameManager.Instance.BrokenEffect(type03, pos, emitCount);
    }

    public void Type03Particle2(Vector3 pos, int emitCount = 14) {
        GameManager.Instance.BrokenEffect(type03_2, pos, emitCount);
    }

    public void Level01Particle(Vector3 pos, int emitCount = 14) {
        GameManager.Instance.BrokenEffect(level01, pos, emitCount);
    }

    public void Level02Particle(Vector3 pos, int emitCount = 14) {
        GameManager.Instance.BrokenEffect(level02, pos, emitCount);
    }

    public void Level03Particle(Vector3 pos, int emitCount = 14) {
        GameManager.Instance.BrokenEffect(level03, pos, emitCount);
    }

    public void BossParticle(Vector3 pos, int emitCount = 22) {
        GameManager.Instance.BrokenEffect(boss, pos, emitCount);
    }

    /// <summary>
    /// For example, with the player at y 4 the building is placed at (0, 20, 0), and it is
    /// registered as soon as it is created.
    /// </summary>
    public override void SpawnFirstNormal() {
        var obj = Instantiate(level01Src, new Vector3(0f, PlayerController.Instance.transform.position.y + 16f, 0f), Quaternion.identity);
        var building = obj.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(building);
    }

    public override void SpawnFirstSpecial() {
        var obj = Instantiate(type01Src, new Vector3(0f, PlayerController.Instance.transform.position.y + 16f, 0f), Quaternion.identity);
        var building = obj.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(building);
    }

    public override void SpawnSecondNormal() {
        var obj = Instantiate(level02Src, new Vector3(0f, PlayerController.Instance.transform.position.y + 16f, 0f), Quaternion.identity);
        var building = obj.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(building);
    }

    public override void SpawnSecondSpecial() {
        var obj = Instantiate(type02Src, new Vector3(0f, PlayerController.Instance.transform.position.y + 16f, 0f), Quaternion.identity);
        var building = obj.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(building);
    }

    public override void SpawnThirdNormal() {
        var obj = Instantiate(level03Src, new Vector3(0f, PlayerController.Instance.transform.position.y + 16f, 0f), Quaternion.identity);
        var building = obj.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(building);
    }

    public override void SpawnThirdSpecial() {
        var obj = Instantiate(type03Src, new Vector3(0f, PlayerController.Instance.transform.position.y + 16f, 0f), Quaternion.identity);
        var building = obj.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(building);
    }

    public override void SpawnBoss() {
        var obj = Instantiate(bossSrc, new Vector3(0f, PlayerController.Instance.transform.position.y + 16f, 0f), Quaternion.identity);
        var building = obj.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(building);
    }
}
