/*
 * Confirms the level-up detail panel by spending M or G cubes, either to unlock an item or to
 * raise one of its stats by a level. ClickButton reads the LevelupPanelData held by the parent
 * LevelupSubPanel and picks level and data objects through SetBaseData. It then runs SetEnable, or
 * SetLevel followed by FindNextLevel and UpdateIconLabel. Each step branches on panelType being
 * "skill", "main" or "sub". InitAwake and InitStart must both run before the first click.
 */
using UnityEngine;

public class LvDetailPanelOKButton : MonoBehaviour {
	public GameObject panel;
	public PlayerUpgradePanel playerUpgradePanel;
	private LevelupSubPanel detailPanel;
	
	private PlayerSkillInfoManager playerSkillInfoManager;
	private PlayerSkillLevel playerSkillLevel;
	private PlayerSkillData playerSkillData;
	private Player player;
	private GunController gunController;

	private SubWeaponInfoManager subWeaponInfoManager;
	private SubWeaponLevel subWeaponLevel;
	private SubWeaponData subWeaponData;
	
	private MainWeaponInfoManager mainWeaponInfoManager;
	private MainWeaponLevel mainWeaponLevel;
	private MainWeaponData mainWeaponData;

	private LvPlayerSkillPanel playerSkillPanel;
	private LvSubWeaponPanel subWeaponPanel;
	private LvMainWeaponPanel mainWeaponPanel;

	public UIToggleObject toggleObj;
	public UIToggleObject subPanelToggle;
	public UIToggleObject mainPanelToggle;
	
	/// <summary>
	/// All three info managers are read from the same GameDataManager-tagged object, and
	/// GunController must sit on the Player object.
	/// </summary>
	public void InitAwake () {
		detailPanel = transform.parent.gameObject.GetComponent<LevelupSubPanel>();
		subWeaponInfoManager = GameObject.FindGameObjectWithTag("GameDataManager").GetComponent<SubWeaponInfoManager>();
		mainWeaponInfoManager = GameObject.FindGameObjectWithTag("GameDataManager").GetComponent<MainWeaponInfoManager>();
		playerSkillInfoManager = GameObject.FindGameObjectWithTag("GameDataManager").GetComponent<PlayerSkillInfoManager>();
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
		gunController = player.gameObject.GetComponent<GunController>();
	}

	/// <summary>
	/// Walks two levels up to UpgradePanel/levelPanels and caches the three category panels used
	/// for icon colour and label refreshes.
	/// </summary>
	public void InitStart()
	{
		// Get panels
		Transform levelPanels = transform.parent.parent.FindChild("UpgradePanel").FindChild("levelPanels");
		Transform mainPanel = levelPanels.FindChild("MainWeaponPanel");
		Transform skillPanel = levelPanels.FindChild("SkillPanel");
		Transform subPanel = levelPanels.FindChild("SubWeaponPanel");

		playerSkillPanel = skillPanel.GetComponent<LvPlayerSkillPanel>();
		mainWeaponPanel = mainPanel.GetComponent<LvMainWeaponPanel>();
		subWeaponPanel = subPanel.GetComponent<LvSubWeaponPanel>();
	}

	/// <summary>
	/// Caches level and data for the item named by panelData.parent in the current category. The
	/// other categories' fields keep values from earlier clicks.
	/// </summary>
	void SetBaseData()
	{
		switch (detailPanel.panelData.panelType)
		{
			case "skill":
				playerSkillLevel = playerSkillInfoManager.GetLevel(detailPanel.panelData.parent);
				playerSkillData = playerSkillInfoManager.GetData(detailPanel.panelData.parent);
				break;
			case "main":
				mainWeaponLevel = mainWeaponInfoManager.GetLevel(detailPanel.panelData.parent);
				mainWeaponData = mainWeaponInfoManager.GetData(detailPanel.panelData.parent);
				break;
			case "sub":
				subWeaponLevel = subWeaponInfoManager.GetLevel(detailPanel.panelData.parent);
				subWeaponData = subWeaponInfoManager.GetData(detailPanel.panelData.parent);
				break;
		}
	}

