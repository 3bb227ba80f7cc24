/*
 * Represents one purchasable cube pack. InitAwake reads its cube count and price back out of its
 * own labels. OpenConfirmPanel passes those label texts, the type and the icon to the confirm
 * panel.
 */
using System.Text.RegularExpressions;
using UnityEngine;

public class PurchaseItem : MonoBehaviour {
	public PurchaseConfirmPanel confirmPanel;
	UILabel costLabel;
	UILabel cubeLabel;
	UISprite itemImage;

	public string type;
	public int cubeType;
	int cube;
	float cost;

	public int Cube{
		get{ return cube; }
		set{ cube = value; }
	}

	public float Cost{
		get{ return cost; }
		set{ cost = value; }
	}

	public void InitAwake(){
		costLabel = transform.FindChild("Cost").GetComponent<UILabel>();
		cubeLabel = transform.FindChild("Button").FindChild("Label").GetComponent<UILabel>();
		itemImage = transform.FindChild("Button").FindChild("item").GetComponent<UISprite>();

		// Removes every non-digit, e.g. "x1,200" gives "1200" and a Cube of 1200; int.Parse throws
		// if no digit is left.
		string reg = Regex.Replace(cubeLabel.text, @"\D", "");
		cube = int.Parse(reg);

		if(Application.systemLanguage == SystemLanguage.Korean){
			reg = Regex.Replace(cubeLabel.text, @"\D", "");
		}else{
			// Strips dollar signs and spaces, e.g. "$ 0.99" gives "0.99" and a Cost of 0.99.
			reg = Regex.Replace(costLabel.text, @"[$ ]", "");
		}

		cost = float.Parse(reg);
	}

	public void OpenConfirmPanel(){
		// Ignores taps while the confirm panel is open, so the item it shows is not replaced.
		if(confirmPanel.gameObject.activeSelf){
			return;
		}
		confirmPanel.SetInfo(type, cubeType , cubeLabel.text, costLabel.text, itemImage.spriteName);
		confirmPanel.ShowPanel();
	}
}
