/*
 * Sub-weapon button that drops auto turrets from a shared pool at the player's position, holding
 * up to turretNum charges instead of a single ready flag. Init is run by the base Start after the
 * common setup, and it reads the charge limit for the current objNum level. Each click spends one
 * charge. The first click from a full stock starts WaitTurretCoolTime, which gives back one charge
 * per cooldown and restarts itself until the stock is full. Progress is kept in the inherited
 * percent and currentPercent fields so that OnEnable can resume it.
 */
using UnityEngine;
using System.Collections;

public class AutoTurretButton : NormalBombButton {

	//포탑 최대 개수 
	private int turretNum = 1;

	//스테이지 StartPoint에 있는 MemoryPoolManager
	private GameObject mpManagerObject;
	private MemoryPoolManager mpManager;

	public UILabel turretNumLabel;
	public UISprite turretNumBg;

	private int currNum;

	private string myName = "turret";

	private SubWeaponData subWeaponData;
	private SubWeaponLevel subWeaponLevel;


	//base.Init()을 오버라이딩
	public override void Init(){
		mpManagerObject = GameObject.FindGameObjectWithTag("MemoryPoolManager");
		mpManager = mpManagerObject.GetComponent<MemoryPoolManager>();

		// Without a subWeaponInfoManager, the charge limit keeps its default of 1.
		if(subWeaponInfoManager){
			subWeaponData = subWeaponInfoManager.GetData(myName);
			subWeaponLevel = subWeaponInfoManager.GetLevel(myName);

			int level = subWeaponLevel.GetLevel("objNum");
			turretNum = subWeaponData.GetValue("objNum", level);
		}
		currNum = turretNum;
		turretNumLabel.gameObject.SetActive(enable);
		turretNumBg.gameObject.SetActive(enable);
	}
	
	//base.ClickButton()을 오버라이딩
	//base.ClickButton()과의 차이점은 ThrowBomb 대신 CreateNewObject를 실행.
	public override void ClickButton(){
		if(!enable){
			return;
		}

		if(currNum == 0){
			return;
		}

		CreateNewObject();
		// Only a click from a full stock starts the cooldown, because while charges are missing it
		// is already running. Example with 3 charges: the first click goes from 3 to 2 and starts
		// the cooldown; the next goes from 2 to 1 and starts nothing.
		if(currNum == turretNum){
			StartCoroutine("WaitTurretCoolTime");
		}

		currNum--;
		turretNumLabel.text = "" + currNum;
	}
	
	//base.OnEnable()을 오버라이딩
	//CoolTime을 계산해주는 코루틴이 실행되었다가 비활성 되었을경우 다시 활성화시 코루틴을 재실행하기 위함.
	public override void OnEnable(){
		if(runCoroutine){
			StartCoroutine("WaitTurretCoolTime");
		}
	}
	
	//base.WaitCoolTime()을 오버라이딩
	//base.WaitCoolTime()과의 차이점은 fillTheGauge가 아닌 currNum에 대한 처리를 하는 곳이다.
	private IEnumerator WaitTurretCoolTime() {
		float cooltime = subWeaponInfoManager.GetCoolTime(type);

		percent = currentPercent;
		float gaugeSpeed = 1.0f / cooltime;

		gaugeSprite.gameObject.SetActive(true);
		gaugeSprite.fillAmount = 1 - percent;
		runCoroutine = true;
		
		while (percent < 1.0f) {
			percent += Time.deltaTime * gaugeSpeed;
			gaugeSprite.fillAmount = 1 - percent;
			yield return null;
		}
		
		gaugeSprite.gameObject.SetActive(false);
		percent = 0.0f;
		currentPercent = 0.0f;
		runCoroutine = false;
		// One charge comes back per finished cooldown, clamped to the limit.
		currNum++;
		if(currNum > turretNum){
			currNum = turretNum;
		}
		turretNumLabel.text = "" + currNum;
		// The next refill is chained while the stock is below the limit, e.g. 1 of 3 becomes 2 and
		// another cycle starts.
		if(currNum < turretNum){
			StartCoroutine("WaitTurretCoolTime");
		}
		StartCoroutine("CoolTimeEndEffect");
	}

	//새로운 오브젝트를 만드는 메소드
	private void CreateNewObject(){
		GameObject item = mpManager.AutoTurretPool.NewItem();

		if (item) {
			//위치는 플레이어의 위치
			Vector3 pos = player.transform.position;
			pos.y = 0;
			
			SubAutoTurret turret = item.GetComponent<SubAutoTurret>();
			turret.Move(pos, mpManager.AutoTurretPool);
		}
	}
	public void SetTotalNum(int totalNum){
		turretNum = totalNum;
		currNum = totalNum;
		turretNumLabel.text = "" + turretNum;
	}

	public override void EnableWeapon(){
		enable = true;
		disableSprite.gameObject.SetActive(false);
		turretNumLabel.gameObject.SetActive(enable);
		turretNumBg.gameObject.SetActive(enable);
	}
}
