/*
 * Closes the cube-reward panel. If a reward is waiting to move on (NextRoomAfterReward), a click
 * clears that flag and loads the ending scene when IsLastBoss is set, or the loading scene
 * otherwise. In every other case it resumes the game, restores the player and the UI, and hides
 * the panel two levels up.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GetCubeCloseButton : MonoBehaviour {
	
	Transform panelTransform;
	GameManager gameManager;
	GameUIManager gameUIManager;
	Player player;

	public void InitAwake() {
		// InitAwake must run before ClickButton, because the resume branch uses these references.
		panelTransform = transform.parent.parent;
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
		gameUIManager = GameObject.FindGameObjectWithTag("GameUIManager").GetComponent<GameUIManager>();
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
	}

	public void ClickButton() {
		if (GlobalGameData.instance.NextRoomAfterReward) {
			GlobalGameData.instance.NextRoomAfterReward = false;
            AudioManager.instance.PlayGetCube(1);
            if (GlobalGameData.instance.IsLastBoss) {
                AudioManager.instance.StopStageBGM();
                SceneManager.LoadSceneAsync("EndingAni");
            } else {
                SceneManager.LoadSceneAsync("Loading");
            }
        } else {
            AudioManager.instance.PlayGetCube(0);
            gameManager.Resume();
			player.PlayerNormalStatus();
			gameUIManager.SetActiveAllUI(true);
			panelTransform.gameObject.SetActive(false);
		}
	}

}
