/*
 * Health pickup that, on contact, gives the player bonus health equal to value, shows a red
 * "+value" label, plays the pickup sound and returns to the H cube pool. The player's PlayerHealth
 * is found by tag in Awake.
 */
using UnityEngine;

public class HCubeItem : MonoBehaviour, IObjectControl {
    private PlayerHealth playerHealth;
    private MemoryPoolManager mpManager;
    private Transform myTransform;
    private MemoryPool myMemoryPool;
    public int value;

    void Awake()
    {
        playerHealth = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerHealth>();
        mpManager = GameObject.FindGameObjectWithTag("MemoryPoolManager").GetComponent<MemoryPoolManager>();
        myTransform = transform;
        if (mpManager.hCubeItemPool != null)
        {
            myMemoryPool = mpManager.hCubeItemPool;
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
            // Health is granted before the label and pool steps, so it applies even when no label
            // object is available.
            playerHealth.AddBonusHealth(value);

            GameObject labelObj = mpManager.EnemyDamageLabelPool.NewItem();
            if (labelObj)
            {
                EnemyDamageLabel label = labelObj.GetComponent<EnemyDamageLabel>();
                label.Move(myTransform.position, mpManager.EnemyDamageLabelPool, "+" + value, new Color32(255, 0, 0, 255));
            }

            AudioManager.instance.PlayGetItem();
            // If no pool was found in Awake, the return is skipped and the item stays in the
            // scene.
            if (myMemoryPool != null)
            {
                myMemoryPool.RemoveItem(gameObject);
            }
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
