/*
 * Pooled projectile that moves along its forward axis every frame and raycasts against
 * colliderMask. It damages any IDamagable it hits. It returns to its pool on a hit, after
 * lifeTime, or on StopObject. Move must be called first to set the pool and start both coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FourEyesBeam : MonoBehaviour, IObjectControl
{
    public LayerMask colliderMask;

    private MemoryPool memoryPool;
    private Transform myTransform;
    public float speed = 10f;
    public float lifeTime = 3f;
    public float damage = 10f;

    private void Awake()
    {
        myTransform = transform;
    }

    private void CheckCollisions(float moveDistance)
    {
        Ray ray = new Ray(myTransform.position, myTransform.forward);
        RaycastHit hit;
        // Trigger colliders in the mask count as hits. The ray starts from the position after this
        // frame's move and covers the same distance ahead.
        if (Physics.Raycast(ray, out hit, moveDistance, colliderMask, QueryTriggerInteraction.Collide))
        {
            OnHitObject(hit.collider);
        }
    }

    private void OnHitObject(Collider c)
    {
        IDamagable damagableObject = c.GetComponent<IDamagable>();
        if (damagableObject != null)
        {
            damagableObject.TakeHit(damage, Vector3.zero, Vector3.zero);
        }

        memoryPool.RemoveItem(gameObject);
    }

    public void Move(Vector3 pos, Quaternion rot, MemoryPool memoryPool)
    {
        this.memoryPool = memoryPool;
        myTransform.position = pos;
        myTransform.rotation = rot;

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
            // For example, speed 10 at 60 frames per second moves about 0.17 units per frame.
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
