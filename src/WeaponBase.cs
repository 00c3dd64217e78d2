/*
 * Keeps the weapon data set by SetWeaponBaseData, which must run before IsDragonMode reads its
 * isDragon flag.
 */
using UnityEngine;

public class WeaponBase : MonoBehaviour
{
    public MyWeaponData weaponData { get; private set; }

    public bool IsDragonMode
    {
        get
        {
            return weaponData.baseData.isDragon;
        }
    }

    public void SetWeaponBaseData(MyWeaponData data)
    {
        weaponData = data;
    }
}
