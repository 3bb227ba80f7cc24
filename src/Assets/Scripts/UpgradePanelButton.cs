/*
 * Overrides Init so the panel is not hidden at start. On click, it shows the player upgrade panel
 * instead of selecting the equipped gun.
 */
using UnityEngine;

public class UpgradePanelButton : WeaponCircleButton {
	private PlayerUpgradePanel playerUpgradePanel;
	
	private void Awake(){
		playerUpgradePanel = GameObject.FindGameObjectWithTag("UpPanel").GetComponent<PlayerUpgradePanel>();
	}
	
	public override void Init() {
		//오버라이딩
	}
	
	public override void CustomSetting(){
		playerUpgradePanel.ShowPanel();
		weaponCirclePanel.SetActive(true);
	}
}
