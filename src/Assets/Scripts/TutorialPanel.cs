/*
 * Finds its EnableButton child, forwards both init calls to it, and passes the mark's visibility
 * straight through in SetDisableMark.
 */
using UnityEngine;

public class TutorialPanel : MonoBehaviour {

	private TutorialEnableButton enableButton;

	public void InitAwake () {
		enableButton = transform.FindChild ("EnableButton").GetComponent<TutorialEnableButton> ();

		if (enableButton) {
			enableButton.InitAwake();		
		}



	}

	public void InitStart () {
		if (enableButton) {
			enableButton.InitStart();
		}
	}

	public void SetDisableMark(bool enable){
		enableButton.CheckDisableMark (enable);
	}
}
