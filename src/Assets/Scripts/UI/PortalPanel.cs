/*
 * Panel that starts hidden and can show an "error" label through NoCube. ClosePanel clears that
 * label, so the next opening starts without it.
 */
using UnityEngine;

public class PortalPanel : MonoBehaviour {
	UILabel errorLabel;
	
	void Awake(){
		errorLabel = transform.FindChild("error").GetComponent<UILabel>();
	}
	
	// Use this for initialization
	void Start () {
		errorLabel.gameObject.SetActive(false);
		gameObject.SetActive(false);
	}
	
	public void ShowPanel(){	
		gameObject.SetActive(true);
	}
	
	public void ClosePanel(){
		errorLabel.gameObject.SetActive(false);
		gameObject.SetActive(false);
	}
	
	public void NoCube(){
		errorLabel.gameObject.SetActive(true);
	}
}
