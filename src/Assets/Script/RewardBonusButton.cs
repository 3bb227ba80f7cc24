/*
 * Offers the stage-clear bonus in exchange for an ad. If the ad is closed early, it only adds the
 * plain bonus and leaves the scene as the next-stage button does. If the ad is completed, it sets
 * NextRoomAfterReward and shows the cube panel with both bonuses, so that panel's close button
 * does the scene change.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RewardBonusButton : MonoBehaviour {

	public ShopGetCubePanel getCubePanel;
	StageClearManager stageClearManager;
	GameManager gameManager;

	public void InitAwake() {
		stageClearManager = GameObject.FindGameObjectWithTag("StageClear").GetComponent<StageClearManager>();
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
	}

	public void ClickButton() {
		GlobalGameData.instance.CanSeeAds = gameManager.CanSeeAds;
		if (!gameManager.CanSeeAds) {
			GlobalGameData.instance.RemainAdsInterval = gameManager.adsTimeout;
		}
		AdmobManager.instance.ShowAds (AfterAds);
	}

	void AfterAds(bool forceClosed) {
		stageClearManager.ClosePanel ();
		if (forceClosed) {
			GlobalGameData.instance.AddMCube(stageClearManager.Bonus, false);
			if (GlobalGameData.instance.IsLastBoss) {
                AudioManager.instance.StopStageBGM();
                SceneManager.LoadSceneAsync("EndingAni");
			} else {
				SceneManager.LoadSceneAsync("Loading");
			}
		} else {
			GlobalGameData.instance.NextRoomAfterReward = true;
			getCubePanel.SetBothCubeData(stageClearManager.Bonus, stageClearManager.GCubeBonus, true);
			getCubePanel.ShowPanel(2, 0);
		}
	}

}
