/*
 * Breaking calls StageSkyInfo's WingSlime01Particle at this position, but only when a sky stage
 * instance exists. Breaking, hits and landing each play one fixed sound.
 */
using UnityEngine;

public class WingSlimeEffect : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        if (StageSkyInfo.Instance)
            StageSkyInfo.Instance.WingSlime01Particle(transform.position, 14);
    }

    public override void BrokenSound()
    {
        AudioManager.Instance.PlaySFX("slime_break");
    }

    public override void HitSound()
    {
        AudioManager.Instance.PlaySFX("forest_mushroom_hit");
    }

    public override void OnGroundSound()
    {
        AudioManager.Instance.PlaySFX("building_down");
    }
}
