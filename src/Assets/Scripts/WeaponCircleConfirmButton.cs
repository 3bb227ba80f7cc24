/*
 * Closes the weapon wheel. A click resumes the game, returns the player to normal status, shows
 * the game UI again and hides the panel.
 */
using UnityEngine;

public class WeaponCircleConfirmButton : MonoBehaviour {
	public GameObject weaponCirclePanel;
	private GameManager gameManager;
	private GameUIManager gameUIManager;
	private Player player;

	// Use this for initialization
	private void Start () {
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
		gameUIManager = GameObject.FindGameObjectWithTag("GameUIManager").GetComponent<GameUIManager>();
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
	}
	
	public void ClickButton(){
		gameManager.Resume();
		player.PlayerNormalStatus();
		gameUIManager.SetActiveAllUI(true);
		weaponCirclePanel.SetActive(false);
	}
}
