/*
 * Holds one stage's prefabs and break effects. Enabling it selects it in BuildingManager and sets
 * the main camera background from bgColor. Spawn overrides create the stage's objects 16 units
 * above the player and register their Building components. Particle helpers pass a chosen
 * ParticleSystem with position and count to GameManager.Instance.BrokenEffect.
 */
using UnityEngine;

public class StageDesertInfo : StageInfo
{
	/// <summary>
	/// Static handle filled in Awake; with several instances alive it points at the most recently
	/// awakened one, and it is null before any has awoken.
	/// </summary>
	public static StageDesertInfo Instance;

	[Header("ParticleSystems")]
	[SerializeField]
	private ParticleSystem ammo01;

	[SerializeField]
	private ParticleSystem ammo02;

	[SerializeField]
	private ParticleSystem cobra01;

	[SerializeField]
	private ParticleSystem cobra02;

	[SerializeField]
	private ParticleSystem scorpion01;

	[SerializeField]
	private ParticleSystem scorpion02;

	[SerializeField]
	private ParticleSystem cactus01;

	[SerializeField]
	private ParticleSystem cactus02;

	[SerializeField]
	private ParticleSystem cactus03;

	[SerializeField]
	private ParticleSystem boss;

	[Header("buildings")]
	[SerializeField]
	private GameObject cactus01Src;

	[SerializeField]
	private GameObject cactus02Src;

	[SerializeField]
	private GameObject cactus03Src;

	[SerializeField]
	private GameObject ammoSrc;

	[SerializeField]
	private GameObject cobraSrc;

	[SerializeField]
	private GameObject scorpionSrc;

	[SerializeField]
	private GameObject bossSrc;

	private void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Selection happens in OnEnable rather than Awake, so toggling stage objects on and off
	/// switches the active stage each time; it depends on BuildingManager.Instance and Camera.main
	/// being non-null at that moment.
	/// </summary>
	private void OnEnable()
	{
		BuildingManager.Instance.selectStageInfo = this;
		Camera.main.backgroundColor = bgColor;
	}

	/// <summary>
	/// Defaults to 14 particles like every other non-boss helper in this class; callers may pass
	/// their own count, which is forwarded as is.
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
	/// Boss breaks get a larger default burst of 22 particles instead of 14.
	/// </summary>
	public void BossParticle(Vector3 pos, int emitCount = 22)
	{
		GameManager.Instance.BrokenEffect(boss, pos, emitCount);
	}

	public override void SpawnFirstNormal()
	{
		// New object appears at world x = 0, z = 0 and 16 units above the player's current y, e.g.
		// player at y = 40 gives (0, 56, 0), unrotated; the remaining hooks repeat this placement
		// with other prefabs.
		GameObject obj = Object.Instantiate(cactus01Src, new Vector3(0f, PlayerController.Instance.transform.position.y + 16f, 0f), Quaternion.identity);
		// Needs a Building on the prefab's root, since GetComponent returns null otherwise and
		// that value is what gets passed to AddBuilding.
		Building component = obj.GetComponent<Building>();
		BuildingManager.Instance.AddBuilding(component);
	}

	public override void SpawnFirstSpecial()
	{
		// Normal and special hooks per tier: cactus01Src with ammoSrc, cactus02Src with cobraSrc,
		// cactus03Src with scorpionSrc, then bossSrc.
		GameObject obj = Object.Instantiate(ammoSrc, new Vector3(0f, PlayerController.Instance.transform.position.y + 16f, 0f), Quaternion.identity);
		Building component = obj.GetComponent<Building>();
		BuildingManager.Instance.AddBuilding(component);
	}

	public override void SpawnSecondNormal()
	{
		GameObject obj = Object.Instantiate(cactus02Src, new Vector3(0f, PlayerController.Instance.transform.position.y + 16f, 0f), Quaternion.identity);
		Building component = obj.GetComponent<Building>();
		BuildingManager.Instance.AddBuilding(component);
	}

	public override void SpawnSecondSpecial()
	{
		GameObject obj = Object.Instantiate(cobraSrc, new Vector3(0f, PlayerController.Instance.transform.position.y + 16f, 0f), Quaternion.identity);
		Building component = obj.GetComponent<Building>();
		BuildingManager.Instance.AddBuilding(component);
	}

	public override void SpawnThirdNormal()
	{
		GameObject obj = Object.Instantiate(cactus03Src, new Vector3(0f, PlayerController.Instance.transform.position.y + 16f, 0f), Quaternion.identity);
		Building component = obj.GetComponent<Building>();
		BuildingManager.Instance.AddBuilding(component);
	}

	public override void SpawnThirdSpecial()
	{
		GameObject obj = Object.Instantiate(scorpionSrc, new Vector3(0f, PlayerController.Instance.transform.position.y + 16f, 0f), Quaternion.identity);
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
