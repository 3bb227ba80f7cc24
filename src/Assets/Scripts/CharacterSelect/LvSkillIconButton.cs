/*
 * Player-skill stat icon in the level-up grid. Init looks up the skill named by item and tints the
 * icon yellow when unlock icons are enabled or stat icons reach their cap. SetCustomData and
 * UpdateCustomIconLabels derive the same level, cap and next cost for the detail panel and for the
 * labels.
 */
using UnityEngine;

public class LvSkillIconButton : LevelupIconButton {

	private PlayerSkillInfoManager playerSkillInfoManager;
	private PlayerSkillData playerSkillData;
	private PlayerSkillLevel playerSkillLevel;

	public override void SetCustomData()
	{
		panelData.currLevel = playerSkillLevel.GetLevel(type);
		// The cap is one below GetMaxLevel, so 5 gives 4, and reaching it sets cube to -1.
		panelData.maxLevel = playerSkillData.GetMaxLevel(type) - 1;
		if (panelData.currLevel == panelData.maxLevel) {
			panelData.cube = -1;
		} else {
			panelData.cube = playerSkillData.GetCube(type, panelData.currLevel+1);
		}
	}

	public override void Init ()
	{
		playerSkillInfoManager = GameObject.FindGameObjectWithTag("GameDataManager").GetComponent<PlayerSkillInfoManager>();
		playerSkillData = playerSkillInfoManager.GetData(item);
		playerSkillLevel = playerSkillInfoManager.GetLevel(item);
		
		if (enableType)
		{
			if (playerSkillLevel.Enable)
			{
				icon.color = Color.yellow;
			}
		}
		else
		{
			int level = playerSkillLevel.GetLevel(type);
			int max_level = playerSkillData.GetMaxLevel(type) - 1;
			
			if (level == max_level)
			{
				icon.color = Color.yellow;
			}
		}
	}

	public override void UpdateCustomIconLabels()
	{
		int level = playerSkillLevel.GetLevel(type);
		int max_level = playerSkillData.GetMaxLevel(type)-1;
		levelLabel.text = string.Empty + level;
		if (level == max_level) {
			cubeLabel.text = "MAX";
		} else {
			if (cubeType == 0) {cubeLabel.text = "M.";}
			else if (cubeType == 1) {cubeLabel.text = "G.";}
			cubeLabel.text += playerSkillData.GetCube(type, level+1);
		}
	}
}
