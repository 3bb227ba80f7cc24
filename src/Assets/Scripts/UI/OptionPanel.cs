/*
 * Sets up an options panel. InitAwake centres it, collects an OptionButton from each direct child
 * of "OptionButtons", hands each one the stored OptionManager, and initialises them along with the
 * "CancelButton" close button. InitStart and SetInitValue then call through to every collected
 * button.
 */
using UnityEngine;

public class OptionPanel : MonoBehaviour {
	OptionManager optionManager;
	OptionButton[] optionButtons;
	OptionCloseButton optionCloseButton;
	
	public void InitAwake() {
		transform.position = new Vector3(0, 0, 0);

		Transform OptionButtons = transform.FindChild("OptionButtons");
		optionButtons = new OptionButton[OptionButtons.childCount];

		for(int i=0; i<OptionButtons.childCount; i++){
			optionButtons[i] = OptionButtons.GetChild(i).GetComponent<OptionButton>();
		}

		int length = optionButtons.Length;

		for(int i=0; i<length; i++){
			// optionManager comes from SetOptionManager, which has to run before InitAwake, or
			// every button receives null.
			optionButtons[i].SetOptionManager( optionManager );
			optionButtons[i].InitAwake();
		}

		optionCloseButton = transform.FindChild("CancelButton").GetComponent<OptionCloseButton>(); 
		optionCloseButton.InitAwake();
	}
	
	public void InitStart(){
		int length = optionButtons.Length;

		for(int i=0; i<length; i++){
			optionButtons[i].InitStart();
		}
	}

	public void SetOptionManager(OptionManager optionManager){
		this.optionManager = optionManager;
	}

	public void SetInitValue(){
		int length = optionButtons.Length;
		for(int i=0; i<length; i++){
			optionButtons[i].InitValue();
		}
	}

	public void ShowPanel(){
		gameObject.SetActive(true);
	}
}
