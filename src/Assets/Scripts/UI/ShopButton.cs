/*
 * Base class for shop buttons. InitAwake resolves the sibling named by panelName, if any, then
 * calls InitAwakeCustom; clicks forward to ButtonCustom, and subclasses override both.
 */
using UnityEngine;

public class ShopButton : MonoBehaviour {
	public string panelName;
	protected Transform panelTransform;
	Transform myTransform;
	
	public void InitAwake(){
		myTransform = transform;
		if(panelName.Length > 0){
			panelTransform = myTransform.parent.FindChild(panelName);
		}

		InitAwakeCustom ();
	}

	public virtual void InitAwakeCustom(){
	}

	public void ClickButton(){
		ButtonCustom ();
	}

	public virtual void ButtonCustom(){
	}
}
