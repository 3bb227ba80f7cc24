using UnityEngine;

//------------------------------------------
// Memory pool: copies made in advance are taken out (NewItem) and given back (RemoveItem)
public class MemoryPool
{
	class Item
	{
		public bool active;
		public GameObject gameObject;
	}

	Item[] table = new Item[0];

	public void Create(GameObject original, int count)
	{
		Create(original, count, null);
	}

	// parent: NGUI objects are made under the NGUI root
	public void Create(GameObject original, int count, GameObject parent)
	{
		table = new Item[count];

		for (int i = 0; i < count; i++)
		{
			Item item = new Item();
			if (parent != null)
			{
				item.gameObject = NGUITools.AddChild(parent, original);
			}
			else
			{
				item.gameObject = Object.Instantiate(original) as GameObject;
			}
			item.gameObject.SetActive(false);
			table[i] = item;
		}
	}

	// activates and returns the first free item; null when all are in use
	public GameObject NewItem()
	{
		for (int i = 0; i < table.Length; i++)
		{
			if (!table[i].active)
			{
				table[i].active = true;
				table[i].gameObject.SetActive(true);
				return table[i].gameObject;
			}
		}
		return null;
	}

	public void RemoveItem(GameObject gameObject)
	{
		for (int i = 0; i < table.Length; i++)
		{
			if (table[i].gameObject == gameObject)
			{
				table[i].active = false;
				gameObject.SetActive(false);
				return;
			}
		}
	}

	public void ClearItem()
	{
		for (int i = 0; i < table.Length; i++)
		{
			table[i].active = false;
			table[i].gameObject.SetActive(false);
		}
	}

	// activates every item once so that Awake/Start run; the items stay free
	public void SetActiveAll()
	{
		for (int i = 0; i < table.Length; i++)
		{
			table[i].gameObject.SetActive(true);
		}
	}
}
