/*
 * Drives a pooled, short-lived bomb that homes in on the player and then explodes. Move places the
 * bomb, hides its damage collider and starts two coroutines that run together. FindTarget re-reads
 * the player position moveCount times, one read every findTargetInterval, and MoveUpdate steps
 * toward the last position it read on each physics step. Whichever ends first stops the other and
 * starts BurstTheBomb: the timer runs out, or the bomb comes within attackDistance of the player.
 * BurstTheBomb plays the attack animation, waits, then turns on the collider so that
 * OnTriggerEnter can damage the player, and returns the bomb to its pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyMiniBomb : MonoBehaviour, IObjectControl
{
    public ParticleSystem particle;

    /// <summary>
    /// Cached in Awake by looking up the object tagged "Player", so that player must already exist
    /// when the bomb is created.
    /// </summary>
    Transform playerTransform;
    Transform myTransform;
    Vector3 targetPos;
    Vector3 nextPos;

    MemoryPool myMemoryPool;

    Rigidbody myRigidbody;
    SphereCollider sphereCollider;
    Animator animator;
    public SkinnedMeshRenderer bombMesh;
    public float speed = 20f;
    public float bombTime = 2f;
    public float damage = 20f;
    public int moveCount = 3;
    public float findTargetInterval = 1f;
    public float attackDistance = 1.5f;

    void Awake()
    {
        myTransform = transform;
        myRigidbody = gameObject.GetComponent<Rigidbody>();

        if(myRigidbody == null)
        {
            Debug.Log("MiniBomb] rigidbody is null");
        }

        playerTransform = GameObject.FindGameObjectWithTag("Player").transform;

        if(playerTransform == null)
        {
            Debug.Log("MiniBomb] playerTransform is null");
        }

        sphereCollider = gameObject.GetComponent<SphereCollider>();

        if(sphereCollider == null)
        {
            Debug.Log("MiniBomb] sphereCollider is null");
        }

        animator = gameObject.GetComponent<Animator>();

        if(animator == null)
        {
            Debug.Log("MiniBomb] animator is null");
        }
    }

    public void Move(Vector3 pos, Quaternion rot, MemoryPool memoryPool)
    {
        myTransform.position = pos;
        myTransform.rotation = rot;
        myMemoryPool = memoryPool;
        // The collider stays off until the burst, so touching the player while in flight causes no
        // damage.
        sphereCollider.enabled = false;
        bombMesh.enabled = true;

        StartCoroutine("FindTarget");
        StartCoroutine("MoveUpdate");
    }

    IEnumerator FindTarget ()
    {
        // With moveCount 3 and findTargetInterval 1, the target is read at t=0, 1 and 2, and the
        // burst starts at t=3 if the bomb has not reached the player by then.
        for(int i = 0;i < moveCount;i++)
        {
            targetPos = playerTransform.position;
            yield return new WaitForSeconds(findTargetInterval);
        }

        StopCoroutine("MoveUpdate");
        StartCoroutine("BurstTheBomb");
    }

    IEnumerator MoveUpdate()
    {
        while(true)
        {
            // The step is speed times the fixed time step, so at speed 20 with a 0.02 s step the
            // bomb moves 0.4 units per physics tick.
            nextPos = Vector3.MoveTowards(myTransform.position, targetPos, speed * Time.fixedDeltaTime);

            // Keeps the bomb's own height, so it only moves in the horizontal plane.
            nextPos.y = myTransform.position.y;
            myRigidbody.MovePosition(nextPos);
            // Uses the player's current position rather than targetPos, so the bomb can burst
            // early if the player walks into it.
            float distance = Vector3.Distance(myTransform.position, playerTransform.position);

            if(distance < attackDistance)
            {
                StopCoroutine("FindTarget");
                StartCoroutine("BurstTheBomb");
                yield break;
            }

            yield return new WaitForFixedUpdate();                     
        }
    }

    IEnumerator BurstTheBomb()
    {
        float particleTime = 1f;

        animator.SetBool("Attack", true);

        yield return new WaitForSeconds(bombTime);

        // The particle is moved to the bomb first, so the effect appears where the bomb actually
        // is.
        particle.transform.position = myTransform.position;
        particle.Play();
        // From here until the pool takes the bomb back (particleTime, 1 s), any player touching
        // the sphere is hit.
        sphereCollider.enabled = true;
        bombMesh.enabled = false;
        
        yield return new WaitForSeconds(particleTime);

        myMemoryPool.RemoveItem(gameObject);
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            IDamagable damageComponent = other.GetComponent<IDamagable>();

            if(damageComponent != null)
            {
                // The hit point and direction passed on are the player's own position and forward
                // vector, not the bomb's.
                damageComponent.TakeHit(damage, other.transform.position, other.transform.forward);
            }
        }
    }

    public void StartObject()
    {
        // The pool interface needs this method, but a bomb needs no extra start step.
        return;
    }

    public void StopObject()
    {
        // Returns the bomb to its pool at once, whatever stage its coroutines are at.
        myMemoryPool.RemoveItem(gameObject);
    }
}
