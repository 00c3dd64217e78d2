/*
 * Plays named sound effects through one AudioSource. The first instance to wake becomes Instance
 * and survives scene loads, and any later copy destroys its own object.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance;

    [SerializeField]
    private List<AudioClip> clips;
    private AudioSource audioSource;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            audioSource = GetComponent<AudioSource>();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void PlaySFX(string clipName)
    {
        // Finds the first clip with the name; an unknown name only logs.
        AudioClip clip = clips.Find(c => c.name == clipName);
        if (clip == null)
        {
            Debug.Log("No sound: " + clipName);
            return;
        }
        audioSource.PlayOneShot(clip);
    }
}
