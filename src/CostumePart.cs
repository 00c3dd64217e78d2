/*
 * Sets the sprite of one SpriteRenderer; Awake replaces any renderer assigned in the Inspector
 * with the one on this GameObject.
 */
using UnityEngine;

public class CostumePart : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer mySpriteRenderer;

    private void Awake()
    {
        mySpriteRenderer = GetComponent<SpriteRenderer>();
    }

    public void SetCostume(Sprite sprite)
    {
        mySpriteRenderer.sprite = sprite;
    }
}
