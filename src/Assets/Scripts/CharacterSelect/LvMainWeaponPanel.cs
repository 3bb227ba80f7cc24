/*
 * Main-weapon tab of the upgrade screen. InitAwake gathers the weapon grid, the select toggle, the
 * icon buttons and the LvSubPanels, and runs each one's InitAwake. InitStart forces toggle entry 0
 * active on both toggles before their InitStart, then starts the children. Item indexes in
 * ChangeIconColor and UpdateIconLabel follow hierarchy order.
 */
using UnityEngine;

public class LvMainWeaponPanel : MonoBehaviour {
	private UIToggleObject weaponToggleObj;
	private UIToggleObject selectToggleObj;
	private LvPanelIconButton[] panelIconButtons;
	private LvSubPanel[] subPanels;
	
	public void InitAwake()
	{
		Transform weaponPanel = transform.FindChild("Grid-1stWeapon");
		weaponToggleObj = weaponPanel.GetComponent<UIToggleObject>();
		selectToggleObj = transform.FindChild("UIToggle").GetComponent<UIToggleObject>();
		panelIconButtons = weaponPanel.GetComponentsInChildren<LvPanelIconButton>();
		subPanels = GetComponentsInChildren<LvSubPanel>();

		weaponToggleObj.InitAwake();
		selectToggleObj.InitAwake();
		for (int i=0; i<panelIconButtons.Length;i++)
		{
			panelIconButtons[i].InitAwake();
		}
		for (int i=0; i<subPanels.Length;i++)
		{
			subPanels[i].InitAwake();
		}
	}

	public void InitStart()
	{
		weaponToggleObj.ForceActiveObj(0, true);
		weaponToggleObj.InitStart();
		selectToggleObj.ForceActiveObj(0, true);
		selectToggleObj.InitStart();
		for (int i=0; i<panelIconButtons.Length;i++)
		{
			panelIconButtons[i].InitStart();
		}
		for (int i=0; i<subPanels.Length;i++)
		{
			subPanels[i].InitStart();
		}
	}
	
	public void ChangeIconColor(int item, int type, Color color)
	{
		subPanels[item].ChangeIconColor(type, color);
	}

	public void UpdateIconLabel(int item, int type)
	{
		subPanels[item].UpdateLabels(type);
	}

	/// <summary>
	/// Acts as a click on icon type, which opens its detail panel only when allowed.
	/// </summary>
	public void RunPanelIcon(int type)
	{
		panelIconButtons[type].ClickButton();
	}
}
