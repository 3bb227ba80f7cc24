using UnityEngine;

public class TBInvisiblePause : MonoBehaviour {

	private GameManager gameManager;
	private Player player;

	private bool toggle;
	
	private void Awake(){
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
	}

	// Use this for initialization
	void Start () {
		toggle = false;
	}
	
	public void ClickButton(){
		if( toggle ){
			gameManager.Resume();
			player.PlayerNormalStatus();
		}else{
			gameManager.Pause();
			player.Stop();
		}
		toggle = !toggle;
	}
}