	/// <summary>
	/// Skills only set the flag. Main and sub weapons also force toggle entry id active, select it,
	/// and enable that item's buttons.
	/// </summary>
	void SetEnable()
	{
		switch (detailPanel.panelData.panelType)
		{
			case "skill":
				playerSkillLevel.Enable = true;
				break;
			case "main":
				mainWeaponLevel.Enable = true;
				mainPanelToggle.ForceActiveObj(detailPanel.panelData.id, true);
				mainPanelToggle.SelectObj(detailPanel.panelData.id);
				mainWeaponInfoManager.SetButtonEnable(detailPanel.panelData.id);
				mainWeaponInfoManager.SetIconButtonEnable(detailPanel.panelData.id);
				break;
			case "sub":
				subWeaponLevel.Enable = true;
				subPanelToggle.ForceActiveObj(detailPanel.panelData.id, true);
				subPanelToggle.SelectObj(detailPanel.panelData.id);
				subWeaponInfoManager.SetButtonEnable(detailPanel.panelData.id);
				subWeaponInfoManager.SetIconButtonEnable(detailPanel.panelData.id);
				break;
		}
	}

	/// <summary>
	/// Adds one level to the stat named by panelData.type and applies it to gameplay at once.
	/// </summary>
	void SetLevel()
	{
		switch (detailPanel.panelData.panelType)
		{
			case "skill":
				playerSkillLevel.AddLevel(detailPanel.panelData.type, 1);
				ApplySkillLevel();
				break;
			case "main":
				mainWeaponLevel.AddLevel(detailPanel.panelData.type, 1);
				ApplyMainWeaponLevel();
				break;
			case "sub":
				subWeaponLevel.AddLevel(detailPanel.panelData.type, 1);
				ApplySubWeaponLevel();
				break;
		}
	}

	void ApplySkillLevel()
	{
		switch(detailPanel.panelData.type)
		{
		// Speed values are tenths: a stored value of 55 gives SetSpeed(5.5).
		case "speed":
			int level = playerSkillLevel.GetLevel(detailPanel.panelData.type);
			int value = playerSkillData.GetValue(detailPanel.panelData.type, level);
			player.SetSpeed(value/10.0F);
			break;
		// Power and critical are handed to GunController without a value. Any other type gains the
		// level without being applied.
		case "power":
			gunController.ApplyPlayerSkillPower();
			break;
		case "critical":
			gunController.ApplyPlayerSkillCritical();
			break;
		}
	}

	/// <summary>
	/// Reads back the new level and clamps it to maxLevel. At the cap, cube becomes -1 and the icon
	/// turns yellow. Otherwise cube is the price of currLevel+1. Example: with maxLevel 4, a new
	/// level of 3 gives GetCube(type, 4), and a new level of 4 gives -1.
	/// </summary>
	void FindNextLevel()
	{
		switch (detailPanel.panelData.panelType) {
		case "skill":
			detailPanel.panelData.currLevel = playerSkillLevel.GetLevel(detailPanel.panelData.type);
			if (detailPanel.panelData.currLevel > detailPanel.panelData.maxLevel) {
				detailPanel.panelData.currLevel = detailPanel.panelData.maxLevel;
			}
			if (detailPanel.panelData.currLevel >= detailPanel.panelData.maxLevel) {
				detailPanel.panelData.cube = -1;
				playerSkillPanel.ChangeIconColor(detailPanel.panelData.item_num, detailPanel.panelData.type_num, Color.yellow);
			} else {
				detailPanel.panelData.cube = playerSkillData.GetCube(detailPanel.panelData.type, detailPanel.panelData.currLevel+1);
			}
			break;
		case "main":
			detailPanel.panelData.currLevel = mainWeaponLevel.GetLevel(detailPanel.panelData.type);
			if (detailPanel.panelData.currLevel > detailPanel.panelData.maxLevel) {
				detailPanel.panelData.currLevel = detailPanel.panelData.maxLevel;
			}
			if (detailPanel.panelData.currLevel >= detailPanel.panelData.maxLevel) {
				detailPanel.panelData.cube = -1;
				mainWeaponPanel.ChangeIconColor(detailPanel.panelData.item_num, detailPanel.panelData.type_num, Color.yellow);
			} else {
				detailPanel.panelData.cube = mainWeaponData.GetCube(detailPanel.panelData.type, detailPanel.panelData.currLevel+1);
			}
			break;
		case "sub":
			detailPanel.panelData.currLevel = subWeaponLevel.GetLevel(detailPanel.panelData.type);
			if (detailPanel.panelData.currLevel > detailPanel.panelData.maxLevel) {
				detailPanel.panelData.currLevel = detailPanel.panelData.maxLevel;
			}
			if (detailPanel.panelData.currLevel >= detailPanel.panelData.maxLevel) {
				detailPanel.panelData.cube = -1;
				subWeaponPanel.ChangeIconColor(detailPanel.panelData.item_num, detailPanel.panelData.type_num, Color.yellow);
			} else {
				detailPanel.panelData.cube = subWeaponData.GetCube(detailPanel.panelData.type, detailPanel.panelData.currLevel+1);
			}
			break;
		}
	}

