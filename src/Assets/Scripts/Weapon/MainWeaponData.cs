using UnityEngine;

public class MainWeaponData : MonoBehaviour
{
	public int[] power;
	public int[] critical;
	public int[] speed;

	public int enable_cube;

	public int[] power_cube;
	public int[] critical_cube;
	public int[] speed_cube;

	public int GetValue(string type, int level)
	{
		int result = -1;

		switch(type)
		{
		case "power":
			result = power[level];
			break;
		case "critical":
			result = critical[level];
			break;
		case "speed":
			result = speed[level];
			break;
		}

		return result;
	}

	public int GetMaxLevel(string type)
	{
		int result = -1;

		switch(type)
		{
		case "power":
			result = power.Length;
			break;
		case "critical":
			result = critical.Length;
			break;
		case "speed":
			result = speed.Length;
			break;
		}

		return result;
	}

	public int GetCube(string type, int level)
	{
		int result = -1;

		switch(type)
		{
		case "power":
			result = power_cube[level];
			break;
		case "critical":
			result = critical_cube[level];
			break;
		case "speed":
			result = speed_cube[level];
			break;
		}

		return result;
	}
}
