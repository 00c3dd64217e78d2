/*
 * Gives one stage its break effects and its spawnable prefabs. When enabled it becomes
 * BuildingManager's selected stage and recolours the main camera background with bgColor. Each
 * spawn hook places a prefab 16 units above the player and registers its Building with
 * BuildingManager. Particle methods forward a stored ParticleSystem, position and count to
 * GameManager.Instance.BrokenEffect.
 */
using UnityEngine;

public class StageSkyInfo : StageInfo
{
	/// <summary>
	/// Filled in Awake; null until then and, with several instances, the last one to awake.
	/// </summary>
	public static StageSkyInfo Instance;

	[Header("ParticleSystems")]
	[SerializeField]
	private ParticleSystem bird01;

	[SerializeField]
	private ParticleSystem bird02;

	[SerializeField]
	private ParticleSystem wingSlime01;

	[SerializeField]
	private ParticleSystem wingSlime02;

	[SerializeField]
	private ParticleSystem rocket01;

	[SerializeField]
	private ParticleSystem rocket02;

	[SerializeField]
	private ParticleSystem cloud01;

	[SerializeField]
	private ParticleSystem cloud02;

	[SerializeField]
	private ParticleSystem cloud03;

	[SerializeField]
	private ParticleSystem boss;

	[Header("buildings")]
	[SerializeField]
	private GameObject cloud01Src;

	[SerializeField]
	private GameObject cloud02Src;

	[SerializeField]
	private GameObject cloud03Src;

	[SerializeField]
	private GameObject birdSrc;

	[SerializeField]
	private GameObject wingSlimeSrc;

	[SerializeField]
	private GameObject rocketSrc;

	[SerializeField]
	private GameObject bossSrc;

	private void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Runs on each enable, so reactivating this object reselects it and resets the colour;
	/// BuildingManager.Instance and a MainCamera-tagged camera must exist by then.
	/// </summary>
	private void OnEnable()
	{
		BuildingManager.Instance.selectStageInfo = this;
		Camera.main.backgroundColor = bgColor;
	}

	/// <summary>
	/// Non-boss helpers here default to 14 particles; a caller's count is forwarded without change.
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
	/// Boss gets a larger default of 22 particles.
	/// </summary>
	public void BossParticle(Vector3 pos, int emitCount = 22)
	{
		GameManager.Instance.BrokenEffect(boss, pos, emitCount);
	}

	public override void SpawnFirstNormal()
	{
		// Creates the object unrotated at x = 0, z = 0, 16 units above the player, e.g. a player
		// at y = -3 gives (0, 13, 0); the other hooks follow the same rule.
		GameObject obj = Object.Instantiate(cloud01Src, new Vector3(0f, PlayerController.Instance.transform.position.y + 16f, 0f), Quaternion.identity);
		// A prefab without a root Building makes GetComponent return null, which is then handed to
		// AddBuilding.
		Building component = obj.GetComponent<Building>();
		BuildingManager.Instance.AddBuilding(component);
	}

	public override void SpawnFirstSpecial()
	{
		// Tier pairing: cloud01Src with birdSrc, cloud02Src with wingSlimeSrc, cloud03Src with
		// rocketSrc, then bossSrc.
		GameObject obj = Object.Instantiate(birdSrc, new Vector3(0f, PlayerController.Instance.transform.position.y + 16f, 0f), Quaternion.identity);
		Building component = obj.GetComponent<Building>();
		BuildingManager.Instance.AddBuilding(component);
	}

	public override void SpawnSecondNormal()
	{
		GameObject obj = Object.Instantiate(cloud02Src, new Vector3(0f, PlayerController.Instance.transform.position.y + 16f, 0f), Quaternion.identity);
		Building component = obj.GetComponent<Building>();
		BuildingManager.Instance.AddBuilding(component);
	}

	public override void SpawnSecondSpecial()
	{
		GameObject obj = Object.Instantiate(wingSlimeSrc, new Vector3(0f, PlayerController.Instance.transform.position.y + 16f, 0f), Quaternion.identity);
		Building component = obj.GetComponent<Building>();
		BuildingManager.Instance.AddBuilding(component);
	}

	public override void SpawnThirdNormal()
	{
		GameObject obj = Object.Instantiate(cloud03Src, new Vector3(0f, PlayerController.Instance.transform.position.y + 16f, 0f), Quaternion.identity);
		Building component = obj.GetComponent<Building>();
		BuildingManager.Instance.AddBuilding(component);
	}

	public override void SpawnThirdSpecial()
	{
		GameObject obj = Object.Instantiate(rocketSrc, new Vector3(0f, PlayerController.Instance.transform.position.y + 16f, 0f), Quaternion.identity);
		Building component = obj.GetComponent<Building>();
		BuildingManager.Instance.AddBuilding(component);
	}

	public override void SpawnBoss()
	{
		GameObject obj = Object.Instantiate(bossSrc, new Vector3(0f, PlayerController.Instance.transform.position.y + 16f, 0f), Quaternion.identity);
		Building component = obj.GetComponent<Building>();
		BuildingManager.Instance.AddBuilding(component);
	}
}
