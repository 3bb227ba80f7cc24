using UnityEngine;

public class MainWeaponLevel : MonoBehaviour
{
	public string myName;

	private int power;
	private int critical;
	private int speed;
	private bool enable;

	public int Power
	{
		get { return power; }
		set { PlayerPrefs.SetInt(myName + "-power-lev", value); power = value; }
	}

	public int Critical
	{
		get { return critical; }
		set { PlayerPrefs.SetInt(myName + "-critical-lev", value); critical = value; }
	}

	public int Speed
	{
		get { return speed; }
		set { PlayerPrefs.SetInt(myName + "-speed-lev", value); speed = value; }
	}

	public bool Enable
	{
		get { return enable; }
		set { PlayerPrefs.SetInt(myName + "-enable", (value ? 1 : 0)); enable = value; }
	}

	public void LoadFromDB()
	{
		power = PlayerPrefs.GetInt(myName + "-power-lev");
		critical = PlayerPrefs.GetInt(myName + "-critical-lev");
		speed = PlayerPrefs.GetInt(myName + "-speed-lev");
		enable = PlayerPrefs.GetInt(myName + "-enable") == 1;
	}

	public int GetLevel(string type)
	{
		int result = -1;

		switch(type)
		{
		case "power":
			result = power;
			break;
		case "critical":
			result = critical;
			break;
		case "speed":
			result = speed;
			break;
		}

		return result;
	}

	public void AddLevel(string type, int value)
	{
		switch(type)
		{
		case "power":
			Power = power + value;
			break;
		case "critical":
			Critical = critical + value;
			break;
		case "speed":
			Speed = speed + value;
			break;
		}
	}
}
