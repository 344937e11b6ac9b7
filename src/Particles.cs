/*
 * Provides shared particle bursts through a static instance set in Awake. Each method moves its
 * one scene particle system to the given world position and emits a fixed burst: 15 particles, or
 * 20 for saw blood. Because each system is reused, a new call moves the emitter itself. Particles
 * that were already emitted stay in place only if that system simulates in world space.
 */
using UnityEngine;

public class Particles : MonoBehaviour
{
    public static Particles instance;

    public ParticleSystem dust_burst_particles;
    public ParticleSystem coin_burst_particles;
    public ParticleSystem explosion_particles;
    public ParticleSystem saw_blood_particles;
    public ParticleSystem bomb_blood_particles;

    private void Awake()
    {
        instance = this;
    }

    public void EmitDustParticles(Vector3 position)
    {
        dust_burst_particles.transform.position = position;
        dust_burst_particles.Emit(15);
    }

    public void EmitCoinCollectingParticles(Vector3 position)
    {
        coin_burst_particles.transform.position = position;
        coin_burst_particles.Emit(15);
    }

    public void EmitExplosionParticles(Vector3 position)
    {
        explosion_particles.transform.position = position;
        explosion_particles.Emit(15);
    }

    public void EmitSawBloodParticles(Vector3 position)
    {
        saw_blood_particles.transform.position = position;
        // Saw blood emits 20 particles, more than any other burst.
        saw_blood_particles.Emit(20);
    }

    public void EmitBombBloodParticles(Vector3 position)
    {
        bomb_blood_particles.transform.position = position;
        bomb_blood_particles.Emit(15);
    }
}
