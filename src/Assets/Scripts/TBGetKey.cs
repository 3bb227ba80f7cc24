/*
 * Button handler that gives the player a key through PlayerStat on each click.
 */
using UnityEngine;

public class TBGetKey : MonoBehaviour {

	private PlayerStat playerStat;

	private void Awake(){
		playerStat = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerStat>();
	}

	public void ClickButton(){
		playerStat.ObtainKey();
	}
}
