/*
 * Shop display table that registers itself with the FieldShopManager under its type in Start.
 * AddItem fills its slots with item instances and lists each one on the shop panel. When the
 * player enters the trigger, the panel shows this table's view.
 */
using UnityEngine;

public class ShopTable : MonoBehaviour
{
    private int totalItemSlot;
    public int TotalItem
    {
        get { return totalItemSlot; }
    }

    public Transform[] slot;   //슬롯의 transform 정보가 들어있음
    private Transform myTransform;
    private FieldShopManager shopManager;
    private FieldShopPanel shopPanel;
    private int itemCount;

    public int type;    //ItemTable(1) / EventTable(2)

    void Awake()
    {
        myTransform = transform;
        shopManager = GameObject.FindGameObjectWithTag("FieldShop").GetComponent<FieldShopManager>();
        if (shopManager != null)
        {
            shopPanel = shopManager.shopPanel;
        }
        else
        {
            Debug.Log("ShopTable] shopManager is null");
        }
        if (shopPanel == null)
        {
            Debug.Log("ShopTable] shopPanel is null");
        }

        // The slot count sets the capacity, and AddItem ignores items past it; with 3 slots, the
        // fourth call does nothing.
        totalItemSlot = slot.Length;
    }

    void Start()
    {
        shopManager.RegisterTable(this, type);
    }

    public void AddItem(GameItem item)
    {
        if (itemCount >= totalItemSlot)
        {
            return;
        }

        GameObject itemObj = Instantiate(item.gameObject, slot[itemCount].position, Quaternion.identity) as GameObject;

        // Items become children of the table, so they move and are destroyed along with it.
        itemObj.transform.parent = myTransform;

        //UI에 살 물건 세팅
        shopPanel.AddTableItem(type, itemCount, item.ItemName);

        itemCount++;
    }

    //플레이어와 충돌
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            shopPanel.ShowTable(type);
        }
    }
}
