/*
 * Destroys its GameObject as soon as the particle system is no longer playing, including when it
 * never started.
 */
using UnityEngine;

public class ParticleDestroy : MonoBehaviour
{
    private ParticleSystem thisParticleSystem;

    private void Start()
    {
        thisParticleSystem = GetComponent<ParticleSystem>();
    }

    private void Update()
    {
        if (thisParticleSystem.isPlaying) return;

        Destroy(gameObject);
    }
}
