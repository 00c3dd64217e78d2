/*
 * Keeps a vine's collider off until EnableCollider, then turns one trigger contact into a player
 * hit, a blood-screen effect and a camera shake.
 */
using UnityEngine;

public class Vine : MonoBehaviour {
    [SerializeField]
    private Collider2D col;
    private void Awake()
    {
        // Starts disabled so the vine hits nothing until EnableCollider is called.
        if (col)
            col.enabled = false;
    }
    public void EnableCollider()
    {
        if (col)
            col.enabled = true;
    }
    public void DisableCollider()
    {
        if (col)
            col.enabled = false;
    }
    public void ParticlePlay()
    {
        float scale = 1;
        // A parent y scale of 2 or more keeps full particle scale, while 1.5 gives 0.5; a parent
        // transform is required.
        if (transform.parent.localScale.y >= 2)
        {
            scale = 1;

        }
        else
        {
            scale = 0.5f;
        }
        StageForestInfo.Instance.VineParticle(transform.position, transform.up,scale);
    }
    /// <summary>
    /// The parameter shadows the field, so this.col refers to the vine's own collider; any entering
    /// collider counts.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        UIGameManager.Instance.HitCharacter();
        UIGameManager.Instance.HitBloodScreen();

        GameManager.Instance.ShakeRotateCamera(2.5f, 0.4f);
        // Turning the collider off after the first contact limits each enable to one hit.
        if (this.col)
            this.col.enabled = false;
    }
}
