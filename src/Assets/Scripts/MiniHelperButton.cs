/*
 * Sub-weapon button that gives the player a number of helper units and then runs the inherited
 * single-use cooldown. Init reads that count for the current objNum level, and SetTotalNum can
 * replace it later.
 */
using UnityEngine;

public class MiniHelperButton : NormalBombButton {

	private int totalMinifNum;

	//스테이지 StartPoint에 있는 MemoryPoolManager
	private GameObject mpManagerObject;
	private MemoryPoolManager mpManager;

	private string myName = "minif";
	
	private SubWeaponData subWeaponData;
	private SubWeaponLevel subWeaponLevel;
	
	public string Name {
		get{
			return myName;
		}
	}
	
	//base.Init()을 오버라이딩
	public override void Init() {
		mpManagerObject = GameObject.FindGameObjectWithTag("MemoryPoolManager");
		mpManager = mpManagerObject.GetComponent<MemoryPoolManager>();

		// Without a subWeaponInfoManager the count stays 0, and EnableMinif receives 0.
		if(subWeaponInfoManager){
			subWeaponData = subWeaponInfoManager.GetData(myName);
			subWeaponLevel = subWeaponInfoManager.GetLevel(myName);
			
			int level = subWeaponLevel.GetLevel("objNum");
			totalMinifNum = subWeaponData.GetValue("objNum", level);
		}
	}
	//base.ClickButton()을 오버라이딩
	public override void ClickButton() {
		if(!enable){
			return;
		}
		
		if(fillTheGauge){
			player.EnableMinif(totalMinifNum);
			fillTheGauge = false;
			StartCoroutine("WaitCoolTime");
		}
	}

	public void SetTotalNum(int totalNum){
		totalMinifNum = totalNum;
	}

}
