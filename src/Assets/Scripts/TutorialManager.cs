using UnityEngine;

// 첫 스테이지 시작 방 튜토리얼 : 목표 위치로 이동 -> 더미 적 처치. 방을 나가면 끝남
public class TutorialManager : MonoBehaviour {
	public TutorialPanel tutorialPanel;
	public Vector3[] targetPos = { new Vector3(4f, 0f, -8f), new Vector3(12f, 0f, -8f) };	// 시작 방 기준 위치
	public Vector3[] dummyPos = { new Vector3(8f, 0f, -4f), new Vector3(8f, 0f, -12f) };

	private string dbEnableTutorial = "tutorial-enable";
	private bool isEnabledTutorial;
	private bool isPlaying;
	private int step;
	private int remainObj;

	private RoomManager roomManager;
	private MemoryPoolManager mpManager;

	public bool IsEnabledTutorial
	{
		get { return isEnabledTutorial; }
	}

	public bool IsPlaying
	{
		get { return isPlaying; }
	}

	void Awake()
	{
		roomManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<RoomManager>();
		mpManager = GameObject.FindGameObjectWithTag("MemoryPoolManager").GetComponent<MemoryPoolManager>();
		isEnabledTutorial = PlayerPrefs.GetInt(dbEnableTutorial, 1) == 1;

		tutorialPanel.InitAwake();
		tutorialPanel.InitStart();
		tutorialPanel.SetDisableMark(!isEnabledTutorial);
		tutorialPanel.gameObject.SetActive(false);
	}

	// 스테이지 시작 (RandomMap.Start)
	public void Show()
	{
		if (!isEnabledTutorial || GlobalGameData.instance.Stage != 0)
		{
			return;
		}

		isPlaying = true;
		tutorialPanel.gameObject.SetActive(true);
		ShowTargets();
	}

	// step 0 : 목표 위치
	private void ShowTargets()
	{
		Transform room = roomManager.GetRoomTransform(0);
		step = 0;
		remainObj = 0;

		for (int i = 0; i < targetPos.Length; i++)
		{
			GameObject o = mpManager.tutorialPosObjPool.NewItem();
			if (o == null)
			{
				continue;
			}
			o.transform.parent = room;
			o.GetComponent<TargetPosition>().Move(room.position + targetPos[i], Quaternion.identity, mpManager.tutorialPosObjPool);
			remainObj++;
		}

		if (remainObj == 0)
		{
			ShowDummies();
		}
	}

	// step 1 : 더미 적
	private void ShowDummies()
	{
		Transform room = roomManager.GetRoomTransform(0);
		step = 1;
		remainObj = 0;

		for (int i = 0; i < dummyPos.Length; i++)
		{
			GameObject o = mpManager.tutorialDummyPool.NewItem();
			if (o == null)
			{
				continue;
			}
			o.transform.parent = room;
			DummyEnemy dummy = o.GetComponent<DummyEnemy>();
			dummy.Step = step;
			dummy.Move(room.position + dummyPos[i], Quaternion.identity, mpManager.tutorialDummyPool, -1, null, null);
			remainObj++;
		}

		if (remainObj == 0)
		{
			EndTutorial();
		}
	}

	public void DecreaseTargetObj()
	{
		if (!isPlaying || step != 0)
		{
			return;
		}

		remainObj--;
		if (remainObj <= 0)
		{
			ShowDummies();
		}
	}

	public void DecreaseDummyObj(int step)
	{
		if (!isPlaying || step != this.step)
		{
			return;
		}

		remainObj--;
		if (remainObj <= 0)
		{
			EndTutorial();
		}
	}

	public void EndTutorial()
	{
		isPlaying = false;
		tutorialPanel.gameObject.SetActive(false);
	}

	// TutorialPanel 의 EnableButton OnClick : 다음 스테이지부터 튜토리얼 켜기 / 끄기 (진행 중인 튜토리얼은 방을 나가면 끝남)
	public void ToggleTutorial()
	{
		bool enable = PlayerPrefs.GetInt(dbEnableTutorial, 1) != 1;
		PlayerPrefs.SetInt(dbEnableTutorial, enable ? 1 : 0);
		tutorialPanel.SetDisableMark(!enable);
	}
}
