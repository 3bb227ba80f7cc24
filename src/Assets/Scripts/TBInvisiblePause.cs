/*
 * Button handler that toggles between two states: pausing the game with the player stopped, and
 * resuming it with the player back in normal status. isPaused records which of the two happens on
 * the next click.
 */
using UnityEngine;

public class TBInvisiblePause : MonoBehaviour {

	private GameManager gameManager;
	private Player player;

	private bool isPaused;
	
	private void Awake(){
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
	}

	// Use this for initialization
	void Start () {
		isPaused = false;
	}
	
	public void ClickButton(){
		if( isPaused ){
			gameManager.Resume();
			player.PlayerNormalStatus();
		}else{
			gameManager.Pause();
			player.Stop();
		}
		isPaused = !isPaused;
	}
}
