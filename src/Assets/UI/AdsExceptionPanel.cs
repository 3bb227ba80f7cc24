/*
 * A message popup that shows the given text and hides itself after 3 seconds; it starts hidden.
 */
using UnityEngine;
using System.Collections;

public class AdsExceptionPanel : MonoBehaviour {
	UILabel exceptionMsg;
	ShopCloseButton shopCloseButton;

	void Awake () {
		exceptionMsg = transform.FindChild("exceptionMsg").GetComponent<UILabel>();
		shopCloseButton = transform.FindChild ("CloseButton").GetComponent<ShopCloseButton> ();
		shopCloseButton.InitAwake ();
	}

	void Start () {
		// Awake has already cached the child label and button, so hiding the panel at Start loses
		// nothing.
		gameObject.SetActive (false);
	}

	public void Show(string msg){
		exceptionMsg.text = msg;
		// The panel must be activated first, because a coroutine cannot start on an inactive
		// object.
		gameObject.SetActive (true);
		// Restarting by name gives a new message the full 3 seconds instead of closing on an
		// earlier timer.
		StopCoroutine ("RunExceptionPanel");
		StartCoroutine ("RunExceptionPanel");
	}

	IEnumerator RunExceptionPanel ()
	{
		yield return new WaitForSeconds (3f);
		gameObject.SetActive (false);
	}
}
