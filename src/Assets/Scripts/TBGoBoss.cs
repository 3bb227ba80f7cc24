/*
 * Button handler that points the door arrow at the boss door and runs it through the action
 * controller.
 */
using UnityEngine;

public class TBGoBoss : MonoBehaviour {

	private GameObject doorArrow;
	private DoorArrow doorArrowScript;
	private ActionController actionController;

	private DoorCtrl bossDoor;

	private GameObject player;
	
	private void Awake(){
		doorArrow = GameObject.FindGameObjectWithTag("DoorArrow");
		doorArrowScript = doorArrow.GetComponent<DoorArrow>();
		actionController = GameObject.FindGameObjectWithTag("ActionController").GetComponent<ActionController>();

		player = GameObject.FindGameObjectWithTag("Player");
	}

	public void ClickButton(){
		// The boss door is looked up on the first click and cached for later clicks.
		if(bossDoor == null){
			bossDoor = GameObject.FindGameObjectWithTag("BossDoor").GetComponent<DoorCtrl>();
		}
		doorArrowScript.isBossDoor = true;
		doorArrowScript.SetCurrDoor(bossDoor);
		// The player's collider is handed to the arrow before the arrow is registered and run.
		doorArrowScript.OtherObject = player.GetComponent<Collider>();
		actionController.Register(doorArrow);
		actionController.RunAction();
	}
}
