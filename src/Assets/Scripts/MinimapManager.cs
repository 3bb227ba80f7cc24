using UnityEngine;

// 생성된 방 정보로 UIMiniMap 에 미니맵을 그리고, 플레이어 / 모루 / 열쇠 / 다음 문 / 클리어 표시를 관리
public class MinimapManager : MonoBehaviour {
	public UIMiniMap miniMap;
	public GameObject keyMark;			// 열쇠 방 표시
	public GameObject nextDoorMark;		// 다음 스테이지 문 방 표시
	public Color clearColor = new Color(0.5f, 0.5f, 0.5f, 1f);	// 클리어한 방 색

	private RoomManager roomManager;
	private GameObject[] rooms;			// 방 타일
	private GameObject anvil;
	private GameObject key;
	private GameObject nextDoor;
	private int anvilRoom = -1;
	private int keyRoom = -1;
	private int nextDoorRoom = -1;
	private int playerRoom = -1;
	private bool isMapOn = false;
	private bool mapEnabled = true;		// 미니맵 옵션 (OptionManager 3)

	public bool IsMapOn
	{
		get { return isMapOn; }
	}

	void Awake()
	{
		roomManager = GetComponent<RoomManager>();
	}

	// 방 위치는 RoomManager.space 간격의 격자
	public void Init()
	{
		Transform panel = miniMap.miniMapPanel.transform;
		rooms = new GameObject[roomManager.roomTotal];

		for (int i = 0; i < roomManager.roomTotal; i++)
		{
			Vector2 pos = roomManager.GetMiniRoomPos(i) / roomManager.space;
			miniMap.MakeMinimap(pos.x, pos.y, roomManager.GetRoomType(i));
			rooms[i] = panel.GetChild(panel.childCount - 1).gameObject;
		}
	}

	// 플레이어가 들어간 방을 따라 표시 (RoomManager.SetRoomActive 가 현재 방을 바꿈)
	void LateUpdate()
	{
		if (rooms == null)
		{
			return;
		}

		Vector3 currPos = roomManager.GetCurrRoomPos();
		if (playerRoom >= 0 && roomManager.GetRoomPos(playerRoom) == currPos)
		{
			return;
		}

		for (int i = 0; i < rooms.Length; i++)
		{
			if (roomManager.GetRoomPos(i) == currPos)
			{
				SetPlayerRoom(i);
				return;
			}
		}
	}

	private void SetPlayerRoom(int room)
	{
		playerRoom = room;
		miniMap.SetPlayerPos(roomManager.GetMiniRoomPos(room) / roomManager.space);

		if (room == anvilRoom)
		{
			ActiveAnvil(true);
		}
		if (room == keyRoom)
		{
			EnableEventRoom(true, "key");
		}
		if (room == nextDoorRoom)
		{
			EnableEventRoom(true, "nextdoor");
		}
	}

	public void SetAnvilPos(int room)
	{
		anvilRoom = room;
		anvil = NGUITools.AddChild(rooms[room], miniMap.miniAnvil);
	}

	public void ActiveAnvil(bool active)
	{
		anvil.SetActive(active);
	}

	public void SetEventRoomPos(int room, string name)
	{
		if (name == "key")
		{
			keyRoom = room;
			key = NGUITools.AddChild(rooms[room], keyMark);
		}
		else if (name == "nextdoor")
		{
			nextDoorRoom = room;
			nextDoor = NGUITools.AddChild(rooms[room], nextDoorMark);
		}
	}

	public void EnableEventRoom(bool enable, string name)
	{
		if (name == "key")
		{
			key.SetActive(enable);
		}
		else if (name == "nextdoor")
		{
			nextDoor.SetActive(enable);
		}
	}

	public void EnableEnemyClear(int roomIndex, bool clear)
	{
		rooms[roomIndex].GetComponent<UISprite>().color = clear ? clearColor : Color.white;
	}

	// 옵션을 바꾸면 바로 켜고 끔, 꺼져 있으면 OnMap 은 켜지 않음
	public void EnableMap(bool enable)
	{
		mapEnabled = enable;
		if (enable)
		{
			OnMap();
		}
		else
		{
			OffMap();
		}
	}

	public void OnMap()
	{
		if (!isMapOn && mapEnabled)
		{
			miniMap.ToggleMap();
			isMapOn = true;
		}
	}

	public void OffMap()
	{
		if (isMapOn)
		{
			miniMap.ToggleMap();
			isMapOn = false;
		}
	}
}
