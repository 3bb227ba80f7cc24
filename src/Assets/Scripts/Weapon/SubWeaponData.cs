/*
 * Per-level tables for eight sub-weapon stats, plus matching cube tables, each indexed by level
 * and chosen by a stat name string. Every lookup returns -1 for an unknown name.
 */
using UnityEngine;

public class SubWeaponData : MonoBehaviour
{
	public bool enable;
	
	public int[] power;
	public int[] speed;
	public int[] defence;
	public int[] cooltime;
	public int[] critical;
	public int[] duration;
	public int[] objNum;
	public int[] burst;
	
	public int enable_cube;
	
	public int[] power_cube;
	public int[] speed_cube;
	public int[] defence_cube;
	public int[] cooltime_cube;
	public int[] critical_cube;
	public int[] duration_cube;
	public int[] objNum_cube;
	public int[] burst_cube;
	
	/// <summary>
	/// The level must run from 0 to GetMaxLevel(type) - 1; a level outside that range throws from
	/// the array access.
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
		case "cooltime":
			result = cooltime[level];
			break;
		case "critical":
			result = critical[level];
			break;
		case "duration":
			result = duration[level];
			break;
		case "objNum":
			result = objNum[level];
			break;
		case "burst":
			result = burst[level];
			break;
		}
		
		return result;
	}
	
	/// <summary>
	/// Counts the levels in a table: a power table of 5 entries gives 5, with valid levels 0 to 4.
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
		case "cooltime":
			result = cooltime.Length;
			break;
		case "critical":
			result = critical.Length;
			break;
		case "duration":
			result = duration.Length;
			break;
		case "objNum":
			result = objNum.Length;
			break;
		case "burst":
			result = burst.Length;
			break;
		}
		
		return result;
	}
		
	/// <summary>
	/// Reads the _cube table for the stat, which needs an entry at every level index asked for,
	/// whatever the value table's length.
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
		case "cooltime":
			result = cooltime_cube[level];
			break;
		case "critical":
			result = critical_cube[level];
			break;
		case "duration":
			result = duration_cube[level];
			break;
		case "objNum":
			result = objNum_cube[level];
			break;
		case "burst":
			result = burst_cube[level];
			break;
		}
		
		return result;
	}
}
