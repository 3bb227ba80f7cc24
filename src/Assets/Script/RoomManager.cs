/*
 * Builds a stage of roomTotal randomly decorated rooms plus one boss room, and keeps each room's
 * type, distance and event flag. It also drives the enemy provider of each normal room. Generate
 * must run first: it allocates every per-room array, and the CreateRoom calls it makes fill
 * doorPos and roomObjectNum, which CreateDoor reuses later. Callers then place rooms with
 * SetRoomPos, add doors, and record distances and maxDistance before calling CalculateCountOfDist
 * and PickRoomOfDist. Rooms whose index equals doorToNext, StageKeyRoom, RampageRoom or
 * FieldShopRoom are skipped by the normal enemy start and stop calls.
 */
using UnityEngine;

/****************************************************************
 * RoomManager
 ****************************************************************/
public class RoomManager : MonoBehaviour
{
	/// <summary>
	/// Indexed by style number in CreateRoom, by stage or level in InitEnemyProvider, GetStageName
	/// and GetInteriorLevel, and by room index in CreateDoor and GetAdjRooms.
	/// </summary>
	public RoomObject[] roomObjects;
	/// <summary>
	/// Generate replaces this with a fresh array of roomTotal entries, one per normal room, so the
	/// boss room never has a provider here.
	/// </summary>
	public EnemyProvider[] enemyProvider;
	/// <summary>
	/// Number of normal rooms; rooms and roomInfo get one extra slot for the boss room.
	/// </summary>
	public int roomTotal = 20;
	/// <summary>
	/// Grid-to-world scale used by SetRoomPos on x and z only, e.g. grid (2, 0, -3) becomes (20, 0,
	/// -30) with the default 10.
	/// </summary>
	public float space = 10f;
	private int maxDistance;

	private GameObject[] rooms;
	/// <summary>
	/// Number of rooms at each distance, filled by CalculateCountOfDist and read by PickRoomOfDist.
	/// </summary>
	private int[] countEachDistance;
	private GameObject bossRoom;
	public GameObject[] stageBoss;
	
	// room position
	private Vector3[] doorPos;
	
	/// <summary>
	/// One entry per room slot, created up front in Generate so the setters never hit null.
	/// </summary>
	private Room[] roomInfo;
	/// <summary>
	/// Set by SetRoomActive and read by GetCurrRoomPos and GetCurrRoomObj; it stays 0 until the
	/// first SetRoomActive call.
	/// </summary>
	private int currRoom;

	/// <summary>
	/// Slot that Generate fills with the boss room; it equals the extra last slot only while
	/// roomTotal keeps its default of 20.
	/// </summary>
	[HideInInspector]
	public int BossRoomIndex = 20;
	private int anvilRoom;

	// event room
	[HideInInspector]
	public int StageKeyRoom;
	[HideInInspector]
	public int RampageRoom;
	/// <summary>
	/// Room whose child boss door InitBossRoom links to BossRoomIndex.
	/// </summary>
	private int doorToNext;
	[HideInInspector]
	public int FieldShopRoom;

	/// <summary>
	/// Style last passed to CreateRoom; CreateDoor reads it, so doors use the same style as the
	/// walls.
	/// </summary>
	private int roomObjectNum;

	public int MaxDistance
	{
		get { return maxDistance; }
		set { maxDistance = value; }
	}
	public int AnvilRoom
	{
		get { return anvilRoom; }
		set { anvilRoom = value; }
	}
	public int DoorToNext
	{
		get { return doorToNext; }
		set { doorToNext = value; }
	}
	
	/// <summary>
	/// Four door offsets, one per door type, are rewritten on every CreateRoom call.
	/// </summary>
	void Awake()
	{
		doorPos = new Vector3[4];
	}

	// create all rooms
	public void Generate(int roomObjectNum)
	{
		rooms = new GameObject[roomTotal + 1];
		roomInfo = new Room[roomTotal + 1];
		enemyProvider = new EnemyProvider[roomTotal];

		for (int i = 0; i < roomTotal + 1; i++)
		{
			roomInfo[i] = new Room();
		}
		
		// Each normal room starts as an empty GameObject at the origin, so the pieces CreateRoom
		// adds keep their offsets as local positions and follow the room once SetRoomPos moves it.
		for (int i = 0; i < roomTotal; i++)
		{
			rooms[i] = new GameObject();
			CreateRoom(rooms[i], roomObjectNum);
			
			rooms[i].name = "room" + i;
			rooms[i].tag = "Room";

			rooms[i].AddComponent<EnemyProvider>();
			enemyProvider[i] = rooms[i].GetComponent<EnemyProvider>();
		}
		
		// The boss room gets no EnemyProvider and is placed directly, because SetRoomPos ignores
		// indexes at or above roomTotal.
		rooms[BossRoomIndex] = new GameObject();
		rooms[BossRoomIndex].name = "boss_room";
		rooms[BossRoomIndex].tag = "Room";
		CreateRoom(rooms[BossRoomIndex], roomObjectNum);
		
		rooms[BossRoomIndex].transform.position = new Vector3(1024f, 0f, 1024f);
	}

