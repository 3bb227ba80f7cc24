/*
 * Builds a random dungeon on a 10x10 grid and then constructs it in the scene. makeNewMap clears
 * the grid and any objects tagged Room, grows a connected set of rooms from the centre by random
 * recursive expansion, and tops it up to maxRoom by forcing neighbour cells. It then finds the
 * bounding box of occupied cells and numbers the rooms. After that it hands positions, doors and
 * distances to RoomManager and loads room contents through LoadRoomInfo. The grid, the counter and
 * the bounds are static, so all instances share them, and every step after FindMapEdge relies on
 * the bounds it writes.
 */
using UnityEngine;
using System;

public class RandomMap : MonoBehaviour {
	const int maxRoom = 20;				// 배치할 최대 방 개수
	const int mapWidth = 10;			// 맵 너비 (이 안에 방을 랜덤으로 배치함)
	const int mapHeight = 10;			// 맵 높이 (이 안에 방을 랜덤으로 배치함)
	/// <summary>
	/// Indexed [x, y]; 1 marks a room and 0 marks an empty cell.
	/// </summary>
	private static int[,] roomArray = new int[mapWidth, mapHeight];	// 생성된 방 정보 배열
	/// <summary>
	/// Holds each room cell's order number; Init3DMap hands RoomManager the same numbers.
	/// </summary>
	private static int[,] roomIndices = new int[mapWidth, mapHeight];	// 생성된 방에 인덱스 배열
	private static int currentMapCount = 0;					// 생성된 방 개수 확인용
	public int startRoomNum;

	/// <summary>
	/// These four bounds are inclusive cell coordinates of the occupied area.
	/// </summary>
	private static int startHeight = 0;	// 배열 시작, 끝 위치 기억용
	private static int endHeight = 0;	// 배열 시작, 끝 위치 기억용
	private static int startWidth = 0;	// 배열 시작, 끝 위치 기억용
	private static int endWidth = 0;	// 배열 시작, 끝 위치 기억용

	
	enum CardinalPoints				// D : 동(1 0), S : 서(-1 0), 
	{								// P : 남 (0 1), N : 북 (0 -1)
		ROOT,
		EAST,
		WEST,
		SOUTH,
		NORTH,
	};	

	public Camera mainCamera;
	public GameObject player;
	public GameObject anvil;			// 대장간 : 씬 위치 = AnvilRoom 방 안의 위치
	public LoadRoomInfo loadRoomObjects;		// 방 생성 정보 로딩
	public RoomManager roomManager;	
	public MinimapManager minimapManager;
	public OptionManager optionManager;
	private GameManager gameManager;
	private SubWeaponInfoManager subWeaponInfoManager;
	private MainWeaponInfoManager mainWeaponInfoManager;
	private PlayerSkillInfoManager playerSkillInfoManager;
	private TutorialManager tutoManager;
	private StagePortalManager stagePortalManager;
	private RampageRoomManager rampageManager;
	private Player playerScript;
	private BossEnergyBar energyBar;
	public int probability = 50;
	public float spacing = 30f;

	/// <summary>
	/// FindGameObjectWithTag returns null when no object has the tag, so every tagged object looked
	/// up here must already be in the scene.
	/// </summary>
	void Awake()
	{
		energyBar = GameObject.FindGameObjectWithTag("BossEnergy").GetComponent<BossEnergyBar>();
		playerScript = player.GetComponent<Player>();
		tutoManager = GameObject.FindGameObjectWithTag("TutorialManager")
					.GetComponent<TutorialManager>();
		stagePortalManager = this.gameObject.GetComponent<StagePortalManager>();
		rampageManager = GameObject.FindGameObjectWithTag("Rampage").GetComponent<RampageRoomManager>();
	}

	// Use this for initialization
	void Start ()
	{
		rampageManager.CreateRandomData();
		makeNewMap();
		stagePortalManager.Init();
		tutoManager.Show();
		gameManager = GetComponent<GameManager>();

		if(gameManager != null)
		{
			gameManager.ShowStageName();
			gameManager.StartPlayTimer();
			gameManager.CheckNoAdsStatus();
		}
		GlobalGameData.instance.Rampage = false;
		GlobalGameData.instance.InitGameCube();
		
		AdmobManager.instance.InitAdsLevelData();
		AdmobManager.instance.RequestAds();
	}	

