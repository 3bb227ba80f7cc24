using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

// 씬 파일 대신 : 각 씬의 오브젝트를 만들고 인스펙터 값을 넣는다 (빌드 순서 : opening 0, Loading 1, OpeningAni 2, main 3, EndingAni 4)
public static class Scenes {

	public static void RegisterAll() {
		SceneManager.Register("opening", 0, OpeningScene.Build);
		SceneManager.Register("Loading", 1, LoadingScene.Build);
		SceneManager.Register("OpeningAni", 2, OpeningAniScene.Build);
		SceneManager.Register("main", 3, MainScene.Build);
		SceneManager.Register("EndingAni", 4, EndingAniScene.Build);
	}

	public static GameObject Obj(string name, GameObject parent, string tag = null) {
		GameObject go = new GameObject(name);
		if (parent != null) {
			go.transform.parent = parent.transform;
		}
		if (tag != null) {
			go.tag = tag;
		}
		return go;
	}

	public static T Add<T>(string name, GameObject parent) where T : Component {
		return Obj(name, parent).AddComponent<T>();
	}

	// key 가 있으면 UILocalize 가 글을 넣는다
	public static UILabel Label(string name, GameObject parent, string key = null) {
		UILabel label = Add<UILabel>(name, parent);
		if (key != null) {
			label.gameObject.AddComponent<UILocalize>().key = key;
		}
		return label;
	}

	// 글자 없이 키만 (스크립트가 key 를 읽어 Localization.Get 으로 쓴다)
	public static UILocalize Localize(string key, GameObject parent) {
		UILocalize localize = Add<UILocalize>(key, parent);
		localize.key = key;
		return localize;
	}

	public static UISprite Sprite(string name, GameObject parent) {
		UISprite sprite = Add<UISprite>(name, parent);
		sprite.spriteName = name;
		return sprite;
	}

	public static GameObject Button(string name, GameObject parent, EventDelegate.Callback click, string key = null) {
		GameObject go = Sprite(name, parent).gameObject;
		EventDelegate.Add(go.AddComponent<UIButton>().onClick, click);
		if (key != null) {
			Label("Label", go, key);
		}
		return go;
	}

	// 스크립트가 붙은 버튼 : click 이 그 스크립트의 메서드를 고른다 (예 : b => b.ClickButton)
	public static T Button<T>(string name, GameObject parent, Func<T, EventDelegate.Callback> click, string key = null) where T : Component {
		GameObject go = Sprite(name, parent).gameObject;
		T script = go.AddComponent<T>();
		EventDelegate.Add(go.AddComponent<UIButton>().onClick, click(script));
		if (key != null) {
			Label("Label", go, key);
		}
		return script;
	}

	// 옵션 창 (음악, 효과음, 미니맵 토글, 켜짐 표시 EnableMark, 닫기) 과 OptionManager : 타이틀과 게임 메뉴
	public static OptionManager Options(GameObject root, bool openingScene) {
		GameObject panel = Obj("OptionPanel", root);
		OptionPanel optionPanel = panel.AddComponent<OptionPanel>();
		GameObject buttons = Obj("OptionButtons", panel);
		string[] names = { "Music", "Sfx", "Minimap" };
		int[] types = { 0, 1, 3 };
		for (int i = 0; i < names.Length; i++) {
			OptionButton option = Button<OptionButton>(names[i] + "Button", buttons, b => b.ClickButton, "option_" + names[i].ToLower());
			option.type = types[i];
			Sprite("EnableMark", option.gameObject);
		}
		Button<OptionCloseButton>("CancelButton", panel, b => b.ClickButton, "close").openingScene = openingScene;
		OptionManager manager = Obj("OptionManager", root).AddComponent<OptionManager>();
		manager.optionPanel = optionPanel;
		return manager;
	}

	// NGUI 루트 : 720 픽셀 높이, UI 카메라 포함
	public static GameObject UIRoot() {
		GameObject root = Obj("UI Root", null);
		root.AddComponent<UIRoot>();
		root.transform.localScale = new Vector3(2f / 720f, 2f / 720f, 2f / 720f);
		GameObject cam = Obj("Camera", root);
		cam.AddComponent<Camera>().orthographicSize = 1f;
		cam.AddComponent<UICamera>();
		return root;
	}

	// 씬을 넘어 살아남는 오브젝트들 (먼저 만든 것만 남는다)
	public static void Persistent() {
		Obj("GlobalGameData", null).AddComponent<GlobalGameData>();
		Obj("AdmobManager", null).AddComponent<AdmobManager>();

		GameObject audio = Obj("AudioManager", null);
		AudioManager audioManager = audio.AddComponent<AudioManager>();
		foreach (FieldInfo field in typeof(AudioManager).GetFields()) {
			if (field.FieldType == typeof(AudioSource)) {
				field.SetValue(audioManager, Add<AudioSource>(field.Name, audio));
			}
		}
		Sources(Obj("BossBGM", audio), 3);
		Sources(Obj("StageBGM", audio), 9);
		Sources(Obj("SFX", audio), 2);
	}

	static void Sources(GameObject parent, int count) {
		for (int i = 0; i < count; i++) {
			Add<AudioSource>(parent.name + i, parent);
		}
	}
}
