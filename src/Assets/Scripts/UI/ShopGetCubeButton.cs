/*
 * InitAwake caches its parent panel, the "GetCubePanel" child of the grandparent, the GameManager
 * and the PlayerStat on the object tagged Player.
 */
using UnityEngine;

public class ShopGetCubeButton : MonoBehaviour {
	Transform panelTransform;
	Transform getCubePanel;
	GameManager gameManager;
	PlayerStat playerStat;
	
	public void InitAwake(){
		panelTransform = transform.parent;
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
		getCubePanel = panelTransform.parent.FindChild("GetCubePanel");
		playerStat = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerStat>();
	}
	
	public void ClickButton(){
	}
	
	void AfterAds(bool forceClosed)
    {
    }
}
