/*
 * Supplies one stage's content to shared spawning and effect code. On enable it makes itself the
 * stage BuildingManager uses and paints the main camera background with the inherited bgColor.
 * Each of the seven StageInfo spawn hooks instantiates one of its own prefabs above the player and
 * registers that object's Building with BuildingManager. The public particle methods hand a stored
 * ParticleSystem, a position and a count to GameManager.Instance.BrokenEffect.
 */
using UnityEngine;

public class StageDeepSeatInfo : StageInfo
{
	/// <summary>
	/// Set in Awake, so it holds whichever component of this type awoke last; like any static
	/// reference field it is null until then.
	/// </summary>
	public static StageDeepSeatInfo Instance;

	[Header("ParticleSystems")]
	[SerializeField]
	private ParticleSystem fugu01;

	[SerializeField]
	private ParticleSystem fugu02;

	[SerializeField]
	private ParticleSystem fish01;

	[SerializeField]
	private ParticleSystem fish02;

	[SerializeField]
	private ParticleSystem fish03;

	[SerializeField]
	private ParticleSystem whale01;

	[SerializeField]
	private ParticleSystem whale02;

	[SerializeField]
	private ParticleSystem squid01;

	[SerializeField]
	private ParticleSystem squid02;

	[SerializeField]
	private ParticleSystem boss;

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

	private void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Runs on every enable, not once, so re-enabling this object selects this stage again and
	/// reapplies its colour; BuildingManager.Instance and a camera tagged MainCamera must already
	/// exist here.
	/// </summary>
	private void OnEnable()
	{
		BuildingManager.Instance.selectStageInfo = this;
		Camera.main.backgroundColor = bgColor;
	}

	/// <summary>
	/// Every non-boss effect here defaults to 14 particles and BossParticle to 22; the count is
	/// passed on unchanged, so callers can override it with any value.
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

	public void BossParticle(Vector3 pos, int emitCount = 22)
	{
		GameManager.Instance.BrokenEffect(boss, pos, emitCount);
	}

	public override void SpawnFirstNormal()
	{
		// Keeps x and z at 0 and places the new object 16 units above the player with no rotation,
		// e.g. a player at y = 5 gets fish01Src at (0, 21, 0); every spawn hook below uses the
		// same offset.
		GameObject obj = Object.Instantiate(fish01Src, new Vector3(0f, PlayerController.Instance.transform.position.y + 16f, 0f), Quaternion.identity);
		// GetComponent yields null when the prefab has no Building, and that null is what would
		// reach AddBuilding, so each Src prefab needs a Building on its root object.
		Building component = obj.GetComponent<Building>();
		BuildingManager.Instance.AddBuilding(component);
	}

	public override void SpawnFirstSpecial()
	{
		// Tiers pair a normal prefab with a special one: fish01Src with fuguSrc, fish02Src with
		// squidSrc, fish03Src with whaleSrc, and bossSrc comes last.
		GameObject obj = Object.Instantiate(fuguSrc, new Vector3(0f, PlayerController.Instance.transform.position.y + 16f, 0f), Quaternion.identity);
		Building component = obj.GetComponent<Building>();
		BuildingManager.Instance.AddBuilding(component);
	}

	public override void SpawnSecondNormal()
	{
		GameObject obj = Object.Instantiate(fish02Src, new Vector3(0f, PlayerController.Instance.transform.position.y + 16f, 0f), Quaternion.identity);
		Building component = obj.GetComponent<Building>();
		BuildingManager.Instance.AddBuilding(component);
	}

	public override void SpawnSecondSpecial()
	{
		GameObject obj = Object.Instantiate(squidSrc, new Vector3(0f, PlayerController.Instance.transform.position.y + 16f, 0f), Quaternion.identity);
		Building component = obj.GetComponent<Building>();
		BuildingManager.Instance.AddBuilding(component);
	}

	public override void SpawnThirdNormal()
	{
		GameObject obj = Object.Instantiate(fish03Src, new Vector3(0f, PlayerController.Instance.transform.position.y + 16f, 0f), Quaternion.identity);
		Building component = obj.GetComponent<Building>();
		BuildingManager.Instance.AddBuilding(component);
	}

	public override void SpawnThirdSpecial()
	{
		GameObject obj = Object.Instantiate(whaleSrc, new Vector3(0f, PlayerController.Instance.transform.position.y + 16f, 0f), Quaternion.identity);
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
