/*
 * A pooled arrow that, once placed by Move, moves along its forward axis every frame and raycasts
 * ahead to find a hit. It damages anything that has IDamagable and returns itself to the memory
 * pool it was given. A timer returns it after lifeTime seconds if it hits nothing.
 */
using UnityEngine;
using System.Collections;

public class ArcherArrow : MonoBehaviour, IObjectControl {

    public LayerMask colliderMask;  // for hit check

    MemoryPool memoryPool;
    Transform myTransform;

    float speed = 10f;
    public float lifeTime = 3f;
    public float damage = 10f;

    public float Speed
    {
        get
        {
            return speed;
        }

        set
        {
            speed = value;
        }
    }

    void Awake()
    {
        myTransform = transform;
    }

    void CheckCollisions(float moveDistance)
    {
        // The ray starts where the arrow is after this frame's Translate and reaches moveDistance
        // ahead, so it checks the span the arrow is about to cross.
        // QueryTriggerInteraction.Collide lets trigger colliders count as hits.
        Ray ray = new Ray(myTransform.position, myTransform.forward);
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit, moveDistance, colliderMask, QueryTriggerInteraction.Collide))
        {
            OnHitObject(hit.collider);
        }
    }

    void OnHitObject(Collider c)
    {
        IDamagable damageableObject = c.GetComponent<IDamagable>();

        if (damageableObject != null)
        {
            damageableObject.TakeHit(damage, Vector3.zero, Vector3.zero);
        }

        memoryPool.RemoveItem(gameObject);
    }

    public void Move(Vector3 pos, Quaternion rot, float damage, MemoryPool memoryPool)
    {
        this.memoryPool = memoryPool;

        myTransform.position = pos;
        myTransform.rotation = rot;
        this.damage = damage;

        // Both coroutines are started by name. memoryPool has to be set first because either
        // coroutine can call RemoveItem on it.
        StartCoroutine("MoveForward");
        StartCoroutine("IWillBeDead");
    }

    IEnumerator IWillBeDead()
    {
        yield return new WaitForSeconds(lifeTime);
        memoryPool.RemoveItem(gameObject);
    }

    IEnumerator MoveForward()
    {
        while (true)
        {
            // Example: at speed 10 with a 0.02 s frame, the arrow moves 0.2 units and checks the
            // next 0.2.
            float moveDistance = speed * Time.deltaTime;
            myTransform.Translate(Vector3.forward * moveDistance);

            CheckCollisions(moveDistance);

            yield return null;
        }
    }

    public void StartObject()
    {

    }

    public void StopObject()
    {
        memoryPool.RemoveItem(gameObject);
    }
}
