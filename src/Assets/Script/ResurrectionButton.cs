/*
 * Handles the two game-over choices, picked by type. Type 0 resets global data, restarts from
 * stage 0 and reloads. Type 1 shows an ad; if the ad is watched through, it resurrects through
 * global data and reloads. If the ad is closed early, it falls back to the same retry.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ResurrectionButton : MonoBehaviour {

	public int type;

	public void InitAwake() {
	}

	public void InitStart() {
	}

	public void ClickButton() {
		switch (type) {
		case 0:
			DoRetry();
			break;
		case 1:
			DoResurrection();
			break;
		default:
			break;
		}
	}

	void DoRetry() {
		GlobalGameData.instance.Reset ();
        GlobalGameData.instance.Stage = 0;
        GlobalGameData.instance.FirstDead = true;
        AudioManager.instance.StopStageBGM();
        GlobalGameData.instance.StartGame = true;
        SceneManager.LoadScene ("Loading");
	}

	void DoResurrection() {
		AdmobManager.instance.ShowAds (AfterResurrectionAds);
	}

	void AfterResurrectionAds(bool forceClosed) {
		if (forceClosed) {
			DoRetry();
		} else {
			GlobalGameData.instance.Resurrection();
            GlobalGameData.instance.FirstDead = false;
            AudioManager.instance.StopStageBGM();
            GlobalGameData.instance.StartGame = true;
            SceneManager.LoadScene ("Loading");
		}
	}

}
