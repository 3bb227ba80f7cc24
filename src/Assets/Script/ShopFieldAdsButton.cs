using UnityEngine;
using UnityEngine.SceneManagement;

public class ShopFieldAdsButton : MonoBehaviour {
	
	public ShopGetCubePanel getCubePanel;

	GameManager gameManager;
	GameUIManager gameUIManager;
	Player player;

	void Awake() {
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
		gameUIManager = GameObject.FindGameObjectWithTag("GameUIManager").GetComponent<GameUIManager>();
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
	}

	public void ClickButton() {
		if (gameManager.CanSeeAds) {
			AdmobManager.instance.ShowAds (AfterAds);
		}
	}

	/// <summary>
	/// Shows an ad during play when the game manager allows it. Once the ad is finished, it opens
	/// the cube panel granting 5 GCube, then stops the player, pauses and hides the UI; the cube
	/// panel's close button undoes these steps. WatchingAds is cleared even when the ad was closed
	/// early.
	/// </summary>
	void AfterAds(bool forceClosed) {
		GlobalGameData.instance.WatchingAds = false;
		
		if (forceClosed) {
			return;
		}

		getCubePanel.SetGCubeData(5, true);
		getCubePanel.ShowPanel(1, 1);
		player.Stop();
		gameManager.Pause();
		gameUIManager.SetActiveAllUI(false);
	}

}