	// create a room
	void CreateRoom(GameObject room, int roomObjectNum)
	{
		this.roomObjectNum = roomObjectNum;

		// Every piece is instantiated at an offset while the room is still at the origin, then
		// parented to the room.
		GameObject o;
		int wallIndex, groundIndex, flip;

		// set wall position
		Vector3 wallPos1 = new Vector3(8.0f, 5.2f, 1.2f);
		Vector3 wallPos2 = new Vector3(17.2f, 5.2f, -8.0f);
		Vector3 wallPos3 = new Vector3(-1.2f, 5.2f, -8.0f);
		Vector3 wallPos4 = new Vector3(8.0f, 5.2f, -17.2f);
		Vector3 groundPos = new Vector3(8.0f, -1.2f, -8.0f);
		
		// check wall orientation
		if (roomObjects[roomObjectNum].wallOrigin == true)
		{
			// Only the two randomized walls are lowered; the null walls 3 and 4 keep y = 5.2.
			wallPos1.y = 0;
			wallPos2.y = 0;
		}
		
		// check ground orientation
		if (roomObjects[roomObjectNum].groundOrigin == true)
		{
			groundPos.y = 0;
		}
		
		// set door position
		if (roomObjects[roomObjectNum].doorOrigin == true)
		{
			// doorPos[type] is an offset from the room position; CreateDoor adds the room's
			// position, because doors are created after the room has been placed.
			doorPos[0] = new Vector3(8.0f, 0, 0f);
			doorPos[1] = new Vector3(16.0f, 0, -8.0f);
			doorPos[2] = new Vector3(8.0f, 0, -16.0f);
			doorPos[3] = new Vector3(0f, 0, -8.0f);
		}
		else
		{
			doorPos[0] = new Vector3(7.9f, 0, -0.2f);
			doorPos[1] = new Vector3(15.8f, 0, -7.9f);
			doorPos[2] = new Vector3(8.1f, 0, -15.8f);
			doorPos[3] = new Vector3(0.2f, 0, -8.1f);
		}
		
		// create wall 1
		wallIndex = Random.Range(0, roomObjects[roomObjectNum].WallNum);
		
		// Wall 1 is a random prefab from the style, turned 180 degrees.
		o = Instantiate(roomObjects[roomObjectNum].walls[wallIndex],
						wallPos1,
						Quaternion.AngleAxis(180.0f, Vector3.up)) as GameObject;
		
		// A coin flip mirrors the wall through a negative x scale, and the scale is set outright
		// to magnitude 10.
		flip = Random.Range(0, 2); // flip wall
		if (flip == 1)
		{
			o.transform.localScale = new Vector3(-10f, 10f, 10f);
		}
		
		o.transform.parent = room.transform;
		
		// create wall 2
		wallIndex = Random.Range(0, roomObjects[roomObjectNum].WallNum);
		
		o = Instantiate(roomObjects[roomObjectNum].walls[wallIndex],
						wallPos2,
						Quaternion.AngleAxis(-90.0f, Vector3.up)) as GameObject;
		
		flip = Random.Range(0, 2); // flip wall
		if (flip == 1)
		{
			o.transform.localScale = new Vector3(-10f, 10f, 10f);
		}
		
		o.transform.parent = room.transform;
		
		// create wall null 3
		o = Instantiate(roomObjects[roomObjectNum].wall_null,
						wallPos3,
						Quaternion.AngleAxis(90.0f, Vector3.up)) as GameObject;
		
		// The two remaining sides always use the style's wall_null prefab with no random choice.
		o.transform.parent = room.transform;
		
		// create wall null 4
		o = Instantiate(roomObjects[roomObjectNum].wall_null,
						wallPos4,
						Quaternion.identity) as GameObject;
		
		o.transform.parent = room.transform;
		
		// create ground
		groundIndex = Random.Range(0, roomObjects[roomObjectNum].GroundNum);
		
		// The ground is a random prefab; its x and z match the centre offset (8, -8) that
		// CreateStageBoss also uses.
		o = Instantiate(roomObjects[roomObjectNum].grounds[groundIndex],
						groundPos,
						Quaternion.identity) as GameObject;
		
		o.transform.parent = room.transform;
	}

	// set room position
	public void SetRoomPos(int index, Vector3 pos)
	{
		// Out-of-range indexes, including the boss room, are ignored; negative indexes are not
		// checked.
		if (index >= roomTotal)
		{
			return;
		}

		pos.x *= space;
		pos.z *= space;
		rooms[index].transform.position = pos;
		// The provider gets the already scaled world position and the room transform.
		enemyProvider[index].OrigPos = pos;
		enemyProvider[index].RoomTransform = rooms[index].transform;
	}

