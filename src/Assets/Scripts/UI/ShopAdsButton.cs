/*
 * Single persistent instance that marks the no-ads shop item as purchased when GlobalGameData
 * reports interstitial ads disabled.
 */
using UnityEngine;

public class ShopAdsButton : MonoBehaviour {
	public static ShopAdsButton instance = null;

	UILabel purchasedLabel;
	UISprite itemBg;
	
	void Awake () {
		purchasedLabel = transform.FindChild("purchased").GetComponent<UILabel>();
		itemBg = transform.FindChild("bgcolor").GetComponent<UISprite>();

		// Keeps the first instance across scene loads and destroys later copies.
		if(instance == null){
			instance = this;
			DontDestroyOnLoad(gameObject);
		}else if(instance != this){
			Destroy(gameObject);
		}
	}

	public void CheckNoAdsStatus(){
		if(GlobalGameData.instance.NoInterstitialAds){
			itemBg.color = new Color32(62, 170, 170, 255);
			purchasedLabel.gameObject.SetActive(true);
		}else{
			purchasedLabel.gameObject.SetActive(false);
		}
	}
}
