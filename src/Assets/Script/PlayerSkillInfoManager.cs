using UnityEngine;
using System.Collections.Generic;

/*****************************************************************
 * PlayerSkillInfoManager
 *****************************************************************/
public class PlayerSkillInfoManager : MonoBehaviour
{
	private const int PLAYER_SKILL_NUM = 1;

	private string[] skillNames = { "player" };

	private PlayerSkillData[] playerSkills;
	private PlayerSkillLevel[] playerSkillLevels;
	private Dictionary<string, int> skillType = new Dictionary<string, int>();

	public void InitAwake()
	{
		for (int i = 0; i < PLAYER_SKILL_NUM; i++)
		{
			skillType.Add(skillNames[i], i);
		}

		LoadLevelFromDB();
		LoadInfoFromFile();

		playerSkillLevels[0].Enable = true; // player skill always enabled
	}

	// init level const value
	private void LoadLevelFromDB()
	{
		playerSkillLevels = new PlayerSkillLevel[PLAYER_SKILL_NUM];
		for (int i = 0; i < PLAYER_SKILL_NUM; i++)
		{
			playerSkillLevels[i] = gameObject.AddComponent<PlayerSkillLevel>();
			playerSkillLevels[i].myName = skillNames[i];
			playerSkillLevels[i].LoadFromDB();
		}
	}

	// load player skill stat from json file
	private void LoadInfoFromFile()
	{
		playerSkills = new PlayerSkillData[PLAYER_SKILL_NUM];
		for (int i = 0; i < PLAYER_SKILL_NUM; i++)
		{
			playerSkills[i] = gameObject.AddComponent<PlayerSkillData>();
		}

		TextAsset textAsset = Resources.Load("playerskill-stat", typeof(TextAsset)) as TextAsset;
		System.IO.StringReader sr = new System.IO.StringReader(textAsset.text);

		string line;
		while ((line = sr.ReadLine()) != null)
		{
			Dictionary<string, object> rFile = Json.Read(line);
			PlayerSkillData data = playerSkills[(int)rFile["type"]];

			data.power = (int[])rFile["power"];
			data.speed = (int[])rFile["speed"];
			data.defence = (int[])rFile["defence"];
			data.critical = (int[])rFile["critical"];
			data.dash_cooltime = (int[])rFile["dash_cooltime"];
			data.power_cube = (int[])rFile["power_cube"];
			data.speed_cube = (int[])rFile["speed_cube"];
			data.defence_cube = (int[])rFile["defence_cube"];
			data.critical_cube = (int[])rFile["critical_cube"];
			data.dash_cooltime_cube = (int[])rFile["dash_cooltime_cube"];
			data.enable_cube = (int)rFile["enable_cube"];
		}
	}

	public PlayerSkillData GetData(string type)
	{
		return GetData(skillType[type]);
	}

	public PlayerSkillData GetData(int type)
	{
		return playerSkills[type];
	}

	public PlayerSkillLevel GetLevel(string type)
	{
		return GetLevel(skillType[type]);
	}

	public PlayerSkillLevel GetLevel(int type)
	{
		return playerSkillLevels[type];
	}
}
