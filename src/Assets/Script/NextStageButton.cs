/*
 * Moves on from the stage-clear panel. It adds the stage bonus to MCube and stores whether ads can
 * be shown, restarting the remaining interval when they can't. Then it closes the panel and loads
 * the ending scene after the last boss, or the loading scene when interstitials are off. Otherwise
 * it shows an interstitial first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NextStageButton : MonoBehaviour {

	StageClearManager stageClearManager;
	GameManager gameManager;

	public void InitAwake() {
		stageClearManager = GameObject.FindGameObjectWithTag("StageClear").GetComponent<StageClearManager>();
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
	}

	public void ClickButton() {
		GlobalGameData.instance.AddMCube(stageClearManager.Bonus, false);
		GlobalGameData.instance.CanSeeAds = gameManager.CanSeeAds;
		if (!gameManager.CanSeeAds) {
			GlobalGameData.instance.RemainAdsInterval = gameManager.adsTimeout;
		}

		stageClearManager.ClosePanel ();
		if (GlobalGameData.instance.IsLastBoss) {
            AudioManager.instance.StopStageBGM();
            SceneManager.LoadSceneAsync("EndingAni");
		} else if (GlobalGameData.instance.NoInterstitialAds) {
			SceneManager.LoadSceneAsync("Loading");
		} else {
			// show interstitial ads
			AdmobManager.instance.ShowInterstitialAds(AfterAds);
		}
	}

	void AfterAds(bool forceClosed) {
		// The loading scene is reached whether or not the interstitial was closed early.
		GlobalGameData.instance.WatchingAds = true;
		SceneManager.LoadSceneAsync("Loading");
	}

}
