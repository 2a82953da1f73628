/*
 * Replays a particle system at random 0.7–1.6 s intervals with a launch sound, and plays a random
 * burst sound when a particle's lifetime runs out. LateUpdate copies the particles and compares
 * each slot's remaining lifetime with the last frame's to spot new particles. For each new one, it
 * schedules the burst sound after that particle's remaining lifetime.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class ParticleCollisionTest : MonoBehaviour
{
    private ParticleSystem ps;
    public bool exit;

    private ParticleSystem.Particle[] m_particles;
    private float[] m_times;

    void Awake()
    {
        ps = GetComponent<ParticleSystem>();
        // Both arrays are sized to maxParticles, so every slot GetParticles can fill also has a
        // stored previous lifetime.
        m_times = new float[ps.main.maxParticles];
        m_particles = new ParticleSystem.Particle[ps.main.maxParticles];

    }
    
    private void Start()
    {
        StartCoroutine(ParticleCoroutine());
    }

    private IEnumerator ParticleCoroutine()
    {
        while (true)
        {
            ps.Play();
            AudioManager.Instance.PlaySFX("fireworks_ready");
            yield return new WaitForSeconds(Random.Range(0.7f, 1.6f));
        }
    }

    private void LateUpdate()
    {
        ps.GetParticles(m_particles);

        for (int i = 0; i < m_particles.Length; i++)
        {
            // A rise in a slot's remaining lifetime means a new particle took that slot. For
            // example, 0.1 last frame and 2.0 now schedules a sound in 2 seconds.
            if (m_times[i] < m_particles[i].remainingLifetime && m_particles[i].remainingLifetime > 0)
            {
                StartCoroutine(Play(m_particles[i].remainingLifetime));
            }

            m_times[i] = m_particles[i].remainingLifetime;
        }
    }

    private IEnumerator Play(float lifetime)
    {
        yield return new WaitForSeconds(lifetime);
        // Random.Range with int bounds excludes the maximum, so the suffix runs from 1 to 4.
        var sfxName = "fireworks_bomb" + Random.Range(1,5);
        AudioManager.Instance.PlaySFX(sfxName);
    }
}
