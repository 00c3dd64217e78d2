/*
 * Exposes the music source's volume as masterVolume; each Awake overwrites Instance, so the latest
 * instance to wake wins.
 */
using UnityEngine;

public class BGMManager : MonoBehaviour
{
    public static BGMManager Instance;

    [SerializeField]
    private AudioSource bgmSource;

    public float masterVolume
    {
        get
        {
            return bgmSource.volume;
        }
        set
        {
            bgmSource.volume = value;
        }
    }

    private void Awake()
    {
        Instance = this;
    }
}
