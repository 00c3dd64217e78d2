/*
 * Breaking calls StageForestInfo's WoodParticle3 at this position with 22, but only when a forest
 * stage instance exists. Breaking and landing play fixed sounds, and each hit picks one of three
 * wood sounds.
 */
using UnityEngine;

public class WoodEffect3 : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        if (StageForestInfo.Instance)
        {
            StageForestInfo.Instance.WoodParticle3(transform.position, 22);
        }
    }

    public override void BrokenSound()
    {
        AudioManager.Instance.PlaySFX("wood_break1");
    }

    public override void HitSound()
    {
        // The int Random.Range(0, 3) returns 0, 1 or 2 with equal odds. Each case returns instead
        // of breaking, which ends the method in the same way.
        switch (UnityEngine.Random.Range(0, 3))
        {
            case 0:
                AudioManager.Instance.PlaySFX("wood_hit1");
                return;

            case 1:
                AudioManager.Instance.PlaySFX("wood_hit2");
                return;

            case 2:
                AudioManager.Instance.PlaySFX("wood_hit3");
                return;
        }
    }

    public override void OnGroundSound()
    {
        AudioManager.Instance.PlaySFX("building_down");
    }
}
