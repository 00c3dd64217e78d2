/// <summary>
/// Gives a desert floor piece the second scorpion particle plus slime break and mushroom hit
/// sounds.
/// </summary>
public class Scorpion2Effect : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        // There is no presence check here, so desert stage info must exist.
        StageDesertInfo.Instance.Scorpion02Particle(transform.position, 14);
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
