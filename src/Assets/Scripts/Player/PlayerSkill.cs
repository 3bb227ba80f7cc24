/*
 * Holds the player's skill tables and current levels. PlayerSkillData keeps per-level value and
 * cube tables for five stats, all indexed by level. PlayerSkillLevel keeps the current level of
 * each stat in PlayerPrefs under keys built from myName, so a level read by GetLevel can be passed
 * to GetValue or GetCube. Both classes pick a stat by string and return -1 for an unknown one.
 */
using UnityEngine;

public class PlayerSkillData : MonoBehaviour
{
	public bool enable;
	
	public int[] power;
	public int[] speed;
	public int[] defence;
	public int[] critical;
	public int[] dash_cooltime;
	
	public int enable_cube;
	
	public int[] power_cube;
	public int[] speed_cube;
	public int[] defence_cube;
	public int[] critical_cube;
	public int[] dash_cooltime_cube;
	
	/// <summary>
	/// Returns the table entry at the given level; the level must run from 0 to GetMaxLevel(type) -
	/// 1 or the array access throws.
	/// </summary>
	public int GetValue(string type, int level)
	{
		int result = -1;
		
		switch(type)
		{
		case "power":
			result = power[level];
			break;
		case "speed":
			result = speed[level];
			break;
		case "defence":
			result = defence[level];
			break;
		case "critical":
			result = critical[level];
			break;
		case "dash_cooltime":
			result = dash_cooltime[level];
			break;
		}
		
		return result;
	}
	
	/// <summary>
	/// Returns the number of levels in the table, which is one more than the highest valid level
	/// index.
	/// </summary>
	public int GetMaxLevel(string type)
	{
		int result = -1;
		
		switch(type)
		{
		case "power":
			result = power.Length;
			break;
		case "speed":
			result = speed.Length;
			break;
		case "defence":
			result = defence.Length;
			break;
		case "critical":
			result = critical.Length;
			break;
		case "dash_cooltime":
			result = dash_cooltime.Length;
			break;
		}
		
		return result;
	}
		
	/// <summary>
	/// Same lookup as GetValue, but in the matching _cube table, which needs an entry at every
	/// level index asked for.
	/// </summary>
	public int GetCube(string type, int level)
	{
		int result = -1;
		
		switch(type)
		{
		case "power":
			result = power_cube[level];
			break;
		case "speed":
			result = speed_cube[level];
			break;
		case "defence":
			result = defence_cube[level];
			break;
		case "critical":
			result = critical_cube[level];
			break;
		case "dash_cooltime":
			result = dash_cooltime_cube[level];
			break;
		}
		
		return result;
	}
}

public class PlayerSkillLevel : MonoBehaviour
{
	/// <summary>
	/// Prefix of every PlayerPrefs key; components that share a myName read and write the same
	/// keys.
	/// </summary>
	public string myName;
	
	private int power;
	private int speed;
	private int defence;
	private int critical;
	private int dash_cooltime;
	
	private bool enable;
	
	public int Power
	{
		get { return power; }
		// Each setter writes PlayerPrefs first and then the field, so the stored level and the
		// in-memory level stay equal.
		set { PlayerPrefs.SetInt(myName + "-power-lev", value); power = value; }
	}
	
	public int Speed
	{
		get { return speed; }
		set { PlayerPrefs.SetInt(myName + "-speed-lev", value); speed = value; }
	}
	
	public int Defence
	{
		get { return defence; }
		set { PlayerPrefs.SetInt(myName + "-defence-lev", value); defence = value; }
	}
	
	public int Critical
	{
		get { return critical; }
		set { PlayerPrefs.SetInt(myName + "-critical-lev", value); critical = value; }
	}
	
	public int Dash_cooltime
	{
		get { return dash_cooltime; }
		set { PlayerPrefs.SetInt(myName + "-dash_cooltime-lev", value); dash_cooltime = value; }
	}
	
	public bool Enable
	{
		get {return enable;}
		set {PlayerPrefs.SetInt(myName + "-enable", (value ? 1 : 0)); enable = value; }
	}
	
	/// <summary>
	/// Fills the fields straight from PlayerPrefs without going through the setters, so nothing is
	/// written back; a missing key gives level 0 and enable false.
	/// </summary>
	public void LoadFromDB()
	{
		if(PlayerPrefs.HasKey(myName + "-power-lev"))
			power = PlayerPrefs.GetInt(myName + "-power-lev");
		else
			power = 0;
		
		if(PlayerPrefs.HasKey(myName + "-speed-lev"))
			speed = PlayerPrefs.GetInt(myName + "-speed-lev");
		else
			speed = 0;
		
		if(PlayerPrefs.HasKey(myName + "-defence-lev"))
			defence = PlayerPrefs.GetInt(myName + "-defence-lev");
		else
			defence = 0;
		
		if(PlayerPrefs.HasKey(myName + "-critical-lev"))
			critical = PlayerPrefs.GetInt(myName + "-critical-lev");
		else
			critical = 0;
		
		if(PlayerPrefs.HasKey(myName + "-dash_cooltime-lev"))
			dash_cooltime = PlayerPrefs.GetInt(myName + "-dash_cooltime-lev");
		else
			dash_cooltime = 0;
		
		if(PlayerPrefs.HasKey(myName + "-enable"))
			enable = (PlayerPrefs.GetInt(myName + "-enable") == 1) ? true : false;
		else
			enable = false;
	}
		
	public int GetLevel(string type)
	{
		int result = -1;
		
		switch(type)
		{
		case "power":
			result = power;
			break;
		case "speed":
			result = speed;
			break;
		case "defence":
			result = defence;
			break;
		case "critical":
			result = critical;
			break;
		case "dash_cooltime":
			result = dash_cooltime;
			break;
		}
		
		return result;
	}
	
	/// <summary>
	/// Goes through the property setters, so the new level is saved at once. With myName "player"
	/// and power 2, AddLevel("power", 1) stores 3 under "player-power-lev". The sum is not checked
	/// against the table length, and an unknown type changes nothing.
	/// </summary>
	public void AddLevel(string type, int value)
	{
		switch(type)
		{
		case "power":
			Power = power + value;
			break;
		case "speed":
			Speed = speed + value;
			break;
		case "defence":
			Defence = defence + value;
			break;
		case "critical":
			Critical = critical + value;
			break;
		case "dash_cooltime":
			Dash_cooltime = dash_cooltime + value;
			break;
		}
	}
}
