using UnityEngine;

/// <summary>
/// Breaking calls StageSkyInfo's Cloud01Particle at this position with 14. Breaking and hits each
/// play one fixed sound.
/// </summary>
public class CloudEffect : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        StageSkyInfo.Instance.Cloud01Particle(transform.position, 14);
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
