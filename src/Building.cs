using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A falling building of floors: hits break its lowest floor first, it bounces back up off the
/// player and lands on the ground.
/// </summary>
public class Building : MonoBehaviour
{
    /// <summary>
    /// Its floors from the lowest up, gathered in Awake.
    /// </summary>
    [HideInInspector]
    public List<Floor> floorList;
    [HideInInspector]
    public Rigidbody2D rigidbody2D;
    public float limitVelocity = 5.0f;
    public float bouncePower = 10.0f;

    private void Awake()
    {
        rigidbody2D = GetComponent<Rigidbody2D>();
        floorList = new List<Floor>(GetComponentsInChildren<Floor>());
        floorList.Sort((a, b) => a.transform.position.y.CompareTo(b.transform.position.y));
    }

    private void FixedUpdate()
    {
        // Falling speed is capped as the player's is; a boss raises the cap to dive.
        if (rigidbody2D.velocity.y < -limitVelocity)
            rigidbody2D.velocity = Vector2.down * limitVelocity;
        Fixed_Update();
    }

    protected virtual void Fixed_Update() { }

    public virtual void AfterHit() { }

    public virtual void AfterBounce() { }

    protected virtual void BeforeDestroy() { }

    public void AllSetHp(int hp)
    {
        foreach (Floor floor in floorList)
            floor.nowHp = floor.maxHp = hp;
    }

    /// <summary>
    /// Called by the player's attack: damages the lowest floor, which breaks at 0 HP; the building
    /// is gone with its last floor.
    /// </summary>
    public void Hit(BigInteger damage)
    {
        if (floorList.Count == 0)
            return;
        Floor floor = floorList[0];
        floor.breakEffect.HitSound();
        floor.nowHp -= damage;
        if (floor.nowHp <= 0)
        {
            floor.breakEffect.BrokenEffect();
            floor.breakEffect.BrokenSound();
            floorList.RemoveAt(0);
            Destroy(floor.gameObject);
        }
        if (floorList.Count > 0)
        {
            AfterHit();
            return;
        }
        BeforeDestroy();
        Destroy(gameObject);
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        Character character = col.gameObject.GetComponent<Character>();
        if (character == null)
        {
            // Landed on the ground, or on anything but the player.
            if (floorList.Count > 0)
                floorList[0].breakEffect.OnGroundSound();
            return;
        }
        if (character.isShield)
            character.DownBounce();
        rigidbody2D.velocity = Vector2.up * bouncePower;
        AfterBounce();
    }

    // While the standing player's trigger is inside the building, it cannot jump.
    private void OnTriggerEnter2D(Collider2D col)
    {
        Character character = col.GetComponent<Character>();
        if (character != null)
            character.isCrossBuilding = true;
    }

    private void OnTriggerExit2D(Collider2D col)
    {
        Character character = col.GetComponent<Character>();
        if (character != null)
            character.isCrossBuilding = false;
    }
}
