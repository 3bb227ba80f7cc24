/*
 * Holds shop tables registered by index and fills the basic table with random items when
 * MakeShopItem is called.
 */
using UnityEngine;

public class FieldShopManager : MonoBehaviour {
	public FieldShopPanel shopPanel;

	ItemManager itemManager;

	ShopTable basicTable;
	ShopTable weaponTable;
	ShopTable itemTable;

	// 초반 시작시 한번 실행하면 된다.
	void Awake() {
		if (shopPanel == null) {
			Debug.Log("FieldShopManager] shopPanel is null");
			return;
		}
	}

	void Start () {
	}

	// 샵에 판매할 무기 or 아이템을 갱신해준다.
	public void MakeShopItem() {
		// The integer Random.Range excludes its upper bound, so a table with TotalItem 5 receives
		// 1 to 4 items.
		int totalItem = Random.Range(1, basicTable.TotalItem);
		for (int i = 0; i < totalItem; i++) {
			basicTable.AddItem(itemManager.GetBasicItem());
		}

		totalItem = Random.Range(1, weaponTable.TotalItem);
		for (int i = 0; i < totalItem; i++) {
		}

		totalItem = Random.Range(1, itemTable.TotalItem);
		for (int i = 0; i < totalItem; i++) {
		}
	}

	// 각각 table에 해당하는 index
	public void RegisterTable (ShopTable table, int name) {
		// Indexes 0, 1 and 2 pick the basic, weapon and item table; any other value is ignored.
		switch (name) {
		case 0:		// basic
			basicTable = table;
			break;
		case 1:		// weapon
			weaponTable = table;
			break;
		case 2:		// item
			itemTable = table;
			break;
		default:
			break;
		}
	}
}
