/*
 * Collects every ShopButton under this object, including any on itself, and runs each one's
 * InitAwake.
 */
using UnityEngine;

public class ShopPanel : MonoBehaviour {
	private ShopButton[] shopButtons;
	
	public void InitAwake(){
		shopButtons = gameObject.GetComponentsInChildren<ShopButton>();

		int length = shopButtons.Length;
		for(int i=0; i<length; i++){
			shopButtons[i].InitAwake();
		}
	}

	public void InitStart(){
	}
}
