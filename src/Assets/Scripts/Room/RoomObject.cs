/*
 * Describes one room: its wall, ground and door objects, up to four neighbour room indices, and
 * the enemy types it can spawn. On Awake it builds EnemyProviderData entries from the name and
 * level arrays and counts how many enemies exist per level. GetEnemy then turns a pattern level
 * into a random enemy index: it picks a level, scales it to the room's level count and chooses an
 * enemy inside that level's group.
 */
using UnityEngine;

using System;

public class RoomObject : MonoBehaviour
{	
	public GameObject[] walls;
	
	public GameObject wall_null;
	
	public GameObject[] grounds;

	public GameObject[] doors;
	
	private int[] adjacentRoomIndex;
	private int adjRoomCount;
	
	public string[] enemyName;
	public int[] enemyLevel;
	
	public EnemyProviderData[] enemy;
	private int[] enemyLevelCount;
	
	// Origin Door / Wall / Ground
	public bool wallOrigin;
	public bool groundOrigin;
	public bool doorOrigin;
	
	public string stageName;
	public int stageLevel;
	public int interiorLevel;
	
	public bool endStage;
	
	public int BossIndex;
	
	/// <summary>
	/// Highest room level; SelectEnemyLevel clamps to it and NormalizeLevel divides by it.
	/// </summary>
	private int UpperBoundRoomLevel = 20;
	
	public int EnemyTypeNum
	{
		get { return enemyLevel.Length; }
	}
	
	public int WallNum
	{
		get { return walls.Length; }
	}
	
	public int GroundNum
	{
		get { return grounds.Length; }
	}
	
	public int DoorNum
	{
		get { return doors.Length; }
	}
	
	void Awake()
	{
		InitEnemyInfo();
	}
	
	public int MaxEnemyLevel()
	{
		int maxLevel = 0;
		for(int i = 0; i < enemyLevel.Length; ++i)
		{
			if (enemyLevel[i] > maxLevel)
			{
				maxLevel = enemyLevel[i];
			}
		}
		
		return maxLevel;
	}
	
	private void CountEnemyLevel()
	{
		int maxLevel = MaxEnemyLevel();
		
		// One counter per level from 1 to the highest level. Every enemy level must be at least 1,
		// since level 1 maps to slot 0, and enemyName and enemyLevel must have the same length.
		enemyLevelCount = new int[maxLevel];
		
		for(int i = 0; i < enemyLevel.Length; ++i)
		{
			int index = enemy[i].level - 1;
			++enemyLevelCount[index];
		}
	}
	
	private void InitEnemyInfo()
	{
		int enemyLength = enemyName.Length;
		enemy = new EnemyProviderData[enemyLength];
		
		for(int i = 0; i < enemyLength; ++i)
		{
			enemy[i] = new EnemyProviderData();
		}
		
		for(int i = 0; i < enemyLength; ++i)
		{
			enemy[i].name = enemyName[i];
			enemy[i].level = enemyLevel[i];
		}
		
		CountEnemyLevel();
		
		// Four neighbour slots, where -1 means empty; AddAdjRoom fills them in order and ignores a
		// fifth call.
		adjacentRoomIndex = new int[4];
		for(int i = 0; i < adjacentRoomIndex.Length; ++i)
		{
			adjacentRoomIndex[i] = -1;
		}
	}
	
	public void AddAdjRoom(int index)
	{
		if (adjRoomCount >= 4)
		{
			return;	
		}
		
		adjacentRoomIndex[adjRoomCount] = index;
		++adjRoomCount;
	}
	
	private int NormalizeLevel(int level)
	{
		int maxLevelType = enemyLevelCount.Length;
		
		// Scales a level in 0 to 20 onto 1 to the number of enemy levels. With 4 levels, 10 gives
		// 40/20 = 2, while 3 gives 12/20 = 0, which is raised to 1.
		int normalized = (level * maxLevelType) / UpperBoundRoomLevel;
		
		if (normalized <= 0)
			normalized = 1;
		
		return normalized;
	}
	
	private int SelectEnemyLevel(int patternLevel, int randomRange)
	{
		// wide min max - -1 ~ 1
		int min = patternLevel - randomRange;
		// if (min == 0) patternLevel = 1; min = 0; max = 2
		if (min < 0)
			min = 1;
		
		
		// if (max == 20) patternLevel = 19; min = 18; max = 20 
		int max = patternLevel + randomRange;
		if (max > UpperBoundRoomLevel)
			max = UpperBoundRoomLevel;
		
		// Integer Random.Range excludes its upper bound, hence max + 1; pattern 5 with range 2
		// gives a level from 3 to 7.
		return UnityEngine.Random.Range(min, max + 1);
	}
	
	public int GetEnemy(int patternLevel, int randomRange)
	{
		int min = 0;
		int max = 0;
		
		int selectedEnemyLevel = SelectEnemyLevel(patternLevel, randomRange);
		int normalizedLevel = NormalizeLevel(selectedEnemyLevel);
		
		// Skips the enemies of all lower levels to find where the chosen level's group starts,
		// which needs the enemy arrays ordered by ascending level. With counts [3, 2, 4] and level
		// 2, min is 3 and max is 4, so index 3 or 4 comes back.
		for(int i = 0; i < normalizedLevel - 1; ++i)
		{
			min += enemyLevelCount[i];
		}
		
		max = min + enemyLevelCount[normalizedLevel - 1] - 1;
		
		return UnityEngine.Random.Range(min, max + 1);
	}
	
	public int[] GetAdjRooms()
	{
		// Returns the internal array itself, so a caller's changes affect this room.
		return adjacentRoomIndex;
	}
}
