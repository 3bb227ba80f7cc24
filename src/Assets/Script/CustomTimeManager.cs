using UnityEngine;

// 게임 시간 (Time.timeScale 적용된 deltaTime)
public class CustomTimeManager {
	private static CustomTimeManager instance;

	public static CustomTimeManager Instance {
		get {
			if (instance == null) {
				instance = new CustomTimeManager();
			}
			return instance;
		}
	}

	public float MainDeltaTime {
		get { return Time.deltaTime; }
	}
}
