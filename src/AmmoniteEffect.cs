/*
 * Breaking calls StageDesertInfo's Ammo01Particle at this object's position with 14, and breaking
 * and hits each play one fixed sound.
 */
using UnityEngine;

public class AmmoniteEffect : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        StageDesertInfo.Instance.Ammo01Particle(transform.position, 14);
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
