/*
 * Breaking calls StageForestInfo's WoodParticle2 at this position with 22, but only when that
 * instance exists. Breaking, hits and landing each play one fixed sound.
 */
using UnityEngine;

public class WoodEffect2 : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        if (StageForestInfo.Instance)
            StageForestInfo.Instance.WoodParticle2(transform.position, 22);
    }

    public override void BrokenSound()
    {
        AudioManager.Instance.PlaySFX("wood_break1");
    }

    public override void HitSound()
    {
        AudioManager.Instance.PlaySFX("wood_hit1");
    }

    public override void OnGroundSound()
    {
        AudioManager.Instance.PlaySFX("building_down");
    }
}
