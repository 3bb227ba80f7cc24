/*
 * Unlock icon for a sub weapon. Init forces toggle entry id active to match whether the weapon
 * named by item is enabled, and tints the icon yellow if it is. SetCustomData supplies the unlock
 * cost.
 */
using UnityEngine;

public class LvPanelSubIconButton : LvPanelIconButton {
	
	private SubWeaponInfoManager subWeaponInfoManager;
	private SubWeaponData subWeaponData;
	private SubWeaponLevel subWeaponLevel;
	
	public override void SetCustomData ()
	{
		panelData.cube = subWeaponData.enable_cube;
		enable = subWeaponLevel.Enable;

	}

	public override void Init ()
	{
		subWeaponInfoManager = GameObject.FindGameObjectWithTag("GameDataManager").GetComponent<SubWeaponInfoManager>();
		subWeaponData = subWeaponInfoManager.GetData(item);
		subWeaponLevel = subWeaponInfoManager.GetLevel(item);

		enable = subWeaponLevel.Enable;

		for (int i=0; i<toggleObjs.Length; i++)
		{
			toggleObjs[i].ForceActiveObj(id, enable);
		}
		if (enable){
			icon.color = Color.yellow;
		}
	}
}
