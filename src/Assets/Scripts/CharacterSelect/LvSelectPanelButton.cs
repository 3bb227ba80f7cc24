/*
 * Tab button that selects its id on each UIToggleObject of its parent.
 */
using UnityEngine;

public class LvSelectPanelButton : MonoBehaviour {
	public UIToggleObject subToggleObj;
	private UIToggleObject[] toggleObjs;
	public int id;
	public UISprite panelBg;
	public Color color;
	private PlayerUpgradePanel playerUpgradePanel;
	private UpgradePanel upgradePanel;
	private GunController gunController;

	public void InitAwake () {
		playerUpgradePanel = GameObject.FindGameObjectWithTag("UpPanel").GetComponent<PlayerUpgradePanel>();
		upgradePanel = playerUpgradePanel.GetUpgradePanel();
		toggleObjs = transform.parent.gameObject.GetComponents<UIToggleObject>();
		gunController = GameObject.FindGameObjectWithTag("Player").GetComponent<GunController>();
	}

	public void InitStart()
	{
	}

	public void ClickButton()
	{
		// Id 1 follows the equipped gun: the sub toggle and the icon run on the upgrade panel both
		// use its number. Other ids reset the sub toggle to 0. Id 2 runs icon 0 of group 2, and id
		// 0 only recolours the background.
		int gunNum = gunController.GetEquippedGun();
		for (int i=0; i<toggleObjs.Length; i++)
		{
			toggleObjs[i].SelectObj(id);
		}
		if (subToggleObj != null)
		{
			if (id == 1)
			{
				subToggleObj.SelectObj(gunNum);
			}
			else
			{
				subToggleObj.SelectObj(0);
			}
		}

		if (id == 0)
		{
			panelBg.color = color;
		}
		else if (id == 1)
		{
			upgradePanel.RunPanelIcon(1, gunNum);
		}
		else if (id == 2)
		{
			upgradePanel.RunPanelIcon(2, 0);
		}
	}
}
