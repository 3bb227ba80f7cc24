/*
 * Closes the upgrade panel. It resumes the game, returns the player to normal status and shows the
 * game UI again, reversing the pause steps taken when a menu panel opens.
 */
using UnityEngine;

public class UIWeaponUpgradeExit : MonoBehaviour {
	public GameObject upgradePanel;
	private GameManager gameManager;
	private GameUIManager gameUIManager;
	private Player player;
	
	// Use this for initialization
	void Start () {		
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
		gameUIManager = GameObject.FindGameObjectWithTag("GameUIManager").GetComponent<GameUIManager>();
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
	}
	
	public void ClickButton(){
		gameManager.Resume();
		player.PlayerNormalStatus();
		gameUIManager.SetActiveAllUI(true);
		upgradePanel.SetActive(false);
	}
}
