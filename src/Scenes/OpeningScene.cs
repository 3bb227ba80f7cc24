using UnityEngine;

// 타이틀 씬 : 시작 / 이어하기 / 옵션 (음악, 효과음, 미니맵, 기록 삭제)
public static class OpeningScene {

	public static void Build() {
		Scenes.Persistent();
		GameObject root = Scenes.UIRoot();
		Scenes.Obj("LocaleManager", null).AddComponent<LocaleManager>();

		GameObject title = Scenes.Obj("Title", root);
		StartGame startGame = title.AddComponent<StartGame>();
		StartMenuAni ani = title.AddComponent<StartMenuAni>();
		ani.images = new UISprite[] { Scenes.Sprite("Background", title), Scenes.Sprite("SkyCube", title) };
		ani.titleLabel = Scenes.Label("TitleLabel", title, "title");
		ani.startButton = Scenes.Button("StartButton", title, startGame.GameStart, "start");
		ani.continueButton = Scenes.Button("ContinueButton", title, startGame.NextScene, "continue");

		OptionManager options = Scenes.Options(root, true);
		ani.optionButton = Scenes.Button("OptionButton", title, options.optionPanel.ShowPanel, "option");
		Scenes.Button("ResetButton", options.optionPanel.gameObject, startGame.GameReset, "option_reset");
	}
}
