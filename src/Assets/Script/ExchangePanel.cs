using UnityEngine;

// M.Cube -> G.Cube 교환 패널 (ShopManager.exchangeRate 비율)
public class ExchangePanel : MonoBehaviour {
	public ShopManager shopManager;
	public PlayerUpgradePanel upgradePanel;
	public UILabel mCubeValue;		// 사용할 M.Cube
	public UILabel gCubeValue;		// 받을 G.Cube

	GameManager gameManager;
	GameUIManager gameUIManager;
	Player player;

	public void InitAwake() {
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
		gameUIManager = GameObject.FindGameObjectWithTag("GameUIManager").GetComponent<GameUIManager>();
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
	}

	public void InitStart() {
		gameObject.SetActive(false);
	}

	public void ShowPanel() {
		if (upgradePanel.gameObject.activeSelf) {
			upgradePanel.gameObject.SetActive(false);
		}
		UpdateValue();
		gameObject.SetActive(true);
	}

	// 가진 M.Cube 를 교환 가능한 만큼 G.Cube 로 바꿈
	public void Exchange() {
		int gCube = shopManager.exchangeMtoG(GlobalGameData.instance.MCube);
		if (gCube > 0) {
			GlobalGameData.instance.AddMCube(-gCube * shopManager.exchangeRate, true);
			GlobalGameData.instance.AddGCube(gCube, true);
		}
		UpdateValue();
	}

	public void ClosePanel() {
		gameManager.Resume();
		player.PlayerNormalStatus();
		gameUIManager.SetActiveAllUI(true);
		gameObject.SetActive(false);
	}

	void UpdateValue() {
		int gCube = shopManager.exchangeMtoG(GlobalGameData.instance.MCube);
		mCubeValue.text = string.Empty + gCube * shopManager.exchangeRate;
		gCubeValue.text = string.Empty + gCube;
	}
}
