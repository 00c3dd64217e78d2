/*
 * Provides one stage's spawnable prefabs and break particles to the shared game code. Unlike the
 * other stage classes in this document, it selects itself in BuildingManager from Awake, while
 * OnEnable only applies bgColor to the main camera. Spawn overrides create an object 16 units
 * above the player and register its Building with BuildingManager. Most particle helpers defer to
 * GameManager.Instance.BrokenEffect, whereas VineParticle positions and emits its own system
 * directly.
 */
using UnityEngine;

public class StageForestInfo : StageInfo
{
	/// <summary>
	/// Assigned in Awake; it is null before that and refers to the last instance that awoke if more
	/// than one exists.
	/// </summary>
	public static StageForestInfo Instance;

	[Header("ParticleSystems")]
	[SerializeField]
	private ParticleSystem woodParticle;

	[SerializeField]
	private ParticleSystem woodParticle2;

	[SerializeField]
	private ParticleSystem woodParticle3;

	[SerializeField]
	private ParticleSystem mushroomParticle;

	[SerializeField]
	private ParticleSystem ironMushroomParticle;

	[SerializeField]
	private ParticleSystem slimeBigParticle;

	[SerializeField]
	private ParticleSystem slimeSmallParticle;

	[SerializeField]
	private ParticleSystem flowerParticle;

	[SerializeField]
	private ParticleSystem flowerBigParticle;

	[SerializeField]
	private ParticleSystem flowerBossParticle;

	[SerializeField]
	private ParticleSystem vineLeafEffectParticle;

	[Header("buildings")]
	[SerializeField]
	private GameObject woodBuildingSrc;

	[SerializeField]
	private GameObject wood2BuildingSrc;

	[SerializeField]
	private GameObject wood3BuildingSrc;

	[SerializeField]
	private GameObject mushroomSrc;

	[SerializeField]
	private GameObject slimeSrc;

	[SerializeField]
	private GameObject flowerSrc;

	[SerializeField]
	private GameObject bossRoseSrc;

	/// <summary>
	/// Because selection happens here, it occurs once per object lifetime: disabling and
	/// re-enabling this object does not reselect it, so another stage that selected itself on
	/// enable stays selected. BuildingManager.Instance must already be set when this Awake runs.
	/// </summary>
	private void Awake()
	{
		Instance = this;
		BuildingManager.Instance.selectStageInfo = this;
	}

	/// <summary>
	/// Reapplies the background colour on each enable, which needs a camera tagged MainCamera.
	/// </summary>
	private void OnEnable()
	{
		Camera.main.backgroundColor = bgColor;
	}

	/// <summary>
	/// Default burst sizes vary by kind here: 22 for wood and boss, 6 for mushrooms, 8 for the
	/// small flower, 14 for slimes and the big flower.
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
	/// Reuses one shared particle system by moving it, so each call overwrites the previous call's
	/// position, direction and scale, e.g. scale 2 sets localScale to (2, 2, 2) and pos becomes the
	/// new emission point.
	/// </summary>
	public void VineParticle(Vector3 pos, Vector3 forward, float scale = 1f)
	{
		vineLeafEffectParticle.transform.position = pos;
		vineLeafEffectParticle.transform.forward = forward;
		vineLeafEffectParticle.transform.localScale = Vector3.one * scale;
		// Emits a fixed 21 particles regardless of scale, bypassing GameManager.
		vineLeafEffectParticle.Emit(21);
	}

	public override void SpawnFirstNormal()
	{
		// Spawn point is (0, player y + 16, 0) with identity rotation, e.g. player at y = 10 gives
		// (0, 26, 0); all seven hooks here share it.
		GameObject obj = Object.Instantiate(woodBuildingSrc, new Vector3(0f, PlayerController.Instance.transform.position.y + 16f, 0f), Quaternion.identity);
		// The prefab must carry a Building on its root; otherwise GetComponent returns null and
		// that is what AddBuilding receives.
		Building component = obj.GetComponent<Building>();
		BuildingManager.Instance.AddBuilding(component);
	}

	public override void SpawnFirstSpecial()
	{
		// Tier pairing: woodBuildingSrc with mushroomSrc, wood2BuildingSrc with slimeSrc,
		// wood3BuildingSrc with flowerSrc, and bossRoseSrc for the boss.
		GameObject obj = Object.Instantiate(mushroomSrc, new Vector3(0f, PlayerController.Instance.transform.position.y + 16f, 0f), Quaternion.identity);
		Building component = obj.GetComponent<Building>();
		BuildingManager.Instance.AddBuilding(component);
	}

	public override void SpawnSecondNormal()
	{
		GameObject obj = Object.Instantiate(wood2BuildingSrc, new Vector3(0f, PlayerController.Instance.transform.position.y + 16f, 0f), Quaternion.identity);
		Building component = obj.GetComponent<Building>();
		BuildingManager.Instance.AddBuilding(component);
	}

	public override void SpawnSecondSpecial()
	{
		GameObject obj = Object.Instantiate(slimeSrc, new Vector3(0f, PlayerController.Instance.transform.position.y + 16f, 0f), Quaternion.identity);
		Building component = obj.GetComponent<Building>();
		BuildingManager.Instance.AddBuilding(component);
	}

	public override void SpawnThirdNormal()
	{
		GameObject obj = Object.Instantiate(wood3BuildingSrc, new Vector3(0f, PlayerController.Instance.transform.position.y + 16f, 0f), Quaternion.identity);
		Building component = obj.GetComponent<Building>();
		BuildingManager.Instance.AddBuilding(component);
	}

	public override void SpawnThirdSpecial()
	{
		GameObject obj = Object.Instantiate(flowerSrc, new Vector3(0f, PlayerController.Instance.transform.position.y + 16f, 0f), Quaternion.identity);
		Building component = obj.GetComponent<Building>();
		BuildingManager.Instance.AddBuilding(component);
	}

	public override void SpawnBoss()
	{
		GameObject obj = Object.Instantiate(bossRoseSrc, new Vector3(0f, PlayerController.Instance.transform.position.y + 16f, 0f), Quaternion.identity);
		Building component = obj.GetComponent<Building>();
		BuildingManager.Instance.AddBuilding(component);
	}
}
