/*
 * Breaking calls StageSkyInfo's Bird02Particle at this position, but only when a sky stage
 * instance exists. Breaking, hits and landing each play one fixed sound.
 */
using UnityEngine;

public class Bird2Effect : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        if (StageSkyInfo.Instance)
        StageSkyInfo.Instance.Bird02Particle(transform.position, 14);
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