	// create room doors
	// index : own room index
	// type : door direction
	// nextRoom : index of room to move on
	public void CreateDoor(int index, int type, int nextRoom)
	{
		GameObject o;
		// Uses the style stored by the last CreateRoom call, so this only works after Generate.
		int doorIndex = Random.Range(0, roomObjects[roomObjectNum].DoorNum);

		// The rotation is 90 * type + 180 degrees; type 1, for example, gives 270.
		o = Instantiate(roomObjects[roomObjectNum].doors[doorIndex],
						doorPos[type] + rooms[index].transform.position,
						Quaternion.AngleAxis((90 * type) + 180, Vector3.up)) as GameObject;
		
		o.transform.parent = rooms[index].transform;
		
		// A door prefab without DoorCtrl is still placed, but it is not linked to any room.
		DoorCtrl ctrl = o.GetComponent<DoorCtrl>();
		if (ctrl != null)
		{
			ctrl.NextRoom = nextRoom;
			ctrl.CurrRoom = index;
			ctrl.Type = type;
		}
		
		// add adjacent room
		roomObjects[index].AddAdjRoom(nextRoom);
	}

	// create a stage boss
	public void CreateStageBoss(int boss)
	{
		// An out-of-range boss number spawns nothing; otherwise the boss appears at the room
		// centre turned -135 degrees.
		if (boss >= stageBoss.Length)
		{
			return;
		}

		GameObject o;
		Vector3 pos = rooms[BossRoomIndex].transform.position
						+ new Vector3(8.0f, 0, -8.0f);
		
		o = Instantiate(stageBoss[boss],
						pos,
						Quaternion.AngleAxis(-45 - 90, Vector3.up)) as GameObject;
		
		o.transform.parent = rooms[BossRoomIndex].transform;
	}

	// get room position
	public Vector3 GetRoomPos(int index)
	{
		return rooms[index].transform.position;
	}

	/// <summary>
	/// Minimap coordinates are the world x and z.
	/// </summary>
	public Vector2 GetMiniRoomPos(int index)
	{
		return new Vector2(rooms[index].transform.position.x, rooms[index].transform.position.z);
	}

	public Vector3 GetCurrRoomPos()
	{
		return rooms[currRoom].transform.position;
	}

	// save the room type
	public void SetRoomType(int index, int type)
	{
		// The boss room's type is neither stored nor read; GetRoomType returns -1 for it.
		if (index < roomTotal)
		{
			roomInfo[index].type = type;
		}
	}
	
	// get the room type
	public int GetRoomType(int index)
	{
		if (index < roomTotal)
		{
			return roomInfo[index].type;
		}
		return -1;
	}

	// return room transform for brick pattern
	public Transform GetRoomTransform(int index)
	{
		// Unlike the other getters, this accepts the boss room slot (indexes up to roomTotal).
		if (index < roomTotal + 1)
		{
			return rooms[index].transform;
		}
		return null;
	}
	
	// activate or deactivate select room
	public void SetRoomActive(int index, bool active)
	{
		// currRoom is updated even when deactivating, so after hiding room i it still reports i.
		currRoom = index;

		Transform roomTransform = rooms[index].transform;

		// Only direct children are checked for IObjectControl; grandchildren are left untouched.
		int childCount = roomTransform.childCount;
		
		for (int i = 0; i < childCount; i++)
		{
			Transform child = roomTransform.GetChild(i);
			IObjectControl goControl = child.GetComponent<IObjectControl>();
			if (goControl != null)
			{
				if (active)
				{
					goControl.StartObject();
				}
				else
				{
					goControl.StopObject();
				}
			}
		}
	}

	// init monster provider
	public void InitEnemyProvider(int stage, int index)
	{
		// Room 0 never gets an enemy pattern.
		if (index == 0)
		{
			enemyProvider[index].Enabled = false;
			return;
		}

		enemyProvider[index].Enabled = true;
		
		// The rampage room gets a rampage pattern; every other room gets a random pattern with the
		// fixed argument 2 and the stage's style data.
		if (index == RampageRoom)
		{
			enemyProvider[index].CreateRampagePattern(index);
			enemyProvider[index].RampageRoom = true;
		}
		else
		{
			enemyProvider[index].CreateRandomPattern(index, 2, roomObjects[stage]);
		}

	}

	// check a rooom enable normal monster provider
	private bool StartEventRoom(int index)
	{
		// Returns true for event rooms, which StartEnemyProvider then skips; the empty branches
		// only serve as matches.
		bool disable = true;
		if (index == doorToNext)
		{
		}
		else if (index == StageKeyRoom)
		{
		}
		else if (index == RampageRoom)
		{
		}
		else if (index == FieldShopRoom)
		{
		}
		else
		{
			disable = false;
		}
		return disable;
	}
	
