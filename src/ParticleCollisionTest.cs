using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays a launch sound for each burst and a random explosion sound when each new particle's
/// lifetime ends.
/// </summary>
public class ParticleCollisionTest : MonoBehaviour {

    ParticleSystem ps;

    public bool exit = false;

    private ParticleSystem.Particle[] m_particles;
    private float[] m_times;
    // Use this for initialization
    void Awake () {
        ps = GetComponent<ParticleSystem>();

        // Buffers are sized once from maxParticles. Raising that limit later will not resize them.
        m_times = new float[ps.main.maxParticles];
        m_particles = new ParticleSystem.Particle[ps.main.maxParticles];


    }

    void Start ()
    {
        StartCoroutine(ParticleCoroutine());
    }

    IEnumerator ParticleCoroutine()
    {
        while(true)
        {
            ps.Play();
            AudioManager.Instance.PlaySFX("fireworks_ready");
            // Bursts repeat every 0.7 to 1.6 seconds until the object is disabled or destroyed.
            yield return new WaitForSeconds(Random.Range(0.7f, 1.6f));
        }
    }


    void LateUpdate()
    {
        // get all particles
        ps.GetParticles(m_particles);
        // go through all particles
        for (int i = 0; i < m_particles.Length; ++i)
        {
            // if a particle's remaining lifetime grew since the last update, it is a new particle
            if (m_times[i] < m_particles[i].remainingLifetime && m_particles[i].remainingLifetime > 0)
            {
                // play the burst sound when it dies
                StartCoroutine(Play(m_particles[i].remainingLifetime));

            }
            // save this lifetime for next update
            m_times[i] = m_particles[i].remainingLifetime;
        }
    }


    /// <summary>
    /// Waits the particle's remaining lifetime so the sound lands when it dies.
    /// </summary>
    IEnumerator Play(float lifetime)
    {
        yield return new WaitForSeconds(lifetime);
        // The integer Range excludes the max, so this picks from fireworks_bomb1 to
        // fireworks_bomb4.
        string name = "fireworks_bomb" + UnityEngine.Random.Range(1, 5);
        AudioManager.Instance.PlaySFX(name);
    }
}
