/// <summary>
/// Gives a desert floor piece the first scorpion particle plus slime break and mushroom hit sounds.
/// </summary>
public class ScorpionEffect : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        // There is no presence check here, so desert stage info must exist.
        StageDesertInfo.Instance.Scorpion01Particle(transform.position, 14);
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
