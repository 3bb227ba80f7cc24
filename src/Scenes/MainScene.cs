using UnityEngine;

// 게임 씬 (스테이지)
public static class MainScene {

	public static void Build() {
		Scenes.Persistent();
	}
}
