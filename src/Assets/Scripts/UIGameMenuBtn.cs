/*
 * Opens the in-game menu. Start moves the panel to the origin and hides it. A click shows the
 * panel, stops the player, pauses the game and hides all other game UI.
 */
using UnityEngine;

public class UIGameMenuBtn : MonoBehaviour {
	public GameObject gameMenuPanel;
	private GameManager gameManager;
	private GameUIManager gameUIManager;
	private Player player;

	// Use this for initialization
	void Start () {		
		gameMenuPanel.transform.position = new Vector3(0,0,0);		
		gameMenuPanel.SetActive(false);
		
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
		gameUIManager = GameObject.FindGameObjectWithTag("GameUIManager").GetComponent<GameUIManager>();
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
	}

	public void ClickButton(){
		gameMenuPanel.SetActive(true);

		player.Stop();
		gameManager.Pause();
		gameUIManager.SetActiveAllUI(false);
	}
}