	// check a rooom disable normal monster provider
	private bool StopEventRoom(int index)
	{
		// Same test as StartEventRoom, used so event rooms are also excluded from stopping.
		bool disable = true;
		if (index == doorToNext)
		{
		}
		else if (index == StageKeyRoom)
		{
		}
		else if (index == RampageRoom)
		{
		}
		else if (index == FieldShopRoom)
		{
		}
		else
		{
			disable = false;
		}
		return disable;
	}

	// activate monster provider
	public void StartEnemyProvider(int index)
	{
		if (index >= roomTotal)
		{
			return;
		}

		if (!StartEventRoom(index))
		{
			enemyProvider[index].Run();
		}
	}

	/// <summary>
	/// Bypasses the event-room check, so RampageRoom must be set before this runs.
	/// </summary>
	public void StartRampageEnemyProvider()
	{
		enemyProvider[RampageRoom].Run();
	}
	
	public void StopRampageEnemyProvider()
	{
		enemyProvider[RampageRoom].Stop();
	}
	
	// deactivate monster provider
	public void StopEnemyProvider(int index)
	{
		if (index >= roomTotal)
		{
			return;
		}
		
		if (!StopEventRoom(index))
		{
			enemyProvider[index].Stop();
		}
	}

	// save the room distance
	public void SetRoomDistance(int index, int distance)
	{
		if (index >= roomTotal)
		{
			return;
		}

		roomInfo[index].distance = distance;
	}

	// get the room distance
	public int GetRoomDistance(int index)
	{
		// Returns 0 for the boss room, the same value as a real distance of 0.
		if (index >= roomTotal)
		{
			return 0;
		}

		return roomInfo[index].distance;
	}

	public void CalculateCountOfDist()
	{
		// maxDistance must be set beforehand; a value of zero or less leaves the old counts in
		// place.
		if (maxDistance <= 0)
		{
			return;
		}

		// The array is sized maxDistance + 1 so distance == maxDistance is counted; each room's
		// distance must lie in 0..maxDistance.
		countEachDistance = new int[maxDistance + 1];
		for (int i = 0; i < maxDistance; i++)
		{
			countEachDistance[i] = 0;
		}
		for (int i = 0; i < roomTotal; i++)
		{
			int dist = roomInfo[i].distance;
			countEachDistance[dist]++;
		}
	}

	// get room index of some disance
	public int PickRoomOfDist(int distance)
	{
		// Distances above the maximum are clamped to maxDistance.
		if (distance >= maxDistance)
		{
			distance = maxDistance;
		}

		// Chooses the n-th room at this distance: if rooms 3, 7 and 12 are at distance 2 and pick
		// is 1, room 3 is skipped and 7 is returned. If no room matches, -1 is returned.
		int pick = Random.Range(0, countEachDistance[distance]);

		for (int i = 0; i < roomTotal; i++)
		{
			if (roomInfo[i].distance == distance)
			{
				if (pick == 0)
				{
					return i;
				}
				else
				{
					pick--;
				}
			}
		}

		return -1;
	}

	public void SetEventRoom(int index, bool isEvent)
	{
		// Marking a room as an event room disables its provider, except for the rampage room,
		// which stays enabled.
		roomInfo[index].IsEvent = isEvent;
		if (index == RampageRoom)
		{
			enemyProvider[index].Enabled = true;
		}
		else
		{
			enemyProvider[index].Enabled = false;
		}
	}

	public bool IsEventRoom(int index)
	{
		return roomInfo[index].IsEvent;
	}

	public string GetStageName(int level)
	{
		return roomObjects[level].stageName;
	}

	public int GetInteriorLevel(int level)
	{
		return roomObjects[level].interiorLevel;
	}

	// create a door direct to the boss room
	public void InitBossRoom()
	{
		DoorCtrl doorCtrl;
		// Looks up the child by the name Unity gives an instantiated "boss-door" prefab, so a room
		// without one throws here.
		Transform t = rooms[this.DoorToNext].transform.FindChild("boss-door(Clone)");

		doorCtrl = t.GetComponent<DoorCtrl>();
		doorCtrl.NextRoom = BossRoomIndex;
		doorCtrl.CurrRoom = this.DoorToNext;
		doorCtrl.Type = 1; // door index for forceObject
	}

	public GameObject GetCurrRoomObj()
	{
		// The boss room has no provider; for other rooms the provider sits on the room GameObject
		// itself.
		if (currRoom == BossRoomIndex)
		{
			return rooms[BossRoomIndex];
		}
		else
		{
			return enemyProvider[currRoom].gameObject;
		}
	}

	public int[] GetAdjRooms(int index)
	{
		return roomObjects[index].GetAdjRooms();
	}
}
