using UnityEngine;

// 엔딩 씬 : 대사 후 게임 클리어 패널 (플레이 시간, 처치 수), 버튼으로 타이틀
public static class EndingAniScene {

	public static void Build() {
		Scenes.Persistent();
		GameObject root = Scenes.UIRoot();
		EndSceneManager manager = Scenes.Obj("EndSceneManager", root).AddComponent<EndSceneManager>();
		manager.dadDiag = new UILabel[] { Diag("DadDiag1", root, "ending_dad_1"), Diag("DadDiag2", root, "ending_dad_2") };
		manager.enemyDiag = new UILabel[] { Diag("EnemyDiag1", root, "ending_enemy_1"), Diag("EnemyDiag2", root, "ending_enemy_2") };
		manager.sonSprite = Scenes.Sprite("Son", root);
		manager.redBgSprite = Scenes.Sprite("RedBg", root);
		manager.gameTitle = Diag("GameTitle", root, "title");
		manager.companyName = Diag("CompanyName", root, "company");
		manager.sonSprite.gameObject.SetActive(false);
		manager.redBgSprite.gameObject.SetActive(false);

		GameObject panel = Scenes.Obj("GameClearPanel", root);
		GameClearPanel clearPanel = panel.AddComponent<GameClearPanel>();
		Scenes.Label("Title", panel, "game_clear");
		clearPanel.playTime = Scenes.Label("PlayTime", panel);
		clearPanel.killedEnemies = Scenes.Label("KilledEnemies", panel);
		Scenes.Button("OKButton", panel, manager.GoToMain, "ok");
		manager.gameClearPanel = clearPanel;
	}

	static UILabel Diag(string name, GameObject parent, string key) {
		UILabel label = Scenes.Label(name, parent, key);
		label.gameObject.SetActive(false);
		return label;
	}
}
