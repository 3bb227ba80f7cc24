/*
 * Spawns a room's enemies from pooled objects and tracks when the room is cleared. A pattern is
 * built first, group by group through Init and AddEnemy, randomly from a level through
 * CreateRandomPattern, or from the rampage manager through CreateRampagePattern. Each fills
 * enemyData with groups and enemyInfo with one dead flag per enemy. Run starts the KillTheHero
 * coroutine, which walks every enemy in group order and skips entries whose dead flag is set.
 * Enemies report back through EnemyIsDead, which marks the room clear and notifies the minimap or
 * ends the rampage when its count reaches zero.
 */
using UnityEngine;
using System.Collections;

public class EnemyProvider : MonoBehaviour {
	public bool regen = false;

	// enemy 숫자 세는 친구
	private int enemyCount;
	private int totalNum;
	private EnemyProviderData[] enemyData;
	private EnemyRoomInfo[] enemyInfo;

	private Vector3 origPos;
	private Transform roomTransform;

	private bool enable = false;				// 사용 유무

	private bool rampageRoom = false;			// 램페이지 룸인가	
	public int roomIndex;						// 몇번째 Pattern 정보 사용하나
	private MinimapManager minimapManager;
	private bool roomClear = false;				// 방 클리어 유무

	public Vector3 OrigPos {
		set {
			origPos = value;
		}
	}

	public Transform RoomTransform {
		set {
			roomTransform = value;
		}
	}

	public bool Enabled {
		get {
			return enable;
		}
		set {
			enable = value;
		}
	}

	public bool RampageRoom {
		get {
			return rampageRoom;
		}
		set {
			rampageRoom = value;
		}
	}

	public bool RoomClear {
		get {
			return roomClear;
		}
	}

	#region Initialization
	/// <summary>
	/// The tagged MemoryPoolManager, GameManager and Rampage objects must exist when this component
	/// wakes.
	/// </summary>
	void Awake() {
		mpManager = GameObject.FindGameObjectWithTag("MemoryPoolManager").GetComponent<MemoryPoolManager>();
		minimapManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<MinimapManager>();
		rampageManager = GameObject.FindGameObjectWithTag("Rampage").GetComponent<RampageRoomManager>();
		enemyCount = 0;
	}

	/// <summary>
	/// Allocates empty groups for AddEnemy to fill; enemyInfo is built only when the last group is
	/// added.
	/// </summary>
	public void Init(int totalNum) {
		enemyData = new EnemyProviderData[totalNum];
		for (int i = 0; i < totalNum; i++) {
			enemyData[i] = new EnemyProviderData();
		}
		this.totalNum = totalNum;
	}

	private void RampageInit() {
		rampageEnemyInfo = rampageManager.GetEnemyInfo();
		totalNum = rampageEnemyInfo.TotalNum;
		enemyData = new EnemyProviderData[totalNum];
	}

	#endregion
	
	#region Create 방법
	// 적 종류, 수, 다음 적 까지의 시간 초기화
	public void AddEnemy(string name, int number, float duration) {
		// Calls beyond totalNum are dropped. The literal 0 selects the int overload of SetData, so
		// ignoreSpawn stays false. When the final group arrives, one EnemyRoomInfo is made per
		// enemy across all groups, so groups of 2 and 3 give five.
		if (enemyCount >= totalNum) return;

		enemyData[enemyCount].SetData(name, number, duration, 0);
		enemyCount++;

		if (enemyCount == totalNum) {
			int count = 0;

			for (int i = 0; i < enemyData.Length; i++) {
				count += enemyData[i].number;
			}

			enemyInfo = new EnemyRoomInfo[count];
			for (int i = 0; i < count; i++) {
				enemyInfo[i] = new EnemyRoomInfo();
			}
		}
	}
	#endregion

	#region Kill operation
	/// <summary>
	/// In a rampage room the live count and the finish flag are reset before spawning begins.
	/// </summary>
	public void Run() {
		if (!enable) return;

		if (rampageRoom) {
			finishSpawn = false;
			rampageEnemies = 0;
		}

		StartCoroutine("KillTheHero");
	}

	public void Stop() {
		if (!enable) return;
		StopCoroutine("KillTheHero");
	}
	
	/// <summary>
	/// Spawn points centre 8 units along x and -8 along z from origPos, with up to 4 units of
	/// random offset on each axis. magicianTeleport enemies get origPos instead, and robotTeleport
	/// enemies get both points. Returns -1 when the pool gives no object, otherwise 0.
	/// </summary>
	private int SpawnEnemy(string name, int index) {
		float x = Random.Range(-4.0f, 4.0f);
		float z = Random.Range(-4.0f, 4.0f);
		Vector3 spawnPos = new Vector3(origPos.x + x + 8, 0.0f, origPos.z + z - 8);
		MemoryPool memoryPool = mpManager.GetEnemyMemoryPool(name);
		GameObject enemyObject = memoryPool.NewItem();

		if (enemyObject != null) {
			Enemy enemy = enemyObject.GetComponent<Enemy>();
			enemyObject.transform.parent = roomTransform;

			if (enemy.magicianTeleport) {
				enemy.Move(origPos, Quaternion.identity, memoryPool, index, enemyInfo, this);
			} else if(enemy.robotTeleport) {
				enemy.Move(spawnPos, origPos, Quaternion.identity, memoryPool, index, enemyInfo, this);
			} else {
				enemy.Move(spawnPos, Quaternion.identity, memoryPool, index, enemyInfo, this);
			}
		} else {
			return -1;
		}

		return 0;
	}

