using UnityEngine;
using System.Collections.Generic;

/*****************************************************************
 * MainWeaponInfoManager
 *****************************************************************/
public class MainWeaponInfoManager : MonoBehaviour
{
	private const int MAIN_WEAPON_NUM = 6;

	// same order as GunController's guns
	private string[] weaponNames = { "handgun", "shotgun", "autorifle", "flamethrower", "lasergun", "rocketlauncher" };

	private MainWeaponData[] mainWeapons;
	private MainWeaponLevel[] mainWeaponLevels;

	public UIButton[] gunButtons;			// gun buttons of the weapon circle
	public LvPanelIconButton[] iconButtons;
	private Dictionary<string, int> weaponType = new Dictionary<string, int>();

	public void InitAwake()
	{
		for (int i = 0; i < MAIN_WEAPON_NUM; i++)
		{
			weaponType.Add(weaponNames[i], i);
		}

		LoadLevelFromDB();
		LoadInfoFromFile();

		mainWeaponLevels[0].Enable = true; // handgun always enabled

		// only unlocked guns can be picked in the weapon circle
		for (int i = 0; i < gunButtons.Length; i++)
		{
			gunButtons[i].enabled = mainWeaponLevels[i].Enable;
		}
	}

	// init level const value
	private void LoadLevelFromDB()
	{
		mainWeaponLevels = new MainWeaponLevel[MAIN_WEAPON_NUM];
		for (int i = 0; i < MAIN_WEAPON_NUM; i++)
		{
			mainWeaponLevels[i] = gameObject.AddComponent<MainWeaponLevel>();
			mainWeaponLevels[i].myName = weaponNames[i];
			mainWeaponLevels[i].LoadFromDB();
		}
	}

	// load main weapon stat from json file
	private void LoadInfoFromFile()
	{
		mainWeapons = new MainWeaponData[MAIN_WEAPON_NUM];
		for (int i = 0; i < MAIN_WEAPON_NUM; i++)
		{
			mainWeapons[i] = gameObject.AddComponent<MainWeaponData>();
		}

		TextAsset textAsset = Resources.Load("mainweapon-stat", typeof(TextAsset)) as TextAsset;
		System.IO.StringReader sr = new System.IO.StringReader(textAsset.text);

		string line;
		while ((line = sr.ReadLine()) != null)
		{
			Dictionary<string, object> rFile = Json.Read(line);
			MainWeaponData data = mainWeapons[(int)rFile["type"]];

			data.power = (int[])rFile["power"];
			data.critical = (int[])rFile["critical"];
			data.speed = (int[])rFile["speed"];
			data.power_cube = (int[])rFile["power_cube"];
			data.critical_cube = (int[])rFile["critical_cube"];
			data.speed_cube = (int[])rFile["speed_cube"];
			data.enable_cube = (int)rFile["enable_cube"];
		}
	}

	public MainWeaponData GetData(string type)
	{
		return mainWeapons[weaponType[type]];
	}

	public MainWeaponLevel GetLevel(string type)
	{
		return mainWeaponLevels[weaponType[type]];
	}

	// enable gun button of the weapon circle
	public void SetButtonEnable(int type)
	{
		gunButtons[type].enabled = true;
	}

	// enable LvPanelIconButton
	public void SetIconButtonEnable(int type)
	{
		iconButtons[type].EnableIcon();
	}
}
