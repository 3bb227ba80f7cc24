/*
 * Unlock icon for a main weapon. Init reads whether the weapon named by item is enabled, forces
 * toggle entry id to match, and tints the icon yellow if it is. SetCustomData supplies the unlock
 * cost.
 */
using UnityEngine;

public class LvPanelMainIconButton : LvPanelIconButton {

	private MainWeaponInfoManager mainWeaponInfoManager;
	private MainWeaponData mainWeaponData;
	private MainWeaponLevel mainWeaponLevel;
	
	public override void SetCustomData ()
	{
		panelData.cube = mainWeaponData.enable_cube;
		enable = mainWeaponLevel.Enable;
	}

	public override void Init ()
	{
		mainWeaponInfoManager = GameObject.FindGameObjectWithTag("GameDataManager").GetComponent<MainWeaponInfoManager>();
		mainWeaponData = mainWeaponInfoManager.GetData(item);
		mainWeaponLevel = mainWeaponInfoManager.GetLevel(item);

		enable = mainWeaponLevel.Enable;

		for (int i=0; i<toggleObjs.Length; i++)
		{
			toggleObjs[i].ForceActiveObj(id, enable);
		}
		if (enable){
			icon.color = Color.yellow;
		}
	}
}
