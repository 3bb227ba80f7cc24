/*
 * Cube shop screen. InitAwake collects and initialises the PurchaseItem entries under the G and M
 * cube grids, plus the confirm panel, and InitStart hides both. ShowPanel hides the linked
 * PlayerUpgradePanel before appearing. The close methods differ in whether they resume the game
 * and whether an open confirm dialog blocks them.
 */
using UnityEngine;

public class PurchasePanel : MonoBehaviour {
	public PlayerUpgradePanel upgradePanel;

	ShopManager shopManager;
	PlayerStat playerStat;
	PurchaseItem[] gCubeItems;
	PurchaseItem[] mCubeItems;
	PurchaseConfirmPanel confirmPanel;
	GameManager gameManager;
	GameUIManager gameUIManager;
	Player player;

	public void InitAwake(){
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
		gameUIManager = GameObject.FindGameObjectWithTag("GameUIManager").GetComponent<GameUIManager>();
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();

		Transform panelGrid = transform.FindChild("PanelGrid");
		Transform gCubePanel = panelGrid.FindChild("GCube").FindChild("Grid");
		Transform mCubePanel = panelGrid.FindChild("MCube").FindChild("Grid");

		gCubeItems = gCubePanel.GetComponentsInChildren<PurchaseItem>();
		mCubeItems = mCubePanel.GetComponentsInChildren<PurchaseItem>();

		for(int i=0; i<gCubeItems.Length; i++){
			gCubeItems[i].InitAwake();
		}

		for(int i=0; i<mCubeItems.Length; i++){
			mCubeItems[i].InitAwake();
		}

		confirmPanel = transform.FindChild("ConfirmPanel").GetComponent<PurchaseConfirmPanel>();
		confirmPanel.InitAwake();
	}

	public void InitStart(){
		confirmPanel.InitStart();
		gameObject.SetActive(false);
	}
	
	public void ShowPanel(){
		if(upgradePanel.gameObject.activeSelf){
			upgradePanel.gameObject.SetActive(false);
		}
		gameObject.SetActive(true);
	}

	/// <summary>
	/// resume 1, the default, resumes play, restores the player and re-enables the UI; any other
	/// value, such as the 0 that PurchaseConfirmPanel passes, only closes the panels.
	/// </summary>
	public void CloseAllPanel(int resume = 1){
		if(resume == 1){
			gameManager.Resume();
			player.PlayerNormalStatus();
			gameUIManager.SetActiveAllUI(true);
		}
		confirmPanel.ClosePanel();
		gameObject.SetActive(false);
	}

	public void ClosePanel(){
		// Closing is refused while the confirm dialog is open, so the purchase must be confirmed
		// or cancelled first.
		if(confirmPanel.gameObject.activeSelf){
			return;
		}

		gameManager.Resume();
		player.PlayerNormalStatus();
		gameUIManager.SetActiveAllUI(true);
		gameObject.SetActive(false);
	}

	public void NoResumeClosePanel(){
		gameObject.SetActive(false);
	}
}
