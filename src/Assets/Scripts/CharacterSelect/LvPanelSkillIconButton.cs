/*
 * Unlock icon for a player skill. Init looks up the skill named by item, and SetCustomData
 * supplies its unlock cost and enabled state before the detail panel opens.
 */
using UnityEngine;

public class LvPanelSkillIconButton : LvPanelIconButton {
	
	private PlayerSkillInfoManager playerSkillInfoManager;
	private PlayerSkillData playerSkillData;
	private PlayerSkillLevel playerSkillLevel;
	
	public override void SetCustomData ()
	{
		panelData.cube = playerSkillData.enable_cube;
		enable = playerSkillLevel.Enable;
	}
	
	public override void Init ()
	{
		playerSkillInfoManager = GameObject.FindGameObjectWithTag("GameDataManager").GetComponent<PlayerSkillInfoManager>();
		playerSkillData = playerSkillInfoManager.GetData(item);
		playerSkillLevel = playerSkillInfoManager.GetLevel(item);
	}
}
