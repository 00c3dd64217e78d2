/*
 * Breaking calls StageSkyInfo's BossParticle at this position with 22. Breaking and hits each play
 * one fixed sound.
 */
using UnityEngine;

public class EagleEffect : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        StageSkyInfo.Instance.BossParticle(transform.position, 22);
    }

    public override void BrokenSound()
    {
        AudioManager.Instance.PlaySFX("slime_break");
    }

    public override void HitSound()
    {
        AudioManager.Instance.PlaySFX("forest_mushroom_hit");
    }
}
