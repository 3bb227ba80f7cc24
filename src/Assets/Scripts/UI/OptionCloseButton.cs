/*
 * Hides the panel that is this button's parent. Unless openingScene is set, it also resumes the
 * GameManager, restores the player's normal status and re-enables all game UI.
 */
using UnityEngine;

public class OptionCloseButton : MonoBehaviour
{		
	Transform panelTransform;
	GameManager gameManager;
	Player player;
	GameUIManager gameUIManager;
	public bool openingScene;
	
	/// <summary>
	/// Must run before ClickButton. With openingScene set, the three tag lookups are skipped.
	/// </summary>
	public void InitAwake(){
		panelTransform = transform.parent;

		if(!openingScene){
			gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
			gameUIManager = GameObject.FindGameObjectWithTag("GameUIManager").GetComponent<GameUIManager>();
			player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
		}
	}
	
	public void ClickButton(){
		if(!openingScene){
			gameManager.Resume();
			player.PlayerNormalStatus();
			gameUIManager.SetActiveAllUI(true);
		}
		
		panelTransform.gameObject.SetActive(false);
	}
}
