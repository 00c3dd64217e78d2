/*
 * Scene-wide effect helpers reached through Instance, which the last GameManager to wake sets: a
 * particle burst or the diamond particle placed at a point, and DOTween shakes on the followed
 * camera.
 */
using DG.Tweening;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    [SerializeField]
    private ParticleSystem diamondParticle;

    private void Awake()
    {
        Instance = this;
    }

    public void BrokenEffect(ParticleSystem particle, Vector3 pos, int emitCount)
    {
        particle.transform.position = pos;
        particle.Emit(emitCount);
    }

    public void DiamondEffect(Vector3 pos)
    {
        diamondParticle.transform.position = pos;
        diamondParticle.Play();
    }

    /// <summary>
    /// DOTween takes duration before strength, so the two are passed here in swapped order.
    /// </summary>
    public void ShakeRotateCamera(float strength, float duration)
    {
        CameraFollow.Instance.transform.DOShakeRotation(duration, strength);
    }

    public void ShakePositionCamera(float strength, float duration)
    {
        CameraFollow.Instance.transform.DOShakePosition(duration, strength);
    }
}