	// 새로운 던전 생성
	public void makeNewMap()
	{
		currentMapCount = 0;			// 생성된 맵 개수 확인용
		ResetMap();						// 생성된 맵 초기화
		
		MapGeneratorR();				// 방 생성 알고리즘
		FindMapEdge();					// 생성된 맵에서 가장자리 찾기
		SetRoomIndices();				// 방에 인덱스 설정
		Init3DMap();					// 생성 알고리즘으로 만든 맵 설정
		SetMainObjectsPos();			// 주인공이랑 카메라 위치 설정
		AudioManager.instance.PlayStageBGM();	// 배경 음악 플레이
	}

	// 생성된 방에 인덱스 설정
	public void SetRoomIndices()
	{
		// This scan runs rows from endHeight down to startHeight, and left to right within a row.
		// Init3DMap uses the same order, so its counter k matches the index stored here. That
		// match is what lets CreateDoors link doors to the right neighbouring rooms.
		int roomIndex = 0;
		for (int z = endHeight; z >= startHeight; z--)
		{
			for (int x = startWidth; x <= endWidth; x++)
			{
				if (roomArray[x, z] == 1)
				{
					roomIndices[x, z] = roomIndex;
					roomIndex++;
				}
			}
		}
	}

	private void Init3DMap()
	{
		int k = 0;
		int x, z, dist;
		int prevX = 0, prevZ = 0, maxDist = 0;
		int stageNum = GlobalGameData.instance.Stage;

		roomManager.Generate(stageNum);
		loadRoomObjects.SetRoomListFromFile(roomManager.GetStageName(stageNum),
		                                    roomManager.GetInteriorLevel(stageNum));

		for (int j = endHeight; j >= startHeight; j--)
		{
			// Coordinates are made relative to the bounding box, so positions start at 0. Example:
			// startWidth 3 and cell i = 5 give x = 2.
			z = j - startHeight;
			for (int i = startWidth; i <= endWidth; i++)
			{
				if (roomArray[i, j] == 1)
				{
					x = i - startWidth;
					roomManager.SetRoomPos(k, new Vector3(x, 0, z));
					CreateDoors(i, j, k);
					// prevX and prevZ are set only for room 0, so dist is the Manhattan distance
					// from room 0. Example: room 0 at (0,4) and a room at (2,1) give 2 + 3 = 5.
					if (k == 0)
					{
						prevX = x;
						prevZ = z;
						dist = 0;
					}
					else
					{
						int dx = Mathf.Abs(prevX - x);
						int dz = Mathf.Abs(prevZ - z);
						dist = dx + dz;
						if (dist > maxDist)
						{
							maxDist = dist;
						}
					}

					roomManager.SetRoomDistance(k, dist);
					k++;
				}
			}
		}

		roomManager.MaxDistance = maxDist;
		roomManager.CalculateCountOfDist();
		// The exit, the key room and the rampage room are picked from rooms at maxDist, maxDist-2
		// and maxDist-3. They are then marked as event rooms, so the generic loop below skips
		// them.
		roomManager.DoorToNext = roomManager.PickRoomOfDist(maxDist);
		roomManager.StageKeyRoom = roomManager.PickRoomOfDist(maxDist - 2);
		roomManager.RampageRoom = roomManager.PickRoomOfDist(maxDist - 3);
		roomManager.SetEventRoom(roomManager.DoorToNext, true);
		roomManager.SetEventRoom(roomManager.StageKeyRoom, true);
		roomManager.SetEventRoom(roomManager.RampageRoom, true);

		// Every ordinary room gets its contents loaded, is deactivated, and gets an enemy
		// provider. The event rooms are handled afterwards: each gets its special loader and then
		// the normal objects as well.
		for (int index = 0; index < roomManager.roomTotal; index++)
		{
			if (roomManager.IsEventRoom(index))
			{
				continue;
			}

			loadRoomObjects.LoadRoomObjects(roomManager.GetRoomTransform(index));
			roomManager.SetRoomActive(index, false);
			roomManager.InitEnemyProvider(GlobalGameData.instance.Stage, index);
		}

		// Boss Room
		SetBossRoom(roomManager.roomObjects[stageNum].endStage, stageNum);

		// Next door
		loadRoomObjects.LoadDoorToNext(roomManager.GetRoomTransform(roomManager.DoorToNext),
										roomManager.roomObjects[stageNum].endStage);
		loadRoomObjects.LoadRoomObjects(roomManager.GetRoomTransform(roomManager.DoorToNext));

		// Stage key room
		loadRoomObjects.LoadStageKeyRoom(roomManager.GetRoomTransform(roomManager.StageKeyRoom));
		loadRoomObjects.LoadRoomObjects(roomManager.GetRoomTransform(roomManager.StageKeyRoom));

		// Rampage room
		loadRoomObjects.LoadRampageRoom(roomManager.GetRoomTransform(roomManager.RampageRoom));
		loadRoomObjects.LoadRoomObjects(roomManager.GetRoomTransform(roomManager.RampageRoom));
		// Of the event rooms, only the rampage room gets an enemy provider.
		roomManager.InitEnemyProvider(GlobalGameData.instance.Stage,	roomManager.RampageRoom);

		if(roomManager.roomObjects[stageNum].endStage)
		{
			roomManager.InitBossRoom();
		}
		else
		{
			energyBar.Disable();
		}

		minimapManager.Init();
	}

