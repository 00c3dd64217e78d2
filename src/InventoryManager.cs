/*
 * Weapon data types and a weapon lookup: the first InventoryManager to wake becomes Instance and
 * survives scene loads while later ones destroy themselves, and GetWeaponData returns the first
 * listed weapon with the key, or null when none has it.
 */
using System.Collections.Generic;
using UnityEngine;

public enum EObjectClass { C, B, A, S }

[System.Serializable]
public class WeaponBaseData
{
    public EObjectClass weaponClass;
    public bool isDragon;
}

[System.Serializable]
public class MyWeaponData
{
    public int key;
    public WeaponBaseData baseData;
}

[System.Serializable]
public class InventoryData
{
    public int selectWeaponKey;
}

public class InventoryManager : MonoBehaviour
{
    public static InventoryManager Instance;

    public InventoryData myData = new InventoryData();
    [SerializeField]
    private List<MyWeaponData> weaponList;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public MyWeaponData GetWeaponData(int key)
    {
        return weaponList.Find(w => w.key == key);
    }
}
