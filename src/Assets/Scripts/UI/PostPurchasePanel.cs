/*
 * Kept as a single instance across scene loads. It shows the item name and amount after a purchase
 * and colours the amount by cube type. ClosePanel, like PurchaseFailed, resumes the GameManager,
 * restores the player's normal status and re-enables all game UI.
 */
using UnityEngine;

public class PostPurchasePanel : MonoBehaviour {
	public static PostPurchasePanel instance = null;

	GameManager gameManager;
	GameUIManager gameUIManager;
	Player player;
	UILabel itemNameLabel;
	UILabel amountLabel;

	Color32 gCubeColor = new Color32(255, 215, 0, 255);
	Color32 mCubeColor = new Color32(0, 215, 255, 255);

	void Awake(){
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
		gameUIManager = GameObject.FindGameObjectWithTag("GameUIManager").GetComponent<GameUIManager>();
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();

		itemNameLabel = transform.FindChild("inBg").FindChild("ItemName").GetComponent<UILabel>();
		amountLabel = transform.FindChild("inBg").FindChild("Amount").GetComponent<UILabel>();

		// The references above are looked up before this check, so a duplicate still runs those
		// lookups before it is destroyed.
		if(instance == null){
			instance = this;
			DontDestroyOnLoad(gameObject);
		}else if(instance != this){
			Destroy(gameObject);
		}
	}

	void Start () {
		gameObject.SetActive(false);
	}

	public void ShowPanel(string item, string amount, int type = 0){
		itemNameLabel.text = item;
		amountLabel.text =amount;

		// type 0, the default, picks gCubeColor; any other value picks mCubeColor.
		if(type == 0){
			amountLabel.color = gCubeColor;
		}else{
			amountLabel.color = mCubeColor;
		}

		gameObject.SetActive(true);
	}

	/// <summary>
	/// Runs the same resume steps as ClosePanel but leaves the panel's active state alone.
	/// </summary>
	public void PurchaseFailed(){
		gameManager.Resume();
		player.PlayerNormalStatus();
		gameUIManager.SetActiveAllUI(true);
	}
	
	public void ClosePanel(){
		gameManager.Resume();
		player.PlayerNormalStatus();
		gameUIManager.SetActiveAllUI(true);
		gameObject.SetActive(false);
	}
}
