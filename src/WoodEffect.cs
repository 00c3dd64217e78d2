/*
 * Breaking calls StageForestInfo's WoodParticle at this position with 22, but only when a forest
 * stage instance exists. Breaking and landing play fixed sounds, and each hit picks one of three
 * wood sounds.
 */
using UnityEngine;
using System;

public class WoodEffect : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        if (StageForestInfo.Instance)
            StageForestInfo.Instance.WoodParticle(transform.position, 22);
    }

    public override void BrokenSound()
    {
        AudioManager.Instance.PlaySFX("wood_break1");
    }

    public override void HitSound()
    {
        // The int overload of Random.Range excludes 3, so all three cases are reachable with equal
        // odds and no default case is needed.
        switch (UnityEngine.Random.Range(0, 3))
        {
            case 0:
                AudioManager.Instance.PlaySFX("wood_hit1");
                break;
            case 1:
                AudioManager.Instance.PlaySFX("wood_hit2");
                break;
            case 2:
                AudioManager.Instance.PlaySFX("wood_hit3");
                break;
        }
    }

    public override void OnGroundSound()
    {
        AudioManager.Instance.PlaySFX("building_down");
    }
}
