/*
 * Spawns one of four effect prefabs assigned in the Inspector at this object's current position
 * with no rotation, with one public method per prefab.
 */
using UnityEngine;

public class EffectController : MonoBehaviour
{
    [SerializeField]
    private GameObject idleAttackEffectObj;
    [SerializeField]
    private GameObject attack01EffectObj;
    [SerializeField]
    private GameObject attack02EffectObj;
    [SerializeField]
    private GameObject attack03EffectObj;

    public void IdleAttackEffect()
    {
        // The spawned effect has no parent, so it stays where it appeared when this object moves.
        Object.Instantiate(idleAttackEffectObj, transform.position, Quaternion.identity);
    }

    public void Attack01Effect()
    {
        Object.Instantiate(attack01EffectObj, transform.position, Quaternion.identity);
    }

    public void Attack02Effect()
    {
        Object.Instantiate(attack02EffectObj, transform.position, Quaternion.identity);
    }

    public void Attack03Effect()
    {
        Object.Instantiate(attack03EffectObj, transform.position, Quaternion.identity);
    }

}
