using UnityEngine;

// 옵션 설정 (0 : 음악, 1 : 효과음, 3 : 미니맵, 그 외 : 저장만 함)
public class OptionManager : MonoBehaviour {
	public OptionPanel optionPanel;
	public MinimapManager minimapManager;	// main 씬에서만 : 미니맵 옵션을 바로 적용

	private string dbEnableOption = "option-enable-";

	void Awake() {
		optionPanel.SetOptionManager(this);
		optionPanel.InitAwake();
	}

	void Start() {
		optionPanel.InitStart();
		optionPanel.gameObject.SetActive(false);
	}

	public bool GetEnableStatus(int type) {
		switch (type) {
		case 0:
			return AudioManager.instance.IsEnabledMusic;
		case 1:
			return AudioManager.instance.IsEnabledSfx;
		default:
			return PlayerPrefs.GetInt(dbEnableOption + type, 1) == 1;
		}
	}

	public void EnableOptions(bool enable, int type) {
		switch (type) {
		case 0:
			AudioManager.instance.EnableMusic(enable);
			break;
		case 1:
			AudioManager.instance.EnableSfx(enable);
			break;
		default:
			PlayerPrefs.SetInt(dbEnableOption + type, enable ? 1 : 0);
			if (type == 3 && minimapManager != null) {
				minimapManager.EnableMap(enable);
			}
			break;
		}
	}
}
