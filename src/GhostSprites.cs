/*
 * Makes fading afterimages: while isEnable holds, Update sums frame time and, once interval is
 * reached, spawns an unparented copy of the current sprite, colour and pose, then fades its alpha
 * to zero over fadeTime and destroys it.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// While isEnable, leaves a copy of the sprite every interval that fades out over fadeTime.
/// </summary>
public class GhostSprites : MonoBehaviour
{
    public bool isEnable;
    [SerializeField]
    private float interval = 0.05f;
    [SerializeField]
    private float fadeTime = 0.3f;
    private SpriteRenderer spriteRenderer;
    private float timer;

    private void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    private void Update()
    {
        if (!isEnable)
            return;
        timer += Time.deltaTime;
        if (timer < interval)
            return;
        // The timer is reset to zero rather than reduced by interval, so at most one copy comes
        // per frame.
        timer = 0;
        GameObject ghost = new GameObject("Ghost");
        ghost.transform.position = transform.position;
        ghost.transform.rotation = transform.rotation;
        ghost.transform.localScale = transform.lossyScale;
        SpriteRenderer sr = ghost.AddComponent<SpriteRenderer>();
        sr.sprite = spriteRenderer.sprite;
        sr.color = spriteRenderer.color;
        Color clear = sr.color;
        clear.a = 0;
        sr.DOColor(clear, fadeTime).OnComplete(() => Destroy(ghost));
    }
}