	private void SetBossRoom(bool isBossStage, int stage)
	{
		if(!isBossStage) return;
		
		// A boss index of 2 also sets the last-boss flag.
		int bossIndex = roomManager.roomObjects[GlobalGameData.instance.Stage].BossIndex;
		GlobalGameData.instance.BossIndex = bossIndex;
		if(bossIndex == 2)
		{
			GlobalGameData.instance.IsLastBoss = true;
		}
		loadRoomObjects.LoadRoomObjects(roomManager.GetRoomTransform(roomManager.BossRoomIndex));
		roomManager.CreateStageBoss(bossIndex);
	}

	// 문 생성
	private void CreateDoors(int x, int y, int roomIndex)
	{
		int nx, ny;
		// double_door is a bitmask: east 1, west 2, south 4, north 8. Example: neighbours to the
		// east and the south give 5. The direction codes passed to CreateDoor are east 1, west 3,
		// south (y+1) 0 and north (y-1) 2.
		int double_door = 0;	// 더블 문이 생성될 방 방향 설정

		// 동쪽 문 체크
		nx = x + 1;	ny = y;
		// RoomState returns -1 for cells off the grid, so rooms on the edge never read roomIndices
		// out of range.
		if (RoomState(nx, ny) == 1)
		{
			roomManager.CreateDoor(roomIndex, 1, roomIndices[nx, ny]);
			double_door++;
		}

		// 서쪽 문 체크
		nx = x - 1;	ny = y;
		if (RoomState(nx, ny) == 1)
		{
			roomManager.CreateDoor(roomIndex, 3, roomIndices[nx, ny]);
			double_door += 2;
		}

		// 남쪽 문 체크
		nx = x;	ny = y + 1;
		if (RoomState(nx, ny) == 1)
		{
			roomManager.CreateDoor(roomIndex, 0, roomIndices[nx, ny]);
			double_door += 4;
		}

		// 북쪽 문 체크
		nx = x;	ny = y - 1;
		if (RoomState(nx, ny) == 1)
		{
			roomManager.CreateDoor(roomIndex, 2, roomIndices[nx, ny]);
			double_door += 8;
		}
		
		roomManager.SetRoomType(roomIndex, double_door);
	}

	// 맵 초기화
	private void ResetMap()
	{
		// Only roomArray is cleared here. SetRoomIndices overwrites roomIndices for every room
		// cell.
		for (int i = 0; i < mapWidth; i++)
		{
			for (int j = 0; j < mapHeight; j++)
			{
				roomArray[i, j] = 0;
			}
		}

		GameObject[] rooms = GameObject.FindGameObjectsWithTag("Room");
		foreach (GameObject obj in rooms)
		{
			Destroy(obj.gameObject);
		}
	}

	// 디버그용 맵 정보 출력
	private void PrintActualMap()
	{
		string lineData = string.Empty;

		for (int y = endHeight; y >= startHeight; y--)
		{
			for (int x = startWidth; x <= endWidth; x++)
			{
				if (roomArray[x, y] == 1)
				{
					lineData += "o ";
				}
				else
				{
					lineData += ". ";
				}
			}
			Debug.Log(lineData);
			lineData = string.Empty;
		}
	}

