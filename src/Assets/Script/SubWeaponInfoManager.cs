/*
 * Holds level and stat data for four sub-weapons, indexed 0 turret, 1 minif, 2 bomb, 3 shield.
 * InitSubWeaponData adds one SubWeaponLevel and one SubWeaponData component per weapon to this
 * GameObject. It loads levels from the DB and stats from the "subweapon-stat" text resource, one
 * JSON object per line. It then maps weapon names to indexes and pushes object counts to the
 * turret and minif buttons. The getters rely on InitAwake having run.
 */
using UnityEngine;
using System.Collections.Generic;

/*****************************************************************
 * SubWeaponInfoManager
 *****************************************************************/
public class SubWeaponInfoManager : MonoBehaviour
{
	private const int SUB_WEAPON_NUM = 4;
	
	private SubWeaponData[] subWeapons;
	private SubWeaponLevel[] subWeaponLevels;
	
	public AutoTurretButton turretButton;
	public MiniHelperButton minifButton;
	public NormalBombButton[] subButtons;
	public LvPanelIconButton[] iconButtons;
	/// <summary>
	/// Add throws on a duplicate key, so InitWeaponType and therefore InitSubWeaponData can run
	/// only once per instance.
	/// </summary>
	private Dictionary<string, int> weaponType = new Dictionary<string, int>();

	public void InitAwake()
	{
		InitSubWeaponData();
	}

	public void InitSubWeaponData()
	{
		LoadLevelFromDB();
		LoadInfoFromFile();
		InitWeaponType();
		
		// Runs after both loads because it reads levels and stat arrays.
		InitWeaponData();
		
		// Set after LoadFromDB, so the bomb is enabled whatever the stored value is.
		subWeaponLevels[2].Enable = true; // bomb always enabled
	}

	private void InitWeaponType()
	{
		weaponType.Add("turret", 0);
		weaponType.Add("minif" , 1);
		weaponType.Add("bomb"  , 2);
		weaponType.Add("shield", 3);

	}

	private void InitWeaponData()
	{
		SetTurretData("objNum");
		SetMinifData("objNum");
	}

	public void SetTurretData(string type)
	{
		switch (type)
		{
		case "objNum":
		{
			// Only "objNum" is handled; any other string does nothing. The stored level indexes
			// the stat array to give the button's count.
			int level = subWeaponLevels[0].GetLevel(type); // turret
			turretButton.SetTotalNum(subWeapons[0].GetValue(type, level));
			break;
		}
		}
	}

	public void SetMinifData(string type)
	{
		switch (type)
		{
		case "objNum":
		{
			int level = subWeaponLevels[1].GetLevel(type); // minif
			minifButton.SetTotalNum(subWeapons[1].GetValue(type, level));
			break;
		}
		}
	}
	

	// init level const value
	private void LoadLevelFromDB()
	{
		subWeaponLevels = new SubWeaponLevel[SUB_WEAPON_NUM];
		for (int i = 0; i < SUB_WEAPON_NUM; i++)
		{
			// Each call adds new components to this GameObject instead of reusing existing ones.
			subWeaponLevels[i] = gameObject.AddComponent<SubWeaponLevel>();
		}

		subWeaponLevels[0].myName = "turret";
		subWeaponLevels[1].myName = "minif";
		subWeaponLevels[2].myName = "bomb";
		subWeaponLevels[3].myName = "shield";

		for (int i = 0; i < SUB_WEAPON_NUM; i++)
		{
			subWeaponLevels[i].LoadFromDB();
		}
	}
	
