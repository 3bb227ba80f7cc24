using UnityEngine;

// 인트로 만화 씬 : 탭할 때마다 다음 그림, 마지막 뒤에는 빌드 1 (Loading)
public static class OpeningAniScene {

	public static void Build() {
		Scenes.Persistent();
		GameObject root = Scenes.UIRoot();
		AniSceneManager manager = Scenes.Obj("AniSceneManager", root).AddComponent<AniSceneManager>();
		manager.images = new GameObject[3];
		for (int i = 0; i < manager.images.Length; i++) {
			manager.images[i] = Scenes.Sprite("Comic" + (i + 1), manager.gameObject).gameObject;
			Scenes.Label("Text", manager.images[i], "intro_" + (i + 1));
		}

		Scenes.Button<NextImageButton>("NextButton", root, b => b.ClickedButton, "next").aniSceneManager = manager;
	}
}
