/*
 * Closes its parent shop panel and returns to play: it resumes the GameManager, restores the
 * player's normal status and re-enables all game UI.
 */
using UnityEngine;

public class ShopCloseButton : MonoBehaviour {
	Transform panelTransform;
	GameManager gameManager;
	GameUIManager gameUIManager;
	Player player;

	/// <summary>
	/// Must run before ClickButton, which uses all four cached references.
	/// </summary>
	public void InitAwake(){
		panelTransform = transform.parent;
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
		gameUIManager = GameObject.FindGameObjectWithTag("GameUIManager").GetComponent<GameUIManager>();
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
	}
	
	public void ClickButton(){
		gameManager.Resume();
		player.PlayerNormalStatus();
		gameUIManager.SetActiveAllUI(true);
		panelTransform.gameObject.SetActive(false);
	}
}
