/*
 * Keeps the camera on a target. After the camera is enabled, a coroutine chosen by isFixedUpdate
 * either copies the target's position plus an offset every frame, or on each physics step holds
 * the camera's height in a band above the target and never below its start height. CameraZoomIn
 * pauses that loop for a zoom, and CameraIdentity moves the camera back and resumes the loop once
 * its move tween completes.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class CameraFollow : MonoBehaviour
{
    public static CameraFollow Instance;

    public bool isFixedUpdate;
    [SerializeField]
    public Transform targetTrans;
    public Vector3 offsetPos;
    public Vector3 maxOffsetPos;
    private Camera myCamera;
    private Vector3 startPos;

    [HideInInspector]
    public Transform transform;
    public bool isPause;
    private bool isCameraFollowPause;

    private void Awake()
    {
        Instance = this;
        transform = GetComponent<Transform>();
        myCamera = GetComponentInChildren<Camera>();
    }

    private void OnEnable()
    {
        StartCoroutine(EnableNextFrame());
    }
    /// <summary>
    /// Waits one frame before taking the offset and start position, then picks the follow loop; the
    /// choice stays fixed until the next enable.
    /// </summary>
    private IEnumerator EnableNextFrame()
    {
        yield return null;

        offsetPos = transform.position - targetTrans.position;
        maxOffsetPos = Vector3.zero;
        maxOffsetPos.y = 1;
        maxOffsetPos.z = -10;
        startPos = transform.position;
        if (isFixedUpdate)
        {
            StartCoroutine(FixedUpdateCorou());
        }
        else
        {
            StartCoroutine(LateUpdateCorou());
        }
    }

    private IEnumerator LateUpdateCorou()
    {
        var wait = new WaitForEndOfFrame();
        while (true)
        {
            // This loop follows on all axes and ignores both pause flags.
            transform.position = targetTrans.position + this.offsetPos;
            yield return wait;
        }
    }

    private IEnumerator FixedUpdateCorou()
    {
        var wait = new WaitForFixedUpdate();

        while (true)
        {
            if(isCameraFollowPause)
            {
                yield return wait;
                continue;
            }
            if (isPause)
            {
                yield return wait;
                continue;
            }
            // Dead band: with offset.y 4, a gap under 1 puts the camera at target plus 1, a gap
            // over 4 puts it at target plus 4, and between those values it stays put.
            Vector3 gap = transform.position - targetTrans.position;
            if (gap.y < maxOffsetPos.y)
            {
                Vector3 pos = transform.position;
                pos.y = targetTrans.position.y + maxOffsetPos.y;
                transform.position = pos;
            }
            else if (gap.y > this.offsetPos.y)
            {
                Vector3 pos = transform.position;
                pos.y = targetTrans.position.y + this.offsetPos.y;
                transform.position = pos;
            }

            if(transform.position.y < startPos.y)
            {
                Vector3 pos = transform.position;
                pos.y = startPos.y;
                transform.position = pos;
            }
            yield return wait;
        }
    }

    public void CameraZoomIn()
    {
        isCameraFollowPause = true;
        myCamera.DOOrthoSize(7, 0.3f);
        // The move is relative, so it lowers the camera by 1.5 from wherever it is.
        transform.DOMoveY(-1.5f, 0.3f).SetRelative();
    }

    public void CameraIdentity()
    {
        // Running zoom tweens are killed first so they do not fight the return tween.
        transform.DOKill();
        myCamera.DOKill();
        // Only y is reset, to the target's height at this moment plus the offset; x and z keep
        // their values.
        Vector3 pos = transform.position;
        pos.y = targetTrans.position.y + this.offsetPos.y;
        transform.rotation = Quaternion.identity;
        transform.DOMove(pos, 0.15f).OnComplete(()=> { isCameraFollowPause = false; });
        myCamera.DOOrthoSize(8, 0.15f);
    }
}
