/// <summary>
/// Gives the desert boss piece its boss particle, passing 22 where regular pieces pass 14, plus
/// slime break, mushroom hit and building landing sounds.
/// </summary>
public class SphinxEffect : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        if(StageDesertInfo.Instance)
            StageDesertInfo.Instance.BossParticle(transform.position, 22);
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
