/*
 * Main-weapon stat icon in the level-up grid. Init looks up the weapon named by item,
 * SetCustomData fills the shared panel data with level, cap and next cost, and
 * UpdateCustomIconLabels redraws the level and price text.
 */
using UnityEngine;

public class LvMainIconButton : LevelupIconButton {

	private MainWeaponInfoManager mainWeaponInfoManager;
	private MainWeaponData mainWeaponData;
	private MainWeaponLevel mainWeaponLevel;
	
	public override void SetCustomData()
	{
		panelData.currLevel = mainWeaponLevel.GetLevel(type);
		// The cap is one below GetMaxLevel, so 5 gives 4, and cube -1 marks the top level.
		panelData.maxLevel = mainWeaponData.GetMaxLevel(type) - 1;
		if (panelData.currLevel == panelData.maxLevel) {
			panelData.cube = -1;
		} else {
			panelData.cube = mainWeaponData.GetCube(type, panelData.currLevel+1);
		}
	}

	public override void Init ()
	{
		mainWeaponInfoManager = GameObject.FindGameObjectWithTag("GameDataManager").GetComponent<MainWeaponInfoManager>();
		mainWeaponData = mainWeaponInfoManager.GetData(item);
		mainWeaponLevel = mainWeaponInfoManager.GetLevel(item);

		if (enableType)
		{
			if (mainWeaponLevel.Enable)
			{
				icon.color = Color.yellow;
			}
		}
		else
		{
			int level = mainWeaponLevel.GetLevel(type);
			int max_level = mainWeaponData.GetMaxLevel(type) - 1;
			
			if (level == max_level)
			{
				icon.color = Color.yellow;
			}
		}
	}

	public override void UpdateCustomIconLabels()
	{
		int level = mainWeaponLevel.GetLevel(type);
		int max_level = mainWeaponData.GetMaxLevel(type)-1;
		levelLabel.text = string.Empty + level;
		if (level == max_level) {
			cubeLabel.text = "MAX";
		} else {
			if (cubeType == 0) {cubeLabel.text = "M.";}
			else if (cubeType == 1) {cubeLabel.text = "G.";}
			// Appends the next level's price to the prefix, as in "M.150".
			cubeLabel.text += mainWeaponData.GetCube(type, level+1);
		}
	}
}
