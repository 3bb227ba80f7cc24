/*
 * Keeps one panel that offers the purchase removing interstitial ads. The first instance becomes
 * the singleton and survives scene loads, and later copies are destroyed. Start hides the panel,
 * and ShowPanel does nothing once NoInterstitialAds is already set.
 */
using UnityEngine;

public class NoAdsInAppPanel : MonoBehaviour {
	private PlayerUpgradePanel upgradePanel;
	private InAppPurchaser purchaser;
	
	public static NoAdsInAppPanel instance = null;
	
	void Awake(){
		upgradePanel = GameObject.FindGameObjectWithTag("UpPanel").GetComponent<PlayerUpgradePanel>();
		purchaser = GameObject.FindGameObjectWithTag("GameManager").GetComponent<InAppPurchaser>();
		
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
		
		else if (instance != this)
		{
			Destroy(gameObject);
		}
	} 
	
	void Start(){
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Starts the purchase first, then closes the upgrade panel and hides this one.
	/// </summary>
	public void PurchaseConfirm(){
		purchaser.BuyNoInterstitialAdsItem();
		upgradePanel.ClosePanel ();
		gameObject.SetActive (false);
	}

	public void ClosePanel()
	{
		if (gameObject.activeSelf)
		{
			gameObject.SetActive(false);
		}
	}
	
	public void ShowPanel()
	{
		if (GlobalGameData.instance.NoInterstitialAds) {return;}

		if (!gameObject.activeSelf)
		{
			gameObject.SetActive(true);
		}
	}
}
