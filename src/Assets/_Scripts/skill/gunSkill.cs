/*
 * Holds per-level arrays of minimum values, maximum values and gold for a named gun skill, with a
 * 0-based current level. The level properties are derived from the array lengths.
 */
using UnityEngine;

public class GunSkill : MonoBehaviour
{
	public string myName;

	public int[] minValue;
	public int[] maxValue;
	public int[] gold;
	
	public int totalLevel;

	private int level;	//start with 0
	
	public void Init(int totalLevel)
	{
		this.totalLevel = totalLevel;
		minValue = new int[totalLevel];
		maxValue = new int[totalLevel];
		gold = new int[totalLevel];
	}
	
	public int MaxLevel
	{
		get
		{
			// This is the last valid index; for example, Init(5) gives levels 0 to 4 and MaxLevel
			// 4.
			return minValue.Length - 1;
		}
	}
	
	public int Level
	{
		get{return level;}
		set{level = value;}
	}
	
	public bool LevelIsMax
	{
		get{return (level == MaxLevel) ? true : false; }
	}
	
	public bool HaveMaxValue
	{
		// This is true whenever maxValue has entries, which after Init means totalLevel is above
		// 0.
		get{return (maxValue.Length > 0) ? true : false;}
	}
	
}
