/*
 * Pickup that, when the player touches it, adds value G cubes to GlobalGameData, shows a gold
 * "+value" label from the damage-label pool, plays the pickup sound and returns itself to the G
 * cube pool.
 */
using UnityEngine;

public class GCubeItem : MonoBehaviour, IObjectControl {
    private MemoryPoolManager mpManager;
    private Transform myTransform;
    private MemoryPool myMemoryPool;
    public int value;

    void Awake()
    {
        mpManager = GameObject.FindGameObjectWithTag("MemoryPoolManager").GetComponent<MemoryPoolManager>();
        myTransform = transform;
        // The pool is read once in Awake; if the manager's pool is not set yet, myMemoryPool stays
        // null.
        if (mpManager.gCubeItemPool != null)
        {
            myMemoryPool = mpManager.gCubeItemPool;
        }
    }

    public void Move(Vector3 pos)
    {
        myTransform.position = pos;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            GlobalGameData.instance.AddGCube(value, false);

            GameObject labelObj = mpManager.EnemyDamageLabelPool.NewItem();
            // When NewItem returns nothing, the label is skipped but the pickup still counts.
            if(labelObj)
            {
                EnemyDamageLabel label = labelObj.GetComponent<EnemyDamageLabel>();
                label.Move(myTransform.position, mpManager.EnemyDamageLabelPool, "+" + value, new Color32(255, 215, 0, 255));
            }

            AudioManager.instance.PlayGetItem();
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
