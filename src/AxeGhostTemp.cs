/*
 * Switches off the assigned GhostSprites by clearing its isEnable flag when GhostOff is called.
 */
using UnityEngine;

public class AxeGhostTemp : MonoBehaviour
{
    [SerializeField]
    private GhostSprites ghostSprite;

    public void GhostOff()
    {
        ghostSprite.isEnable = false;
    }
}
