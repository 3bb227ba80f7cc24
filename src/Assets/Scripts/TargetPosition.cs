/*
 * Pooled tutorial marker. When the player touches it, it tells the TutorialManager one target was
 * reached and returns itself to the pool given by Move.
 */
using UnityEngine;

public class TargetPosition : MonoBehaviour, IObjectControl
{
    private TutorialManager tutoManager;
    private Transform myTransform;
    private MemoryPool myMemoryPool;

    void Awake()
    {
        tutoManager = GameObject.FindGameObjectWithTag("TutorialManager").GetComponent<TutorialManager>();
        myTransform = transform;
    }

    /// <summary>
    /// Move must run before contact, so myMemoryPool is set when the item is removed.
    /// </summary>
    public void Move(Vector3 pos, Quaternion rot, MemoryPool memoryPool)
    {
        myTransform.position = pos;
        myTransform.rotation = rot;
        myMemoryPool = memoryPool;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            
            tutoManager.DecreaseTargetObj();
            myMemoryPool.RemoveItem(gameObject);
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
