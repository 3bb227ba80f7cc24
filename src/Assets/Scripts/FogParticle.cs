/*
 * Plays a pooled fog particle effect at a given position, then stops it after duration seconds and
 * returns the object to the pool it came from.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FogParticle : MonoBehaviour
{
    public ParticleSystem fogParticle;

    MemoryPool myMemoryPool;
    Transform myTransform;

    public float duration = 3.5f;

    void Awake()
    {
        myTransform = transform;
    }   

    public void Move(Vector3 pos, MemoryPool memoryPool)
    {
        myTransform.position = pos;
        myMemoryPool = memoryPool;

        fogParticle.Play();

        StartCoroutine("KillParticle");
    }

    IEnumerator KillParticle()
    {
        yield return new WaitForSeconds(duration);
        // The effect is stopped before the object goes back to the pool.
        fogParticle.Stop();

        myMemoryPool.RemoveItem(gameObject);
    }
}
