/// <summary>
/// Gives a steampunk floor piece the second Type01 break particle plus wood break and hit sounds,
/// when stage info exists.
/// </summary>
public class Clock2Effect : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        if (StageSteamPunkInfo.Instance)
            StageSteamPunkInfo.Instance.Type01Particle2(transform.position, 14);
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
