/*
 * Wraps the GunButtons toggle under PrimaryCircle. It runs the toggle's init in Awake and Start,
 * and forwards SelectGun ids to it.
 */
using UnityEngine;

public class WeaponCirclePanel : MonoBehaviour {
	private UIToggleObject toggleObj;
	
	void Awake(){
		Transform primary = transform.FindChild("PrimaryCircle");
		toggleObj = primary.FindChild("GunButtons").GetComponent<UIToggleObject>();
		
		toggleObj.InitAwake();
	}
	
	void Start(){
		toggleObj.InitStart();
	}
	
	public void SelectGun(int id) {
		toggleObj.SelectObj(id);
	}
}
