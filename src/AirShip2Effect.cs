/// <summary>
/// Gives a steampunk floor piece the second Type03 break particle and its wood break, wood hit and
/// building landing sounds through the FloorBreakEffect hooks.
/// </summary>
public class AirShip2Effect : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        // No particle is spawned when no steampunk stage info exists.
        if (StageSteamPunkInfo.Instance)
            StageSteamPunkInfo.Instance.Type03Particle2(transform.position, 14);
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
