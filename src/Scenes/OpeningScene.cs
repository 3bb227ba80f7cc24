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

		GameObject panel = Scenes.Obj("OptionPanel", root);
		OptionPanel optionPanel = panel.AddComponent<OptionPanel>();
		ani.optionButton = Scenes.Button("OptionButton", title, optionPanel.ShowPanel, "option");

		GameObject buttons = Scenes.Obj("OptionButtons", panel);
		OptionButton(buttons, "MusicButton", 0, "option_music");
		OptionButton(buttons, "SfxButton", 1, "option_sfx");
		OptionButton(buttons, "MinimapButton", 3, "option_minimap");
		Scenes.Button("ResetButton", panel, startGame.GameReset, "option_reset");
		GameObject cancel = Scenes.Button("CancelButton", panel, null, "close");
		OptionCloseButton close = cancel.AddComponent<OptionCloseButton>();
		close.openingScene = true;
		EventDelegate.Add(cancel.GetComponent<UIButton>().onClick, close.ClickButton);

		Scenes.Obj("OptionManager", root).AddComponent<OptionManager>().optionPanel = optionPanel;
	}

	// 옵션 토글 하나 : 켜짐 표시 EnableMark
	public static void OptionButton(GameObject parent, string name, int type, string key) {
		GameObject go = Scenes.Sprite(name, parent).gameObject;
		OptionButton option = go.AddComponent<OptionButton>();
		option.type = type;
		EventDelegate.Add(go.AddComponent<UIButton>().onClick, option.ClickButton);
		Scenes.Label("Label", go, key);
		Scenes.Sprite("EnableMark", go);
	}
}
