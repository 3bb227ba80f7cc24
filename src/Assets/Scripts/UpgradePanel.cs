/*
 * Sets up the upgrade screen in two phases called from outside. InitAwake finds the menu toggles,
 * the three level panels and the select buttons, and runs their InitAwake. InitStart runs their
 * InitStart and then hides the three panels. SelectMenu sends a menu index to every toggle, and
 * RunPanelIcon routes an icon request to that menu's panel.
 */
using UnityEngine;

public class UpgradePanel : MonoBehaviour {

	private UIToggleObject[] menuToggle;

	private LvPlayerSkillPanel playerSkillPanel;
	private LvSubWeaponPanel subWeaponPanel;
	private LvMainWeaponPanel mainWeaponPanel;


	private LvSelectPanelButton[] selectPanelButtons;

	public void InitAwake () {
		Transform btns = transform.FindChild ("Top").FindChild ("menuButtons");
		// Collects every UIToggleObject on the menuButtons object itself, not on its children.
		menuToggle = btns.GetComponents<UIToggleObject> ();

		Transform panels = transform.FindChild ("levelPanels");

		playerSkillPanel = panels.GetComponentInChildren<LvPlayerSkillPanel> ();
		playerSkillPanel.InitAwake ();

		mainWeaponPanel = panels.GetComponentInChildren<LvMainWeaponPanel> ();
		mainWeaponPanel.InitAwake ();

		subWeaponPanel = panels.GetComponentInChildren<LvSubWeaponPanel> ();
		subWeaponPanel.InitAwake ();

		selectPanelButtons = btns.GetComponentsInChildren<LvSelectPanelButton> ();
		for (int i=0; i<selectPanelButtons.Length; i++) {
			selectPanelButtons[i].InitAwake();
		}


		for (int i=0; i<menuToggle.Length; i++) {
			menuToggle[i].InitAwake();		
		}
	}

	public void InitStart () {
		for (int i=0; i<menuToggle.Length; i++) {
			menuToggle[i].InitStart();
			// All flags are set only after InitStart, so the start selection follows ForceActive,
			// while later SelectMenu calls can show any entry.
			menuToggle[i].ForceObjAll(true);
		}

		playerSkillPanel.InitStart ();
		mainWeaponPanel.InitStart ();
		subWeaponPanel.InitStart ();

		playerSkillPanel.gameObject.SetActive (false);
		mainWeaponPanel.gameObject.SetActive (false);
		subWeaponPanel.gameObject.SetActive (false);

		for (int i=0; i<selectPanelButtons.Length; i++) {
			selectPanelButtons[i].InitStart();
		}

	}

	public void SelectMenu(int type){
		for (int i =0; i<menuToggle.Length; i++) {
			menuToggle[i].SelectObj(type);		
		}
	}
	public void RunPanelIcon(int menu, int type){
		switch (menu) {
		// Menu 0 and any index other than 1 or 2 do nothing.
		case 0:
			break;
		case 1:
			mainWeaponPanel.RunPanelIcon(type);
			break;
		case 2:
			subWeaponPanel.RunPanelIcon(type);
			break;
		}
	}
}
