/// <summary>
/// Gives a desert floor piece the cobra break particle, skipped when no desert stage info exists,
/// plus slime break, mushroom hit and building landing sounds.
/// </summary>
public class CobraEffect : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        if(StageDesertInfo.Instance)
            StageDesertInfo.Instance.Cobra01Particle(transform.position, 14);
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
