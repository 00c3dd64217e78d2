/// <summary>
/// Gives a steampunk floor piece a Type01 break particle plus wood break and hit sounds, when stage
/// info exists.
/// </summary>
public class Clock1Effect : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        if (StageSteamPunkInfo.Instance)
            StageSteamPunkInfo.Instance.Type01Particle(transform.position, 14);
    }

    public override void BrokenSound()
    {
        AudioManager.Instance.PlaySFX("wood_break1");
    }

    public override void HitSound()
    {
        AudioManager.Instance.PlaySFX("wood_hit1");
    }
}
