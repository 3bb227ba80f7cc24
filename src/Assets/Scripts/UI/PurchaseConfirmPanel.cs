/*
 * Confirmation dialog for buying cubes. SetInfo fills in the name, count, cost and icon and
 * remembers the product type, and ShowPanel displays the dialog. PurchaseConfirm hands that type
 * to the InAppPurchaser found on the GameManager object. After requesting the purchase, it closes
 * itself and the owning PurchasePanel through CloseAllPanel(0), which skips resuming the game.
 */
using UnityEngine;

public class PurchaseConfirmPanel : MonoBehaviour {
	public PurchasePanel purchasePanel;

	InAppPurchaser purchaser;

	UILabel cubeNameLabel;
	UISprite cubeTypeImage;
	UISprite cubeImageBg;
	UILabel cubeNumLabel;
	UILabel cubeCostLabel;
	string type;
	
	int cubeType;
	int cubeNum;
	float cubeCost;

	Color32 mCubeColor = new Color32(0, 215, 255, 255);
	Color32 gCubeColor = new Color32(255, 215, 0, 255);
	Color32 mCubeBgColor = new Color32(0, 143, 170, 255);
	Color32 gCubeBgColor = new Color32(170, 143, 0, 255);

	public void InitAwake(){
		cubeNameLabel = transform.FindChild("Name").GetComponent<UILabel>();
		Transform item =  transform.FindChild("item");
		cubeTypeImage = item.FindChild("item").GetComponent<UISprite>();
		cubeImageBg = item.FindChild("bg").GetComponent<UISprite>();
		cubeNumLabel = item.FindChild("Label").GetComponent<UILabel>();
		cubeCostLabel = item.FindChild("Cost").GetComponent<UILabel>();

		purchaser = GameObject.FindGameObjectWithTag("GameManager").GetComponent<InAppPurchaser>();
	}

	public void InitStart(){
		gameObject.SetActive(false);
	}

	/// <summary>
	/// cubeNum and cost arrive as display text and are only copied to labels; type is kept for
	/// BuyProductID.
	/// </summary>
	public void SetInfo(string type, int cubeType, string cubeNum, string cost, string itemName){
		this.type = type;
		this.cubeType = cubeType;

		cubeNumLabel.text = cubeNum;
		cubeCostLabel.text = cost;
		cubeTypeImage.spriteName = itemName;

		// cubeType 0 selects the M.Cube name and cyan colours; any other value selects G.Cube and
		// gold colours.
		if(cubeType == 0){
			cubeNameLabel.text = "M.Cube";
			cubeNameLabel.color = mCubeColor;

			cubeImageBg.color = mCubeBgColor;
		}else{
			cubeNameLabel.text = "G.Cube";
			cubeNameLabel.color = gCubeColor;

			cubeImageBg.color = gCubeBgColor;
		}
	}

	public void ShowPanel(){
		gameObject.SetActive(true);
	}

	public void ClosePanel(){
		if(gameObject.activeSelf){
			gameObject.SetActive(false);
		}
	}

	public void PurchaseConfirm(){
		purchaser.BuyProductID(type);
		purchasePanel.CloseAllPanel(0);
	}

	public void PurchaseCancel(){
		gameObject.SetActive(false);	
	}
}
