/*
 * Runs the stage clear screen. UpdateData reads the stage results from GlobalGameData, scores a
 * bonus, fills the panel labels and pays any boss reward once. Show stops the player, pauses the
 * game and opens the panel, while ClosePanel undoes this. The ad, retry and resurrection methods
 * all end in a scene load, with resurrection falling back to a full retry when no reward was
 * earned. Awake looks up its managers and the player by tag, so those tags must exist in the
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StageClearManager : MonoBehaviour
{
	public ShopGetCubePanel getCubePanel;
	public StageClearPanel stageClearPanel;

	private GameUIManager gameUIManager;
	private GameManager gameManager;
	private Player player;

	private int killedEnemies;
	private int totalEnemies;
	private int clearTime;
	private int bonus;
	[HideInInspector]
	public bool clearBoss;
	[HideInInspector]
	public int bossBonus;
	/// <summary>
	/// Paid alongside bonus in UpdateGetCubePanel.
	/// </summary>
	private int gCubeBonus = 20; // get 20 gcube when stage cleared by pressing the reward ads button

	public int Bonus
	{
		get { return bonus; }
	}

	public int GCubeBonus
	{
		get { return gCubeBonus; }
	}

	void Awake()
	{
		stageClearPanel.InitAwake();

		gameUIManager = GameObject.FindGameObjectWithTag("GameUIManager").GetComponent<GameUIManager>();
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
	}
	
	void Start()
	{
		stageClearPanel.InitStart();
		stageClearPanel.gameObject.SetActive(false);
	}

	// set stage infomation and calcurate points
	public void UpdateData()
	{
		// Order matters: CalcBonus needs the counts from CheckData, and UpdateLabels shows the
		// bonus CalcBonus produced.
		CheckData();
		CalcBonus();
		UpdateLabels();
	}

	public void Show()
	{
		// off all ui
		gameUIManager.SetActiveAllUI(false);

		// The player is stopped before the pause, so input is halted while the panel is up.
		player.Stop();

		// pause game and displays panel
		gameManager.Pause();
		stageClearPanel.Show();
	}

	public void ClosePanel()
	{
		gameManager.Resume();
		player.PlayerNormalStatus();
		stageClearPanel.ClosePanel();
	}

	// get cube panel
	public void ShowGetCubePanel()
	{
		getCubePanel.ShowPanel(2, 0); // stage clear panel
	}

	public void UpdateGetCubePanel(bool rewarded)
	{
		getCubePanel.SetBothCubeData(bonus, gCubeBonus, rewarded);
	}
	
	// admob
	public void ShowRewardAds()
	{
		// The game is resumed and the panel closed before the rewarded ad starts.
		ClosePanel();
		AudioManager.instance.StopStageBGM();
		AdmobManager.instance.ShowAds(0);
	}

	public void ShowResurrectionAds()
	{
		AudioManager.instance.StopStageBGM();
		AdmobManager.instance.ShowAds(1);
	}

	public void ShowInterstitialAds()
	{
		ClosePanel();

		// if a Boss is defeated in the last stage
		// clear the game and get gcube
		if (GlobalGameData.instance.IsLastBoss == true)
		{
			// The last boss leads to the ending scene; other stages show an interstitial ad, then
			// load the next stage.
			AudioManager.instance.StopStageBGM();
			SceneManager.LoadSceneAsync("EndingAni");
		}
		// the next stage admob ads
		else
		{
			AdmobManager.instance.ShowInterstitialAds(
				new AdmobManager.AfterAdsAction(AfterInterstitialAds));
		}
	}

	// after interstitial ads action
	private void AfterInterstitialAds(bool forceClosed)
	{
		// The Loading scene is loaded whether or not the ad was force-closed.
		SceneManager.LoadSceneAsync("Loading");
	}
	
	// set the stage info from global data
	private void CheckData()
	{
		totalEnemies = GlobalGameData.instance.MaxEnemyNum;
		// Killed count is the stage maximum minus enemies still remaining.
		killedEnemies = totalEnemies - GlobalGameData.instance.TotalEnemyNum;
		clearTime = GlobalGameData.instance.StagePlayTime;
	}

	private void CalcBonus()
	{
		bonus = 0;

		// The percentage is truncated: 2 of 3 kills gives 66, so 1980 points; a full clear gives
		// 3000 + 2000.
		int killPercent = (int)((float)killedEnemies / (float)totalEnemies * 100f);
		bonus += killPercent * 30;
		if (killPercent == 100)
		{
			bonus += 2000;
		}

		// Time brackets in seconds: 95 s adds 3000, and 240 s or more adds 1000.
		if (clearTime < 60)
		{
			bonus += 5000;
		}
		else if (clearTime >= 60 && clearTime < 120)
		{
			bonus += 3000;
		}
		else if (clearTime >= 120 && clearTime < 240)
		{
			bonus += 2000;
		}
		else
		{
			bonus += 1000;
		}
	}

	private void UpdateLabels()
	{
		stageClearPanel.killedEnemies.text = string.Empty + killedEnemies + "/" + totalEnemies;
		// Formats seconds as mm:ss, so 125 becomes "02:05".
		int minute = clearTime / 60;
		int sec = clearTime % 60;
		stageClearPanel.clearTime.text = minute.ToString("00") + ":" + sec.ToString("00");
		stageClearPanel.bonus.text = string.Empty + bonus;

		stageClearPanel.EnableBossClearLabel(bossBonus, clearBoss);

		// The flag is cleared after paying, so a later UpdateData does not grant the boss bonus
		// again.
		if (clearBoss == true)
		{
			GlobalGameData.instance.AddGCube(bossBonus, false);
			clearBoss = false;
		}
	}

	public void DoRetry()
	{
		AudioManager.instance.StopStageBGM();
		// A retry wipes run data and restarts from stage 0.
		GlobalGameData.instance.Reset();
		GlobalGameData.instance.Stage = 0;
		GlobalGameData.instance.FirstDead = true;
		GlobalGameData.instance.StartGame = true;
		SceneManager.LoadScene("Loading");
	}

	public void Resurrection(bool rewarded)
	{
		// Without a reward, resurrection falls back to a full retry.
		if (rewarded == false)
		{
			DoRetry();
			return;
		}

		GlobalGameData.instance.Resurrection();
		GlobalGameData.instance.FirstDead = false;
		GlobalGameData.instance.StartGame = true;
		SceneManager.LoadScene("Loading");
	}
}
