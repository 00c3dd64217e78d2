using UnityEngine;

/// <summary>
/// One storey of a building, with its FloorBreakEffect on the same object.
/// </summary>
public class Floor : MonoBehaviour
{
    [SerializeField]
    private int hp = 1;
    [HideInInspector]
    public BigInteger maxHp;
    [HideInInspector]
    public BigInteger nowHp;
    [HideInInspector]
    public SpriteRenderer[] spriteRenderer;
    [HideInInspector]
    public FloorBreakEffect breakEffect;

    private void Awake()
    {
        maxHp = nowHp = hp;
        spriteRenderer = GetComponentsInChildren<SpriteRenderer>();
        breakEffect = GetComponent<FloorBreakEffect>();
    }
}
