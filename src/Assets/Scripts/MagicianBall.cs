/*
 * Homing projectile. Move places it, stores the pool, and starts Attack and IWillDie. Attack
 * speeds up every frame, chases the player's current position for followTime seconds, then heads
 * to the last recorded player position. It hurts the player on contact and returns to the pool
 * when it hits the player or the ground, after lifeTime, or when stopped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MagicianBall : MonoBehaviour, IObjectControl
{
    private GameObject playerObject;
    private Transform playerTransform;
    private Transform myTransform;
    private Vector3 targetPos;
    private MemoryPool myMemoryPool;

    public float startSpeed = 1f;
    public float addSpeed = 0.1f;
    public float followTime = 2f;
    public float lifeTime = 3f;
    
    private float damage = 30f;
    public float Damage
    {
        get { return damage; }
        set { damage = value; }
    }

	void Awake () {
        playerObject = GameObject.FindGameObjectWithTag("Player");
        if (playerObject != null)
        {
            playerTransform = playerObject.transform;
        }
        myTransform = transform;
	}
	
    public void Move(Vector3 pos, Quaternion rot, MemoryPool memoryPool)
    {
        myTransform.position = pos;
        myTransform.rotation = rot;
        myMemoryPool = memoryPool;
        StartCoroutine("Attack");
        StartCoroutine("IWillDie");
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // Damage goes to the player found in Awake, not to the collider that entered.
            IDamagable player = playerTransform.GetComponent<IDamagable>();
            if (player != null)
            {
                player.TakeHit(damage, Vector3.zero, Vector3.zero);
            }
            myMemoryPool.RemoveItem(gameObject);
        }
        // Ground contact is a separate check and removes the ball without damage.
        if (other.CompareTag("Ground"))
        {
            myMemoryPool.RemoveItem(gameObject);
        }
        
    }

    void OnExplosionBall()
    {
        myMemoryPool.RemoveItem(gameObject);
    }

    IEnumerator IWillDie()
    {
        yield return new WaitForSeconds(lifeTime);
        myMemoryPool.RemoveItem(gameObject);
    }

    IEnumerator Attack()
    {
        // percent grows by deltaTime divided by followTime, so with followTime 2 homing ends after
        // about 2 seconds. currentSpeed rises by addSpeed every frame, not every second; at 60
        // frames per second and addSpeed 0.1 it gains about 6 units per second each second.
        float followSpeed = 1f / followTime;
        float currentSpeed = startSpeed;
        float percent = 0;
        while (true)
        {
            
            currentSpeed += addSpeed;
            float step = Time.deltaTime * currentSpeed;
            if (percent < 1f)
            {
                percent += Time.deltaTime * followSpeed;
                myTransform.position = Vector3.MoveTowards(myTransform.position, playerTransform.position, step);
                targetPos = playerTransform.position;
            }
            else
            {
                // MoveTowards never overshoots, so once the ball reaches targetPos it stays there
                // until lifeTime ends.
                myTransform.position = Vector3.MoveTowards(myTransform.position, targetPos, step);
            }
            yield return null;
        }
    }

    public void StartObject()
    {
    }

    public void StopObject()
    {
        myMemoryPool.RemoveItem(gameObject);
    }
}
