/*
 * Supplies one stage's particle effects and building prefabs, overriding StageInfo's spawn hooks.
 * Awake publishes the component through the static Instance. OnEnable registers it as
 * BuildingManager's selected stage info and applies the inherited bgColor to the main camera. Each
 * particle method forwards one serialized ParticleSystem, a position and an emit count to
 * GameManager.BrokenEffect. Each spawn override instantiates one serialized prefab at x = 0, 16
 * units above the player, and hands its Building component to BuildingManager.AddBuilding.
 */
using UnityEngine;

public class StageSteamPunkInfo : StageInfo
{
    /// <summary>
    /// Assigned in Awake, so it holds whichever instance awoke last; nothing here clears it again.
    /// </summary>
    public static StageSteamPunkInfo Instance;
    [SerializeField] [Header("ParticleSystems")]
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
    private ParticleSystem level01;
    [SerializeField]
    private ParticleSystem level02;
    [SerializeField]
    private ParticleSystem level03;
    [SerializeField]
    private ParticleSystem boss;

    /// <summary>
    /// Prefabs used by the spawn overrides; the result of GetComponent&lt;Building&gt; goes
    /// straight to AddBuilding, so a prefab without a Building component passes null there.
    /// </summary>
    [SerializeField] [Header("buildings")]
    private GameObject level01Src;
    [SerializeField]
    private GameObject level02Src;
    [SerializeField]
    private GameObject level03Src;
    [SerializeField]
    private GameObject type01Src;
    [SerializeField]
    private GameObject type02Src;
    [SerializeField]
    private GameObject type03Src;
    [SerializeField]
    private GameObject bossSrc;
    private void Awake()
    {
        Instance = this;
    }
    /// <summary>
    /// Runs on every enable, not only the first, so re-enabling this stage makes it the selected
    /// stage again and reapplies its background colour; BuildingManager.Instance and Camera.main
    /// must exist by then.
    /// </summary>
    private void OnEnable()
    {
        BuildingManager.Instance.selectStageInfo = this;
        Camera.main.backgroundColor = bgColor;
    }
    /// <summary>
    /// The default of 14 particles is shared by every type and level effect; only BossParticle uses
    /// a larger default of 22.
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
    public void BossParticle(Vector3 pos, int emitCount = 22)
    {
        GameManager.Instance.BrokenEffect(boss, pos, emitCount);
    }
    /// <summary>
    /// With the player at y = 3.5, the building appears at (0, 19.5, 0) with no rotation; x stays 0
    /// whatever the player's x is.
    /// </summary>
    public override void SpawnFirstNormal()
    {
        GameObject go = Instantiate(level01Src, new Vector3(0, PlayerController.Instance.transform.position.y + 16, 0), Quaternion.identity);
        Building building = go.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(building);
    }

    /// <summary>
    /// Special variants use the type prefabs where the normal ones use the level prefabs; all seven
    /// spawn methods otherwise share the same three steps.
    /// </summary>
    public override void SpawnFirstSpecial()
    {
        GameObject go = Instantiate(type01Src, new Vector3(0, PlayerController.Instance.transform.position.y + 16, 0), Quaternion.identity);
        Building building = go.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(building);
    }
    public override void SpawnSecondNormal()
    {
        GameObject go = Instantiate(level02Src, new Vector3(0, PlayerController.Instance.transform.position.y + 16, 0), Quaternion.identity);
        Building building = go.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(building);
    }

    public override void SpawnSecondSpecial()
    {
        GameObject go = Instantiate(type02Src, new Vector3(0, PlayerController.Instance.transform.position.y + 16, 0), Quaternion.identity);
        Building building = go.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(building);
    }
    public override void SpawnThirdNormal()
    {
        GameObject go = Instantiate(level03Src, new Vector3(0, PlayerController.Instance.transform.position.y + 16, 0), Quaternion.identity);
        Building building = go.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(building);
    }

    public override void SpawnThirdSpecial()
    {
        GameObject go = Instantiate(type03Src, new Vector3(0, PlayerController.Instance.transform.position.y + 16, 0), Quaternion.identity);
        Building building = go.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(building);
    }
    /// <summary>
    /// The boss uses the same offset of 16 above the player as the ordinary buildings.
    /// </summary>
    public override void SpawnBoss()
    {
        GameObject go = Instantiate(bossSrc, new Vector3(0, PlayerController.Instance.transform.position.y + 16, 0), Quaternion.identity);
        Building building = go.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(building);
    }
}
