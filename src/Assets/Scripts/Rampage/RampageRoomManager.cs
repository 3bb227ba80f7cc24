using UnityEngine;
using System.Collections;

// 램페이지 방 : 가짜 상자를 열면 적 웨이브 (문 잠김) -> 모두 처치하면 보상 상자 -> G.Cube 보상
public class RampageRoomManager : MonoBehaviour {
	public ShopGetCubePanel getCubePanel;
	public int rewardGCube = 10;		// 보상 G.Cube
	public int enemyGroupNum = 3;		// 웨이브 적 종류 수
	public int minEnemyNum = 2;			// 종류당 적 수
	public int maxEnemyNum = 4;
	public float duration = 0.5f;		// 같은 종류 적 생성 간격
	public float nextEnemyTime = 1.5f;	// 다음 종류까지 간격

	private RampageEnemyInfo enemyInfo;
	private RoomManager roomManager;
	private GameManager gameManager;
	private GameUIManager gameUIManager;
	private Player player;
	private PlayerHealth playerHealth;

	void Awake()
	{
		GameObject gameManagerObj = GameObject.FindGameObjectWithTag("GameManager");
		roomManager = gameManagerObj.GetComponent<RoomManager>();
		gameManager = gameManagerObj.GetComponent<GameManager>();
		gameUIManager = GameObject.FindGameObjectWithTag("GameUIManager").GetComponent<GameUIManager>();
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
		playerHealth = player.GetComponent<PlayerHealth>();
	}

	// 현재 스테이지의 적 중에서 랜덤으로 웨이브 구성 (맵 생성 전에 호출)
	public void CreateRandomData()
	{
		RoomObject roomObject = roomManager.roomObjects[GlobalGameData.instance.Stage];

		enemyInfo = new RampageEnemyInfo();
		enemyInfo.Init(enemyGroupNum);
		for (int i = 0; i < enemyGroupNum; i++)
		{
			string enemyName = roomObject.enemyName[Random.Range(0, roomObject.enemyName.Length)];
			enemyInfo.SetInfo(i, enemyName, Random.Range(minEnemyNum, maxEnemyNum + 1), duration, nextEnemyTime);
		}
	}

	public RampageEnemyInfo GetEnemyInfo()
	{
		return enemyInfo;
	}

	// 가짜 상자를 열었을 때
	public void StartRampage()
	{
		GlobalGameData.instance.Rampage = true;
		AudioManager.instance.PlayRampage();
		roomManager.StartRampageEnemyProvider();
	}

	// success : 모든 적 처치 (EnemyProvider), 실패 : 플레이어 사망 (PlayerHealth)
	public void StopRampage(bool success)
	{
		roomManager.StopRampageEnemyProvider();

		Transform room = roomManager.GetRoomTransform(roomManager.RampageRoom);
		if (success)
		{
			StartCoroutine(EndRampage());
			foreach (RampageChest chest in room.GetComponentsInChildren<RampageChest>(true))
			{
				if (!chest.fake)
				{
					chest.gameObject.SetActive(true);
				}
			}
		}
		else
		{
			GlobalGameData.instance.Rampage = false;
			// 남은 적 정리 후 방 다시 시작, 게임 오버 대신 체력 회복
			playerHealth.RestoreAllHealth();
			roomManager.SetRoomActive(roomManager.RampageRoom, false);
			roomManager.SetRoomActive(roomManager.RampageRoom, true);
		}
	}

	// 마지막 적의 GameManager.EnemyIsDead 가 이 프레임에 불리므로 (스테이지 적 수에서 빠지지 않게) 다음 프레임에 해제
	IEnumerator EndRampage()
	{
		yield return null;
		GlobalGameData.instance.Rampage = false;
	}

	// 보상 상자를 열었을 때 : G.Cube 보상 창 (ShopGetCubePanel subject 1 -> RampageClear)
	public void ShowPanel(bool rewarded)
	{
		getCubePanel.SetGCubeData(rewardGCube, rewarded);
		getCubePanel.ShowPanel(1, 1);
		player.Stop();
		gameManager.Pause();
		gameUIManager.SetActiveAllUI(false);
	}
}