	// 맵 생성 알고리즘
	private void MapGeneratorR()
	{
		// Growth starts from the centre cell (5,5), which counts as the first room.
		int startX = 5;
		int startY = 5;
		roomArray[startX, startY] = 1;
		currentMapCount++;
		createRoom(startX, startY, CardinalPoints.ROOT);
		addRemainRoom();
		// If both passes still end below maxRoom, the message is logged and the smaller layout is
		// used as it is.
		if (currentMapCount < maxRoom)
		{
			Debug.Log("Failed!");
			return;
		}
	}

	// 알고리즘 상 방 생성
	private void createRoom(int x, int y, CardinalPoints parentPos)
	{
		// This is a depth-first expansion that skips the side the room was reached from. Each
		// neighbour gets one random draw through checkRoom, and a result of 2 means a new room was
		// placed there, so the method recurses into it. A cell that loses its draw stays empty,
		// but it can be drawn again from another neighbour.
		int nx, ny, pickValue;

		//// 북쪽 방 확인
		if (parentPos != CardinalPoints.NORTH)
		{
			nx = x;	ny = y + 1;
			pickValue = checkRoom(nx, ny);
			if (pickValue == 2)
				createRoom(nx, ny, CardinalPoints.SOUTH);
		}

		// 남쪽 방 확인
		if (parentPos != CardinalPoints.SOUTH)
		{
			nx = x; ny = y - 1;
			pickValue = checkRoom(nx, ny);
			if (pickValue == 2)
				createRoom(nx, ny, CardinalPoints.NORTH);
		}

		// 서쪽 방 확인
		if (parentPos != CardinalPoints.WEST)
		{
			nx = x - 1; ny = y;
			pickValue = checkRoom(nx, ny);
			if (pickValue == 2)
				createRoom(nx, ny, CardinalPoints.EAST);
		}

		// 동쪽 방 확인
		if (parentPos != CardinalPoints.EAST)
		{
			nx = x + 1; ny = y;
			pickValue = checkRoom(nx, ny);
			if (pickValue == 2)
				createRoom(nx, ny, CardinalPoints.WEST);
		}
	}
	// 방 확인
	private int checkRoom(int x, int y)
	{
		// Return codes: -1 means off the grid or the limit is reached, 1 means the cell is already
		// a room, 2 means a room was just placed, 0 means the draw failed.
		if (x < 0 || y < 0 || x >= mapWidth || y >= mapHeight)
		{
			return -1;
		}
		if (currentMapCount >= maxRoom)
			return -1;
		if (roomArray[x, y] == 1)
			return 1;

		if (randomPick() == 1)
		{
			roomArray[x, y] = 1;
			currentMapCount++;
			return 2;
		}
		else
		{
			roomArray[x, y] = 0;
			return 0;
		}
	}

	// 방 확인
	private int RoomState(int x, int y)
	{
		if (x < 0 || y < 0 || x >= mapWidth || y >= mapHeight)
		{
			return -1;
		}
		if (roomArray[x, y] == 1)
		{
			return 1;
		}
		return 0;
	}

	// 확률에 따른 방 생성 설정
	private int randomPick()
	{
		// Range with int arguments gives 0 to 99. Values below probability return 0, meaning no
		// room, so probability is the chance of not placing one. Example: probability 70 gives a
		// 30% chance of a room.
		int percent = UnityEngine.Random.Range(0, 100);
		if (percent < probability)
		{
			return 0;
		}
		else
		{
			return 1;
		}
	}

