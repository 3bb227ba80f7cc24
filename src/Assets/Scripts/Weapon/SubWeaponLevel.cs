/*
 * Keeps the current level of each of eight sub-weapon stats, plus an enabled flag, in PlayerPrefs
 * under keys made from myName and a stat suffix. LoadFromDB fills the fields from storage and
 * GetLevel reads them by stat name. AddLevel and the property setters change them and write the
 * new value back at once.
 */
using UnityEngine;

public class SubWeaponLevel : MonoBehaviour
{
	/// <summary>
	/// Must be set before LoadFromDB or any setter runs; components with the same name share one
	/// set of keys.
	/// </summary>
	public string myName;
	
	private int power;
	private int speed;
	private int defence;
	private int cooltime;
	private int objNum;
	private int critical;
	private int duration;
	private int burst;
	private bool enable;
	
	public int Power
	{
		get { return power; }
		// Writes to PlayerPrefs before updating the field, keeping the two equal; every property
		// below follows the same pattern.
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
	
	public int Cooltime
	{
		get { return cooltime; }
		set { PlayerPrefs.SetInt(myName + "-cooltime-lev", value); cooltime = value; }
	}
	
	public int ObjNum
	{
		get { return objNum; }
		set { PlayerPrefs.SetInt(myName + "-objNum-lev", value); objNum = value; }
	}
	
	public int Critical
	{
		get { return critical; }
		set { PlayerPrefs.SetInt(myName + "-critical-lev", value); critical = value; }
	}
	
	public int Duration
	{
		get { return duration; }
		set { PlayerPrefs.SetInt(myName + "-duration-lev", value); duration = value; }
	}
	
	public int Burst
	{
		get { return burst; }
		set { PlayerPrefs.SetInt(myName + "-burst-lev", value); burst = value; }
	}
	
	public bool Enable
	{
		get {return enable;}
		// Stored as 1 or 0, since PlayerPrefs keeps integers rather than booleans.
		set {PlayerPrefs.SetInt(myName + "-enable", (value ? 1 : 0)); enable = value; }
	}
	
	/// <summary>
	/// Assigns the fields directly instead of using the setters, so loading never writes; a key not
	/// yet stored gives level 0 or false.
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
		
		if(PlayerPrefs.HasKey(myName + "-cooltime-lev"))
			cooltime = PlayerPrefs.GetInt(myName + "-cooltime-lev");
		else
			cooltime = 0;
		
		if(PlayerPrefs.HasKey(myName + "-objNum-lev"))
			objNum = PlayerPrefs.GetInt(myName + "-objNum-lev");
		else
			objNum = 0;
		
		if(PlayerPrefs.HasKey(myName + "-critical-lev"))
			critical = PlayerPrefs.GetInt(myName + "-critical-lev");
		else
			critical= 0;
		
		if(PlayerPrefs.HasKey(myName + "-duration-lev"))
			duration = PlayerPrefs.GetInt(myName + "-duration-lev");
		else
			duration = 0;
		
		if(PlayerPrefs.HasKey(myName + "-burst-lev"))
			burst = PlayerPrefs.GetInt(myName + "-burst-lev");
		else
			burst = 0;
		
		if(PlayerPrefs.HasKey(myName + "-enable"))
			enable = (PlayerPrefs.GetInt(myName + "-enable") == 1) ? true : false;
		else
			enable = false;
	}
		
	/// <summary>
	/// Returns -1 for a name that is not one of the eight stats.
	/// </summary>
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
		case "cooltime":
			result = cooltime;
			break;
		case "critical":
			result = critical;
			break;
		case "duration":
			result = duration;
			break;
		case "objNum":
			result = objNum;
			break;
		case "burst":
			result = burst;
			break;
		}
		
		return result;
	}
	
	/// <summary>
	/// Uses the setters, so each change is saved immediately. With myName "mine" and burst 1,
	/// AddLevel("burst", 2) stores 3 under "mine-burst-lev". A negative value lowers the level the
	/// same way, and an unknown name changes nothing.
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
		case "cooltime":
			Cooltime = cooltime + value;
			break;
		case "critical":
			Critical = critical + value;
			break;
		case "duration":
			Duration = duration + value;
			break;
		case "objNum":
			ObjNum = objNum + value;
			break;
		case "burst":
			Burst = burst + value;
		break;
		}
	}
}
