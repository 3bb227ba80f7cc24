using UnityEngine;

// 엔딩 후 최종 결과 패널 (총 플레이 시간, 처치한 적), 버튼은 EndSceneManager.GoToMain
public class GameClearPanel : MonoBehaviour {
	public UILabel playTime;
	public UILabel killedEnemies;

	void Start() {
		gameObject.SetActive(false);
	}

	public void ShowPanel() {
		int time = GlobalGameData.instance.TotalPlayTime;
		playTime.text = (time / 60).ToString("00") + ":" + (time % 60).ToString("00");
		killedEnemies.text = string.Empty + GlobalGameData.instance.TotalKilledEnemy;
		gameObject.SetActive(true);
	}
}
