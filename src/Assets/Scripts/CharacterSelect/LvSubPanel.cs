/*
 * Holds the LevelupIconButtons under Grid-skill, inactive ones included. After starting them,
 * InitStart hides this panel. Callers address a button by its index in that list.
 */
using UnityEngine;

public class LvSubPanel : MonoBehaviour {
	
	private LevelupIconButton[] iconButtons;

	public void InitAwake(){
		Transform subPanel = transform.FindChild("Grid-skill");
		iconButtons = subPanel.GetComponentsInChildren<LevelupIconButton>(true);
		for (int i=0; i<iconButtons.Length; i++)
		{
			iconButtons[i].InitAwake();
		}
	}

	public void InitStart()
	{
		for (int i=0; i<iconButtons.Length; i++)
		{
			iconButtons[i].InitStart();
		}
		gameObject.SetActive(false);
	}

	public void ChangeIconColor(int type, Color color)
	{
		iconButtons[type].ChangeIconColor(color);
	}

	public void UpdateLabels(int type)
	{
		iconButtons[type].UpdateIconLabels();
	}
}
