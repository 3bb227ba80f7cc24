/*
 * A test button that finds the Player-tagged object's PlayerStat at Start and resets all of its
 * stats when clicked.
 */
using UnityEngine;

public class ResetAllStatButton : MonoBehaviour {
	private PlayerStat playerStat;

	// Use this for initialization
	void Start () {
		playerStat = GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerStat>();
		if(playerStat == null)
		{
			Debug.Log ("playerStat is null");
		}
	}
	
	public void ClickedButton () {
		playerStat.ResetAllStat ();
	}
}
