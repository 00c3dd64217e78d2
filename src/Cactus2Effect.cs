using UnityEngine;

/// <summary>
/// Break and hit effects for a desert cactus block.
/// </summary>
public class Cactus2Effect : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        // There is no null check, so desert stage info must exist when this breaks.
        StageDesertInfo.Instance.Cactus02Particle(transform.position, 14);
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
