using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The hit area of an attack effect, on its trigger: damages each building it starts to overlap,
/// once, and the effect goes after its lifetime.
/// </summary>
public class AttackHit : MonoBehaviour
{
    [SerializeField]
    private int damage;
    [SerializeField]
    private float lifetime;
    private readonly List<Building> hitBuildings = new List<Building>();

    private void Start()
    {
        Destroy(gameObject, lifetime);
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        Building building = col.GetComponent<Building>();
        if (building == null || hitBuildings.Contains(building))
            return;
        hitBuildings.Add(building);
        building.Hit(damage);
    }
}
