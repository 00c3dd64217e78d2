using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public static PlayerController Instance;

    [HideInInspector]
    public int jumpGauge;
    public int jumpMaxGauge;
    [HideInInspector]
    public WeaponBase myWeapon;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        // CharacterWeapon spawns the weapon in its Awake, so it is found here.
        myWeapon = GetComponentInChildren<WeaponBase>();
    }
}
