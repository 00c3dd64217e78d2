/*
 * Spawns the weapon prefab under this object once in Awake, and on every enable loads the selected
 * weapon's data from InventoryManager into the spawned WeaponBase.
 */
using UnityEngine;

public class CharacterWeapon : MonoBehaviour
{
    [SerializeField]
    private GameObject weaponObjSrc;

    private WeaponBase weaponBase;

    private void Awake()
    {
        // The local transform is reset so the weapon sits on this holder's pivot at unit scale.
        GameObject instanceObj = Object.Instantiate(weaponObjSrc, transform);
        instanceObj.transform.localPosition = Vector3.zero;
        instanceObj.transform.localRotation = Quaternion.identity;
        instanceObj.transform.localScale = Vector3.one;
        weaponBase = instanceObj.GetComponent<WeaponBase>();
    }

    private void OnEnable()
    {
        ReFresh();
    }

    public void ReFresh()
    {
        MyWeaponData data = InventoryManager.Instance.GetWeaponData(InventoryManager.Instance.myData.selectWeaponKey);

        weaponBase.SetWeaponBaseData(data);
    }



}
