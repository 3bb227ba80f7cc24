using UnityEngine;

// 로딩 씬 : 큐브 애니메이션 후 main
public static class LoadingScene {

	public static void Build() {
		Scenes.Persistent();
		GameObject root = Scenes.UIRoot();
		GameLoading loading = Scenes.Obj("GameLoading", root).AddComponent<GameLoading>();
		loading.loadCubes = new UISprite[4];
		for (int i = 0; i < loading.loadCubes.Length; i++) {
			loading.loadCubes[i] = Scenes.Sprite("LoadCube" + i, loading.gameObject);
		}
		Scenes.Label("LoadingLabel", root, "loading");
	}
}
