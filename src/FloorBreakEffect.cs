using UnityEngine;

/// <summary>
/// Base of a floor's effects; a building calls these on a hit, a break and a landing.
/// </summary>
public class FloorBreakEffect : MonoBehaviour
{
    public virtual void BrokenEffect() { }

    public virtual void BrokenSound() { }

    public virtual void HitSound() { }

    public virtual void OnGroundSound() { }
}
