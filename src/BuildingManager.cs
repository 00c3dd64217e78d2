using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns the selected stage's buildings one at a time: the next when none is left, in the order
/// of StageInfo's hooks, then again from the first.
/// </summary>
public class BuildingManager : MonoBehaviour
{
    public static BuildingManager Instance;

    [HideInInspector]
    public StageInfo selectStageInfo;
    private readonly List<Building> buildings = new List<Building>();
    private int spawnIndex;

    private void Awake()
    {
        Instance = this;
    }

    public void AddBuilding(Building building)
    {
        buildings.Add(building);
    }

    private void Update()
    {
        buildings.RemoveAll(b => b == null);
        if (buildings.Count > 0)
            return;
        StageInfo s = selectStageInfo;
        System.Action[] hooks =
        {
            s.SpawnFirstNormal, s.SpawnFirstSpecial, s.SpawnSecondNormal, s.SpawnSecondSpecial,
            s.SpawnThirdNormal, s.SpawnThirdSpecial, s.SpawnBoss
        };
        hooks[spawnIndex++ % hooks.Length]();
    }
}