	/// <summary>
	/// index counts every enemy in group order to match enemyInfo. A failed spawn steps j and index
	/// back and retries after two seconds, unless the group has ignoreSpawn, in which case that
	/// enemy is skipped. The wait after each enemy is the group's duration, or nextEnemyTime after
	/// its last member.
	/// </summary>
	IEnumerator KillTheHero() {
		int index = -1;
		int spawnResult = 0;

		for (int i = 0; i < totalNum; i++) {
			for (int j = 0; j < enemyData[i].number; j++) {
				index++;
				if (enemyInfo[index].dead) continue;
				
				spawnResult = SpawnEnemy(enemyData[i].name, index);

				if (rampageRoom && (spawnResult == 0)) {
					lock (rampageLock) {
						rampageEnemies++;
					}
				}

				if (spawnResult < 0 && !enemyData[i].ignoreSpawn) {
					j--;
					index--;
					yield return new WaitForSeconds(2.0f);
				} else {
					if (j == enemyData[i].number - 1) {
						yield return new WaitForSeconds(enemyData[i].nextEnemyTime);
					} else {
						yield return new WaitForSeconds(enemyData[i].duration);
					}
				}
			}
		}

		// If every rampage enemy died before spawning ended, EnemyIsDead could not clear the room
		// while finishSpawn was false, so the check is repeated here.
		if (rampageRoom) {
			if (rampageEnemies == 0) {
				roomClear = true;
				rampageManager.StopRampage(true);
			}

			finishSpawn = true;
		}
	}
	#endregion

	// level에 따라 적 개수가 달라진다.
	int CreateTotalEnemyNum(int patternLevel) {
		// Level 9 becomes 10, giving a minimum of (int)1.5+2=3 and a maximum of 4+2=6. The integer
		// Random.Range excludes the maximum, so this yields 3 to 5 groups.
		patternLevel++;

		int minNum = (int)(3.0f * ((float)patternLevel / 20.0f)) + 2;
		int maxNum = (int)(8.0f * ((float)patternLevel / 20.0f)) + 2;
		return Random.Range(minNum, maxNum);
	}

	#region Rampage
	// RampagePattern 제작
	public void CreateRampagePattern(int roomIndex) {
		// Group data comes from the rampage manager instead of being generated; rampage clearing
		// counts live spawns, so the total here only sizes enemyInfo.
		this.roomIndex = roomIndex;
		RampageInit();

		for (int i = 0; i < totalNum; i++) {
			enemyData[i] = rampageEnemyInfo.GetEnemyData(i);
		}

		totalEnemyNum = 0;
		for (int i = 0; i < totalNum; i++) {
			totalEnemyNum += enemyData[i].number;
		}

		enemyInfo = new EnemyRoomInfo[totalEnemyNum];
		for (int i = 0; i < totalEnemyNum; i++) {
			enemyInfo[i] = new EnemyRoomInfo();
		}
	}
	
	/// <summary>
	/// Guards rampageEnemies, which both the spawn coroutine and EnemyIsDead change.
	/// </summary>
	private object rampageLock = new object();
	private int rampageEnemies = 0;
	private bool finishSpawn = false;

	private MemoryPoolManager mpManager;
	private int totalEnemyNum = 0;

	private RampageRoomManager rampageManager;
	private RampageEnemyInfo rampageEnemyInfo;
	#endregion

	// randomRange - 0, 1
	public void CreateRandomPattern(int patternLevel, int randomRange, RoomObject roomObject) {
		// Each group picks an enemy type from roomObject for this level. A group has 1 or 2
		// members (the integer range excludes 3), a spacing up to one second and a delay of 0 to 2
		// seconds before the next group.
		float minDuration = 0.0f;
		float maxDuration = 1.0f;
		int maxEnemyNumber = 3;
		roomIndex = patternLevel;

		Init(CreateTotalEnemyNum(patternLevel));

		for (int i = 0; i < totalNum; i++) {
			int enemyIndex = roomObject.GetEnemy(patternLevel, randomRange);
			enemyData[i].name = roomObject.enemy[enemyIndex].name;
			enemyData[i].duration = Random.Range(minDuration, maxDuration);
			enemyData[i].number = Random.Range(1, maxEnemyNumber);
			enemyData[i].nextEnemyTime = Random.Range(0.0f, 2.0f);
		}

		totalEnemyNum = 0;

		for (int i = 0; i < totalNum; i++) {
			totalEnemyNum += enemyData[i].number;
		}

		// The room's enemies are added to the shared game totals and also kept for this room's
		// clear check.
		GlobalGameData.instance.TotalEnemyNum += totalEnemyNum;
		GlobalGameData.instance.MaxEnemyNum += totalEnemyNum;

		enemyInfo = new EnemyRoomInfo[totalEnemyNum];
		for (int i = 0; i < totalEnemyNum; i++) {
			enemyInfo[i] = new EnemyRoomInfo();
		}
    }

	/// <summary>
	/// Rampage rooms clear only when no spawned enemy remains and spawning has finished; other
	/// rooms clear when totalEnemyNum reaches zero.
	/// </summary>
	public void EnemyIsDead() {
		if (roomClear) {
			Debug.Log("what?! this room is already cleared!");
		}

		if (rampageRoom) {
			lock (rampageLock) {
				rampageEnemies--;

				if (rampageEnemies == 0 && finishSpawn) {
					roomClear = true;
					rampageManager.StopRampage(true);
				}
			}
		} else {
			totalEnemyNum--;

			if (totalEnemyNum == 0) {
				roomClear = true;
				minimapManager.EnableEnemyClear(roomIndex, true);
			}
		}
	}
}