	// load subweapon stat from json file
	private void LoadInfoFromFile()
	{
		subWeapons = new SubWeaponData[SUB_WEAPON_NUM];
		for (int i = 0; i < SUB_WEAPON_NUM; i++)
		{
			subWeapons[i] = gameObject.AddComponent<SubWeaponData>();
		}
		
		string fileName = "subweapon-stat";
		// Each line of the resource is parsed on its own as one JSON object.
		TextAsset textAsset = Resources.Load(fileName, typeof(TextAsset)) as TextAsset;
		System.IO.StringReader sr = new System.IO.StringReader(textAsset.text);
		
		while (true)
		{
			string line = sr.ReadLine();
			
			// 영역 끝에 도달
			if (line == null)
			{
				break;
			}

			Dictionary<string, object> rFile = Json.Read(line);
			// The "type" value picks the weapon slot 0..3. Missing keys leave a field unset, and a
			// later line with the same type overwrites only the fields it contains.
			int type = (int)rFile["type"];
			if (rFile.ContainsKey("power"))
			{
				// The cast throws InvalidCastException unless the parsed value is already an
				// int[].
				subWeapons[type].power = (int[])rFile["power"];
			}
			if (rFile.ContainsKey("speed"))
			{
				subWeapons[type].speed = (int[])rFile["speed"];
			}
			if (rFile.ContainsKey("defence"))
			{
				subWeapons[type].defence = (int[])rFile["defence"];
			}
			if (rFile.ContainsKey("cooltime"))
			{
				subWeapons[type].cooltime = (int[])rFile["cooltime"];
			}
			if (rFile.ContainsKey("objNum"))
			{
				subWeapons[type].objNum = (int[])rFile["objNum"];
			}
			if (rFile.ContainsKey("critical"))
			{
				subWeapons[type].critical = (int[])rFile["critical"];
			}
			if (rFile.ContainsKey("duration"))
			{
				subWeapons[type].duration = (int[])rFile["duration"];
			}
			if (rFile.ContainsKey("burst"))
			{
				subWeapons[type].burst = (int[])rFile["burst"];
			}
			if (rFile.ContainsKey("power_cube"))
			{
				subWeapons[type].power_cube = (int[])rFile["power_cube"];
			}
			if (rFile.ContainsKey("speed_cube"))
			{
				subWeapons[type].speed_cube = (int[])rFile["speed_cube"];
			}
			if (rFile.ContainsKey("defence_cube"))
			{
				subWeapons[type].defence_cube = (int[])rFile["defence_cube"];
			}
			if (rFile.ContainsKey("cooltime_cube"))
			{
				subWeapons[type].cooltime_cube = (int[])rFile["cooltime_cube"];
			}
			if (rFile.ContainsKey("objNum_cube"))
			{
				subWeapons[type].objNum_cube = (int[])rFile["objNum_cube"];
			}
			if (rFile.ContainsKey("critical_cube"))
			{
				subWeapons[type].critical_cube = (int[])rFile["critical_cube"];
			}
			if (rFile.ContainsKey("duration_cube"))
			{
				subWeapons[type].duration_cube = (int[])rFile["duration_cube"];
			}
			if (rFile.ContainsKey("burst_cube"))
			{
				subWeapons[type].burst_cube = (int[])rFile["burst_cube"];
			}
			if (rFile.ContainsKey("enable_cube"))
			{
				// Unlike the per-level arrays, enable_cube is a single int.
				subWeapons[type].enable_cube = (int)rFile["enable_cube"];
			}
		}
	}
	
	// return data by name
	public SubWeaponData GetData(string type)
	{
		// An unknown name throws KeyNotFoundException.
		return GetData(weaponType[type]);
	}
	// return data by type number
	public SubWeaponData GetData(int type)
	{
		// Only the upper bound is checked; a negative type throws.
		if (type >= SUB_WEAPON_NUM)
		{
			return null;
		}

		return subWeapons[type];
	}

	public SubWeaponLevel GetLevel(string type)
	{
		return GetLevel(weaponType[type]);
	}

	public SubWeaponLevel GetLevel(int type)
	{
		if (type >= SUB_WEAPON_NUM)
		{
			return null;
		}
		
		return subWeaponLevels[type];
	}

	// return subweapon's enable state
	public bool CheckEnable(int type)
	{
		// No bounds check, unlike GetLevel.
		return subWeaponLevels[type].Enable;
	}

	// return subweapon's cooltime
	public float GetCoolTime(int type)
	{
		// get level
		int level = subWeaponLevels[type].Cooltime;
		
		// return data
		return subWeapons[type].cooltime[level];
	}

	// enable SubWeaponButton
	public void SetButtonEnable(int type)
	{
		// subButtons is indexed by weapon type, so it needs an entry per type that is used.
		subButtons[type].EnableWeapon();
	}

	// enable LvPanelIconButton
	public void SetIconButtonEnable(int type)
	{
		iconButtons[type].EnableIcon();
	}
}
