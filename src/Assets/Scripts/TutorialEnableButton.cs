/*
 * Shows or hides the EnableMark child; InitAwake must run before CheckDisableMark.
 */
using UnityEngine;

public class TutorialEnableButton : MonoBehaviour {

	private Transform enableMark;

	public void InitAwake () {
		enableMark = transform.FindChild ("EnableMark");
	}

	public void InitStart () {

	}

	public void CheckDisableMark(bool enable){
		enableMark.gameObject.SetActive (enable);
	}
}
