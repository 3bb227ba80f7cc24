using UnityEngine;

/// <summary>
/// Sub-weapon stat icon, built like the skill and main-weapon icons but reading SubWeaponData and
/// SubWeaponLevel for the weapon named by item.
/// </summary>
public class LvSubIconButton : LevelupIconButton {
	
	private SubWeaponInfoManager subWeaponInfoManager;
	private SubWeaponData subWeaponData;
	private SubWeaponLevel subWeaponLevel;
	
	public override void SetCustomData()
	{
		panelData.currLevel = subWeaponLevel.GetLevel(type);
		panelData.maxLevel = subWeaponData.GetMaxLevel(type) - 1;
		if (panelData.currLevel == panelData.maxLevel) {
			panelData.cube = -1;
		} else {
			panelData.cube = subWeaponData.GetCube(type, panelData.currLevel+1);
		}
	}

	public override void Init ()
	{
		subWeaponInfoManager = GameObject.FindGameObjectWithTag("GameDataManager").GetComponent<SubWeaponInfoManager>();
		subWeaponData = subWeaponInfoManager.GetData(item);
		subWeaponLevel = subWeaponInfoManager.GetLevel(item);

		// Unlock icons turn yellow once the weapon is enabled, and stat icons turn yellow once
		// their level equals the cap.
		if (enableType)
		{
			if (subWeaponLevel.Enable)
			{
				icon.color = Color.yellow;
			}
		}
		else
		{
			int level = subWeaponLevel.GetLevel(type);
			int max_level = subWeaponData.GetMaxLevel(type) - 1;
			
			if (level == max_level)
			{
				icon.color = Color.yellow;
			}
		}
	}

	public override void UpdateCustomIconLabels()
	{
		int level = subWeaponLevel.GetLevel(type);
		int max_level = subWeaponData.GetMaxLevel(type)-1;
		// With GetMaxLevel 5 and level 2, the label shows 2 and the price of level 3. At level 4
		// the cost label shows MAX.
		levelLabel.text = string.Empty + level;
		if (level == max_level) {
			cubeLabel.text = "MAX";
		} else {
			if (cubeType == 0) {cubeLabel.text = "M.";}
			else if (cubeType == 1) {cubeLabel.text = "G.";}
			cubeLabel.text += subWeaponData.GetCube(type, level+1);
		}
	}
}
