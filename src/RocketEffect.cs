/*
 * Breaking calls StageSkyInfo's Rocket01Particle at this position with 14. Breaking and hits each
 * play one fixed sound.
 */
using UnityEngine;

public class RocketEffect : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        StageSkyInfo.Instance.Rocket01Particle(transform.position, 14);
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