	// 방 배치 (네비게이션) 맵 가장자리 찾기
	private void FindMapEdge()
	{
		// Each inner loop stops once it reaches the current best, since nothing beyond that point
		// can improve it. The results are: startWidth is the smallest x holding a room, endWidth
		// the largest x, startHeight the smallest y, and endHeight the largest y. The centre room
		// always exists, so the bounds are always valid.
		int minW = mapWidth;
		int minH = mapHeight;
		for (int height = 0; height < mapHeight; height++) {
			for (int width = 0; width < mapWidth; width++) {
				if (roomArray[width, height] == 1 && width < minW) {
					minW = width;
					break;
				}
				if (width >= minW)
					break;
			}
		}
		RandomMap.startWidth = minW;
		minW = 0;
		for (int height = 0; height < mapHeight; height++) {
			for (int width = (mapWidth - 1); width >= 0; width--) {
				if (roomArray[width, height] == 1 && width > minW) {
					minW = width;
					break;
				}
				if (width <= minW)
					break;
			}
		}
		RandomMap.endWidth = minW;
		minH = mapHeight;

		for (int width = 0; width < mapWidth; width++) {
			for (int height = 0; height < mapHeight; height++) {
				if (roomArray[width, height] == 1 && height < minH) {
					minH = height;
					break;
				}
				if (height >= minH)
					break;
			}
		}
		RandomMap.startHeight = minH;
		minH = 0;
		for (int width = 0; width < mapWidth; width++) {
			for (int height = (mapHeight - 1); height >= 0; height--) {
				if (roomArray[width, height] == 1 && height > minH) {
					minH = height;
					break;
				}
				if (height <= minH)
					break;
			}
		}
		RandomMap.endHeight = minH;
	}

	// 남은 개수 방 배치
	private void addRemainRoom()
	{
		// Columns are scanned in order, forcing rooms into the empty neighbours of each room until
		// maxRoom is reached. Rooms added during the scan are visited too once the scan gets to
		// them.
		for (int i = 0; i < mapWidth; i++)
		{
			for (int j = 0; j < mapHeight; j++)
			{
				if (currentMapCount >= maxRoom)
				{
					Console.WriteLine("OK!!");
					return;
				}
				if (roomArray[i, j] == 1)
				{
					createAroundRoom(i, j);
				}
			}
		}
	}

	// 생성된 방의 주위에 빈 공간 찾기
	private void createAroundRoom(int x, int y)
	{
		int nx, ny;
		bool success;
		//// 북쪽 방 확인
		
		nx = x;	ny = y + 1;
		// forceRoomSet returns true only when a placement reaches maxRoom. So all empty neighbours
		// are normally filled, and these returns only stop the method at the limit.
		success = forceRoomSet(nx, ny);
		if (success) return;
		
		
		// 남쪽 방 확인
		nx = x;	ny = y - 1;
		success = forceRoomSet(nx, ny);
		if (success) return;
		
		// 서쪽 방 확인
		nx = x - 1;	ny = y;
		success = forceRoomSet(nx, ny);
		if (success) return;
		
		// 동쪽 방 확인
		nx = x + 1;	ny = y;
		success = forceRoomSet(nx, ny);
		if (success) return;        	
		
	}
	
	// 방 배치
	private static bool forceRoomSet(int x, int y)
	{
		if (x < 0 || y < 0 || x >= mapWidth || y >= mapHeight)
			return false;
		if (roomArray[x, y] == 0)
		{
			roomArray[x, y] = 1;
			currentMapCount++;
			if (currentMapCount >= maxRoom)
				return true;
		}
		return false;
	}

	private void SetMainObjectsPos()
	{
		// The player's and the camera's current positions are treated as offsets inside room 0,
		// and the anvil's position as an offset inside AnvilRoom.
		Vector3 playerPos = player.transform.position;
		Vector3 cameraPos = mainCamera.transform.position;
		Vector3 room0Pos = roomManager.GetRoomPos(0);

		mainCamera.transform.position = room0Pos + cameraPos;
		player.transform.position = room0Pos + playerPos;
		anvil.transform.position = roomManager.GetRoomPos(roomManager.AnvilRoom) + anvil.transform.position;
		roomManager.SetRoomActive(0, true);

		// 미니맵에 아이템 설정
		minimapManager.SetAnvilPos(roomManager.AnvilRoom);
		minimapManager.SetEventRoomPos(roomManager.DoorToNext, "nextdoor");
		minimapManager.SetEventRoomPos(roomManager.StageKeyRoom, "key");
		
		// The anvil and the event markers are placed on the minimap but start hidden.
		minimapManager.ActiveAnvil(false);
		minimapManager.EnableEventRoom(false, "nextdoor");
		minimapManager.EnableEventRoom(false, "key");
		
		// Option 3 decides whether the minimap opens at start.
		if (optionManager.GetEnableStatus(3))
		{
			minimapManager.OnMap();			
		}
	}
}
