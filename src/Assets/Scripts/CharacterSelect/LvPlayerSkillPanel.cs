/*
 * Skill tab of the upgrade screen. It initialises every child LvSubPanel, each of which hides
 * itself in InitStart, and then reactivates the first one.
 */
using UnityEngine;

public class LvPlayerSkillPanel : MonoBehaviour {
	private LvSubPanel[] subPanels;

	public void InitAwake(){
		subPanels = GetComponentsInChildren<LvSubPanel>();
		for (int i=0; i<subPanels.Length; i++)
		{
			subPanels[i].InitAwake();
		}
	}

	public void InitStart()
	{
		for (int i=0; i<subPanels.Length; i++)
		{
			subPanels[i].InitStart();
		}
		subPanels[0].gameObject.SetActive(true);
	}

	public void ChangeIconColor(int item, int type, Color color)
	{
		subPanels[item].ChangeIconColor(type, color);
	}

	public void UpdateIconLabel(int item, int type)
	{
		subPanels[item].UpdateLabels(type);
	}
}
