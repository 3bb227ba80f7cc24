/*
 * Registers itself with the GameManager on Start and hides. ShowPanel later turns on exactly one
 * of two sub-panels, resurrection or cannot-resurrect, then activates itself.
 */
using UnityEngine;

public class ResurrectionPanel : MonoBehaviour {
	GameManager gameManager;
	Transform resurrectionPanel;
	Transform cantResurrectionPanel;
	
	void Awake () {
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
		resurrectionPanel = transform.FindChild("ResurrectionPanel");
		cantResurrectionPanel = transform.FindChild("CantResurrectionPanel");
	}
	
	void Start () {
		gameManager.RegisterResurrectionPanel(this);
		gameObject.SetActive(false);
	}

    public void ShowPanel(){
		bool rewardNotLoaded = !AdmobManager.instance.CheckRewardLoaded();
		// Resurrection is offered only when FirstDead is set, the stage is not 0 and a rewarded ad
		// is loaded; if any of the three fails, the other panel is shown.
		if(!GlobalGameData.instance.FirstDead || GlobalGameData.instance.Stage == 0 || rewardNotLoaded){
			resurrectionPanel.gameObject.SetActive(false);
			cantResurrectionPanel.gameObject.SetActive(true);
		}else{
			cantResurrectionPanel.gameObject.SetActive(false);
			resurrectionPanel.gameObject.SetActive(true);
		}
	
		if(!gameObject.activeSelf){
			gameObject.SetActive(true);
		}
	}
}
