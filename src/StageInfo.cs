/*
 * Base stage component supplying a white default background colour and seven empty spawn hooks
 * that stage subclasses override.
 */
using UnityEngine;

public class StageInfo : MonoBehaviour
{
	public Color bgColor = Color.white;

	public virtual void SpawnFirstNormal()
	{
	}

	public virtual void SpawnFirstSpecial()
	{
	}

	public virtual void SpawnSecondNormal()
	{
	}

	public virtual void SpawnSecondSpecial()
	{
	}

	public virtual void SpawnThirdNormal()
	{
	}

	public virtual void SpawnThirdSpecial()
	{
	}

	public virtual void SpawnBoss()
	{
	}
}
