using UnityEngine;
using System.Collections.Generic;

// SaveRoomInfo 가 저장한 방 배치 정보(RoomInfo/<stageName>/<interiorLevel>/)를 읽어 방에 오브젝트 배치
public class LoadRoomInfo : MonoBehaviour
{
	public ObjectInfo[] objectPrefabs;		// 배치할 수 있는 오브젝트 (objectName 으로 찾음)
	public GameObject doorToNext;			// 다음 스테이지로 가는 문
	public GameObject bossDoor;				// 보스 방으로 가는 문 (프리팹 이름 "boss-door")
	public GameObject rampageChest;			// 램페이지 상자 (가짜 / 보상)

	public Vector3 doorToNextPos = new Vector3(8f, 0f, -8f);
	public Vector3 stageKeyPos = new Vector3(8f, 0.5f, -8f);
	public Vector3 rampageChestPos = new Vector3(8f, 0f, -8f);

	private string roomInfoPath;
	private List<string> roomList = new List<string>();
	private MemoryPoolManager mpManager;

	void Awake()
	{
		mpManager = GameObject.FindGameObjectWithTag("MemoryPoolManager").GetComponent<MemoryPoolManager>();
	}

	// 방 배치 파일 리스트 읽기
	public void SetRoomListFromFile(string stageName, int interiorLevel)
	{
		roomInfoPath = "RoomInfo/" + stageName + "/" + interiorLevel + "/";
		roomList.Clear();

		foreach (string line in ReadLines(roomInfoPath + "room_list"))
		{
			roomList.Add(System.IO.Path.GetFileNameWithoutExtension(line));
		}
	}

	// 랜덤으로 고른 배치 파일의 오브젝트를 방에 생성
	public void LoadRoomObjects(Transform room)
	{
		string fileName = roomList[Random.Range(0, roomList.Count)];

		foreach (string line in ReadLines(roomInfoPath + fileName))
		{
			Dictionary<string, object> dicInfo = Json.Read(line);
			ObjectInfo prefab = FindObjectInfo((string)dicInfo["objectName"]);
			GameObject o = Instantiate(prefab.gameObject) as GameObject;
			o.transform.parent = room;
			o.GetComponent<IObjectInfo>().SetInfo(dicInfo, room.position);
		}
	}

	public void LoadDoorToNext(Transform room, bool isBossStage)
	{
		GameObject o = Instantiate(isBossStage ? bossDoor : doorToNext,
		                           room.position + doorToNextPos,
		                           Quaternion.identity) as GameObject;
		o.transform.parent = room;
	}

	public void LoadStageKeyRoom(Transform room)
	{
		GameObject key = mpManager.StageKeyPool.NewItem();
		if (key == null)
		{
			return;
		}

		key.transform.parent = room;
		key.GetComponent<StageKey>().Move(room.position + stageKeyPos);
	}

	// 가짜 상자(램페이지 시작)와 숨겨진 보상 상자(램페이지 성공 시 RampageRoomManager 가 보여줌)
	public void LoadRampageRoom(Transform room)
	{
		GameObject o = Instantiate(rampageChest, room.position + rampageChestPos, Quaternion.identity) as GameObject;
		o.transform.parent = room;
		o.GetComponent<RampageChest>().fake = true;

		o = Instantiate(rampageChest, room.position + rampageChestPos, Quaternion.identity) as GameObject;
		o.transform.parent = room;
		o.GetComponent<RampageChest>().fake = false;
		o.SetActive(false);
	}

	private ObjectInfo FindObjectInfo(string objectName)
	{
		for (int i = 0; i < objectPrefabs.Length; i++)
		{
			if (objectPrefabs[i].GetName() == objectName)
			{
				return objectPrefabs[i];
			}
		}
		return null;
	}

	// TextAsset 의 줄들
	private List<string> ReadLines(string fileName)
	{
		List<string> lines = new List<string>();
		TextAsset textAsset = Resources.Load(fileName, typeof(TextAsset)) as TextAsset;
		System.IO.StringReader sr = new System.IO.StringReader(textAsset.text);
		string line;
		while ((line = sr.ReadLine()) != null)
		{
			lines.Add(line);
		}
		return lines;
	}
}