	/// <summary>
	/// Cube totals are refreshed here because the price was already deducted.
	/// </summary>
	void UpdateIconLabel()
	{
		switch (detailPanel.panelData.panelType)
		{
			case "skill":
				playerSkillPanel.UpdateIconLabel(detailPanel.panelData.item_num, detailPanel.panelData.type_num);
				break;
			case "main":
				mainWeaponPanel.UpdateIconLabel(detailPanel.panelData.item_num, detailPanel.panelData.type_num);
				break;
			case "sub":
				subWeaponPanel.UpdateIconLabel(detailPanel.panelData.item_num, detailPanel.panelData.type_num);
				break;
		}
		playerUpgradePanel.UpdateCubeValue();
	}

	void ApplyMainWeaponLevel()
	{
		gunController.ApplyMainWeaponData(detailPanel.panelData.parent, detailPanel.panelData.type);
	}

	/// <summary>
	/// Only the "turret" and "minif" parents are applied here. Other parents only gain the level.
	/// </summary>
	void ApplySubWeaponLevel()
	{
		switch (detailPanel.panelData.parent)
		{
		case "turret":
			subWeaponInfoManager.SetTurretData(detailPanel.panelData.type);
			break;
		case "minif":
			subWeaponInfoManager.SetMinifData(detailPanel.panelData.type);
			break;
		}
	}

	public void ClickButton()
	{
		// A maxed stat icon selects toggle state 1 and returns before any cubes are charged, so a
		// cube of -1 is never paid.
		if (detailPanel.panelData.currLevel == detailPanel.panelData.maxLevel && !detailPanel.panelData.enableType)
		{
			toggleObj.SelectObj(1);
			return;
		}

		// Must run first, since SetEnable and SetLevel dereference the fields it fills.
		SetBaseData();
		int gunPoints;
		
		// A cubeType of 0 pays with MCube, and any other value pays with GCube.
		if (detailPanel.panelData.cubeType == 0) {
			gunPoints = GlobalGameData.instance.MCube;
		} else {
			gunPoints = GlobalGameData.instance.GCube;
		}
		// The cost is affordable when the balance is at least the cost. For example, 120 MCube
		// against a cost of 100 leaves 20 after the negative add.
		if (gunPoints >= detailPanel.panelData.cube) {
			if (detailPanel.panelData.cubeType == 0) {
				GlobalGameData.instance.AddMCube(-detailPanel.panelData.cube, true);
			} else {
				GlobalGameData.instance.AddGCube(-detailPanel.panelData.cube, true);
			}

			// Unlocks close the detail panel. Level-ups keep it open and show the next level and
			// cost.
			if (detailPanel.panelData.enableType)
			{
				SetEnable();
				playerUpgradePanel.UpdateCubeValue();
				detailPanel.gameObject.SetActive(false);
			}
			else
			{
				SetLevel();
				toggleObj.SelectObj(3);
				if (!detailPanel.panelData.enableType)
				{
					// FindNextLevel must precede UpdatePanel so the panel gets the clamped level
					// and the new cost.
					FindNextLevel();
					UpdateIconLabel();
					detailPanel.UpdatePanel(detailPanel.panelData.currLevel, detailPanel.panelData.cube);
				}
			}
		} else {
			// An unaffordable purchase only switches toggleObj to state 2.
			toggleObj.SelectObj(2);
		}
	}
}
