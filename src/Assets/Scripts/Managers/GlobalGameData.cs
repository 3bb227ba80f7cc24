using UnityEngine;

// 씬이 바뀌어도 유지되는 게임 데이터 (스테이지, 큐브, 플레이어 정보, 광고 상태)
// 진행 정보는 PlayerPrefs 에 저장됨
public class GlobalGameData : MonoBehaviour
{
	public static GlobalGameData instance = null;

	// 다음 스테이지로 넘겨줄 플레이어 정보 (HP <= 0 이면 최대 체력으로 시작)
	public PlayerStatistics savedPlayerData = new PlayerStatistics();

	// Save keys
	private string dbStage = "game-stage";
	private string dbHP = "game-player-hp";
	private string dbEquippedGun = "game-player-gun";
	private string dbShieldOn = "game-player-shield-on";
	private string dbShieldEnergy = "game-player-shield-energy";
	private string dbGCube = "Player Gold";		// G.Cube = HUD 의 Gold
	private string dbMCube = "Player MCube";
	private string dbPlayTime = "game-total-play-time";
	private string dbKilledEnemy = "game-total-killed-enemy";
	private string dbNoAds = "no-interstitial-ads";

	private int stage;
	private int gCube;
	private int mCube;
	private bool noInterstitialAds;

	#region Properties
	public int Stage
	{
		get { return stage; }
		set { stage = value; }
	}

	public int GCube
	{
		get { return gCube; }
	}

	public int MCube
	{
		get { return mCube; }
	}

	public bool NoInterstitialAds
	{
		get { return noInterstitialAds; }
	}

	// 스테이지 정보
	public int TotalEnemyNum { get; set; }
	public int MaxEnemyNum { get; set; }
	public int TotalKilledEnemy { get; set; }
	public int StagePlayTime { get; set; }
	public int TotalPlayTime { get; set; }
	public bool Rampage { get; set; }
	public int BossIndex { get; set; }
	public bool IsLastBoss { get; set; }

	// 게임 진행 상태
	public bool StartGame { get; set; }
	public bool FirstDead { get; set; }		// true : 아직 부활 기회가 남아 있음
	public bool NextRoomAfterReward { get; set; }

	// 광고 상태
	public bool CanSeeAds { get; set; }
	public int RemainAdsInterval { get; set; }
	public bool WatchingAds { get; set; }
	public int AdsLevel { get; set; }
	#endregion

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
			Init();
			DontDestroyOnLoad(gameObject);
		}
		else if (instance != this)
		{
			Destroy(gameObject);
		}
	}

	void Init()
	{
		FirstDead = true;
		CanSeeAds = true;
		AdsLevel = 1;

		TempGameLoad();
		InitNoAds();
	}

	#region Save / Load
	// 스테이지와 플레이어 정보 저장
	public void TempGameSave(int stage)
	{
		this.stage = stage;
		PlayerPrefs.SetInt(dbStage, stage);
		PlayerPrefs.SetInt(dbHP, savedPlayerData.HP);
		PlayerPrefs.SetInt(dbEquippedGun, savedPlayerData.EquippedGun);
		PlayerPrefs.SetInt(dbShieldOn, savedPlayerData.shieldOn ? 1 : 0);
		PlayerPrefs.SetFloat(dbShieldEnergy, savedPlayerData.shieldEnergy);
		PlayerPrefs.SetInt(dbPlayTime, TotalPlayTime);
		PlayerPrefs.SetInt(dbKilledEnemy, TotalKilledEnemy);
		SaveCube();
	}

	public void TempGameLoad()
	{
		stage = PlayerPrefs.GetInt(dbStage);
		savedPlayerData.HP = PlayerPrefs.GetInt(dbHP);
		savedPlayerData.EquippedGun = PlayerPrefs.GetInt(dbEquippedGun);
		savedPlayerData.shieldOn = PlayerPrefs.GetInt(dbShieldOn) == 1;
		savedPlayerData.shieldEnergy = PlayerPrefs.GetFloat(dbShieldEnergy);
		TotalPlayTime = PlayerPrefs.GetInt(dbPlayTime);
		TotalKilledEnemy = PlayerPrefs.GetInt(dbKilledEnemy);
		gCube = PlayerPrefs.GetInt(dbGCube);
		mCube = PlayerPrefs.GetInt(dbMCube);
	}

	void SaveCube()
	{
		PlayerPrefs.SetInt(dbGCube, gCube);
		PlayerPrefs.SetInt(dbMCube, mCube);
	}
	#endregion

	#region Cube
	// save : true 이면 바로 저장 (구매, 업그레이드), false 이면 다음 저장 시점(스테이지 시작, 클리어)에 저장
	public void AddGCube(int value, bool save)
	{
		gCube += value;
		if (save)
		{
			SaveCube();
		}
		UpdateGoldLabel(true);
	}

	public void AddMCube(int value, bool save)
	{
		mCube += value;
		if (save)
		{
			SaveCube();
		}
	}

	// 스테이지 시작시 : 진행 (이전 스테이지에서 넘겨받은 플레이어 정보 포함) 과 큐브 저장, HUD 갱신
	public void InitGameCube()
	{
		TempGameSave(stage);
		UpdateGoldLabel(false);
	}

	void UpdateGoldLabel(bool effect)
	{
		GameObject gameManagerObject = GameObject.FindGameObjectWithTag("GameManager");
		if (gameManagerObject == null)
		{
			return;
		}

		GameManager gameManager = gameManagerObject.GetComponent<GameManager>();
		gameManager.UpdateGold(gCube);
		if (effect)
		{
			gameManager.GetCubeEffect();
		}
	}
	#endregion

	#region No Ads
	public void InitNoAds()
	{
		noInterstitialAds = PlayerPrefs.GetInt(dbNoAds) == 1;
	}

	public void SetNoAds(bool noAds)
	{
		noInterstitialAds = noAds;
		PlayerPrefs.SetInt(dbNoAds, noAds ? 1 : 0);
	}
	#endregion

	#region Game Flow
	// 다음 스테이지로 : 진행 저장 (마지막 보스 뒤에는 없는 스테이지를 저장하지 않음, 엔딩이 0 을 저장)
	public void ToNextLevel()
	{
		TempGameSave(IsLastBoss ? stage : stage + 1);
	}

	// 같은 스테이지를 다시 시작 (부활)
	public void Resurrection()
	{
		ResetStageData();
	}

	// 처음부터 다시 (재시도, 엔딩 후)
	public void Reset()
	{
		ResetStageData();
		savedPlayerData = new PlayerStatistics();
		TotalKilledEnemy = 0;
		TotalPlayTime = 0;
		BossIndex = 0;
		FirstDead = true;
		TempGameSave(0);
	}

	void ResetStageData()
	{
		TotalEnemyNum = 0;
		MaxEnemyNum = 0;
		StagePlayTime = 0;
		Rampage = false;
		IsLastBoss = false;
		NextRoomAfterReward = false;
	}
	#endregion
}
