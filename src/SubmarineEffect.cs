/*
 * Breaking calls StageDeepSeatInfo's BossParticle at this object's position with 22. Breaking and
 * hits each play one fixed sound.
 */
using UnityEngine;

public class SubmarineEffect : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        StageDeepSeatInfo.Instance.BossParticle(transform.position, 22);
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
