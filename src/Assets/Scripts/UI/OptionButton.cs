/*
 * Toggle button for one option. SetOptionManager must be called before InitStart reads the stored
 * state. Each click flips that state, shows or hides the EnableMark child, and passes the state
 * and type to the manager.
 */
using UnityEngine;

public class OptionButton : MonoBehaviour {

	private OptionManager optionManager;
	private Transform enableMark;
	private bool isEnabled;
	public int type;

	public void InitAwake(){
		enableMark = transform.FindChild("EnableMark");
	}

	public void InitStart(){
		InitValue();
	}

	public void InitValue(){
		isEnabled = optionManager.GetEnableStatus(type);
		enableMark.gameObject.SetActive(isEnabled);
	}

	public void CheckDisableMark(bool enable)
	{
		enableMark.gameObject.SetActive(enable);
	}
	
	public void SetOptionManager(OptionManager optionManager)
	{
		this.optionManager = optionManager;
	}

	public void ClickButton(){
		if (isEnabled)
		{
			isEnabled = false;
		}
		else
		{
			isEnabled = true;
		}
		enableMark.gameObject.SetActive(isEnabled);
		optionManager.EnableOptions(isEnabled, type);
	}
}
