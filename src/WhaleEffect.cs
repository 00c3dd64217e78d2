/*
 * Breaking calls StageDeepSeatInfo's Whale01Particle at this object's position with 14. Breaking
 * and hits each play one fixed sound.
 */
using UnityEngine;

public class WhaleEffect : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        StageDeepSeatInfo.Instance.Whale01Particle(transform.position, 14);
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
