/*
 * Breaking calls StageDeepSeatInfo's Fish01Particle at this position, but only when that instance
 * exists. Breaking and landing play fixed sounds, and each hit picks one of three wood sounds.
 */
using UnityEngine;

public class FishEffect : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        if (StageDeepSeatInfo.Instance)
        StageDeepSeatInfo.Instance.Fish01Particle(transform.position, 14);
    }

    public override void BrokenSound()
    {
        AudioManager.Instance.PlaySFX("wood_break1");
    }

    public override void HitSound()
    {
        // Random.Range with int bounds excludes the max, so it returns 0, 1 or 2, and each hit
        // sound has an equal chance.
        switch (UnityEngine.Random.Range(0, 3))
        {
            case 0:
                AudioManager.Instance.PlaySFX("wood_hit1");
                break;
            case 1:
                AudioManager.Instance.PlaySFX("wood_hit2");
                break;
            case 2:
                AudioManager.Instance.PlaySFX("wood_hit3");
                break;
        }
    }

    public override void OnGroundSound()
    {
        AudioManager.Instance.PlaySFX("building_down");
    }
}
