/// <summary>
/// Gives the steampunk boss piece its boss particle, passing 22 where regular pieces pass 14, plus
/// wood break, wood hit and building landing sounds.
/// </summary>
public class TrainEffect :FloorBreakEffect
{
    public override void BrokenEffect()
    {
        if (StageSteamPunkInfo.Instance)
            StageSteamPunkInfo.Instance.BossParticle(transform.position, 22);
    }

    public override void BrokenSound()
    {
        AudioManager.Instance.PlaySFX("wood_break1");
    }

    public override void HitSound()
    {
        AudioManager.Instance.PlaySFX("wood_hit1");
    }

    public override void OnGroundSound()
    {
        AudioManager.Instance.PlaySFX("building_down");
    }
}
