/*
 * Spawns hit effects for a four-step attack sequence, scaled by the player's weapon class, and
 * adds a dragon strike with camera shake and sound when the weapon is in dragon mode. Start
 * launches a coroutine that reads the weapon class once and stores a scale in ratio. Each public
 * AttackEffect method then spawns one effect through EffectGen. Steps 1 and 3 use the left dragon,
 * and steps 2 and 4 use the right dragon.
 */
using UnityEngine;
using System.Collections;
using DragonBones;

public class HeroAttackSync : MonoBehaviour
{
    [SerializeField]
    private GameObject attack01Src;
    [SerializeField]
    private GameObject attack02Src;
    [SerializeField]
    private GameObject attack03Src;
    [SerializeField]
    private GameObject attack04Src;

    [SerializeField]
    private GameObject dragonEffect;

    /// <summary>
    /// Uniform scale for spawned attack effects; it stays 1.0 if no player exists or the class
    /// matches no case.
    /// </summary>
    float ratio = 1.0f;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(StartNext());
        
    }

    private IEnumerator StartNext()
    {
        // The weapon is read one frame after Start; if PlayerController.Instance is still null
        // then, ratio keeps its default.
        yield return null;
        if(PlayerController.Instance == null)
        {
            yield break;
        }
        // Higher classes give larger effects: an S weapon makes each effect 1.8 times its prefab
        // size, a C weapon leaves it unchanged.
        switch (PlayerController.Instance.myWeapon.weaponData.baseData.weaponClass)
        {
            case EObjectClass.C:
                ratio = 1.0f;
                break;
            case EObjectClass.B:
                ratio = 1.2f;
                break;
            case EObjectClass.A:
                ratio = 1.5f;
                break;
            case EObjectClass.S:
                ratio = 1.8f;
                break;
        }

    }

    public void AttackEffect01()
    {
        EffectGen(attack01Src);
        LeftDragon();
    }
    public void AttackEffect02()
    {
        EffectGen(attack02Src);
        RightDragon();
    }
    public void AttackEffect03()
    {
        EffectGen(attack03Src);
        LeftDragon();
    }
    public void AttackEffect04()
    {
        EffectGen(attack04Src);
        RightDragon();
    }

    void EffectGen(GameObject src)
    {
        if(src != null)
        {
            // Effects spawn 0.3 units above this object and are parented to it, so they follow it
            // as it moves; an unassigned slot is skipped.
            GameObject newEffect = Instantiate(src, transform.position + new Vector3(0.0f, 0.3f, 0.0f), Quaternion.identity, transform);
            newEffect.transform.localScale = Vector3.one * ratio;

        }
    }

    void LeftDragon()
    {
        // IsDragonMode is read on every call, so a change of weapon state applies from the next
        // attack.
        if (PlayerController.Instance.myWeapon.IsDragonMode)
        {
            GameManager.Instance.ShakePositionCamera(0.3f, 0.8f);
            // Placed above and to the left of the hero with random jitter, unparented so it stays
            // in world space, and tilted -145 degrees on Z.
            GameObject newEffect = Instantiate(dragonEffect, transform.position + new Vector3(-0.7f, 6.34f, 0.0f) + new Vector3(Random.Range(-0.3f, 0.3f), Random.Range(0.0f, 0.8f), 0.0f), Quaternion.identity);
            newEffect.transform.localScale = Vector3.one;
            newEffect.transform.localRotation = Quaternion.Euler(0.0f, 0.0f,-145.0f);
            AudioManager.Instance.PlaySFX("tiger");
        }
    }

    void RightDragon()
    {
        if (PlayerController.Instance.myWeapon.IsDragonMode)
        {
            GameManager.Instance.ShakePositionCamera(0.3f, 0.8f);
            GameObject newEffect = Instantiate(dragonEffect, transform.position + new Vector3(0.7f, 6.34f, 0.0f) + new Vector3(Random.Range(-0.3f, 0.3f), Random.Range(0.0f, 0.7f), 0.0f), Quaternion.identity);
            newEffect.transform.localScale = Vector3.one;
            // Mirrors the left dragon: offset to the right and turned 180 degrees around Y so it
            // faces the other way.
            newEffect.transform.localRotation = Quaternion.Euler(0.0f, 180.0f, -145.0f);
            AudioManager.Instance.PlaySFX("tiger");
        }
    }





}
