/*
 * Dash button with a cooldown gauge. A click dashes only while fillTheGauge is true, and then
 * WaitCoolTime drains the gauge and re-arms the button. The cooldown length comes from player
 * skill data at the current dash_cooltime level. OnDisable saves progress into currentPercent, and
 * OnEnable restarts the coroutine from there, since a deactivated object's coroutines stop.
 */
using UnityEngine;
using System.Collections;

public class UIActionButtonRed : MonoBehaviour {

	//플레이어 스크립트
	private Player player;

	private UISprite gaugeSprite;

	private PlayerSkillInfoManager playerSkillManager;
	private PlayerSkillData playerSkillData;
	private PlayerSkillLevel playerSkillLevel;

	private string type = "dash_cooltime";


	private bool runCoroutine;
	
	private float percent;
	private float currentPercent;
	
	private bool fillTheGauge = true;
	
	
	void Awake() {
		gaugeSprite = transform.FindChild("GaugeSprite").GetComponent<UISprite>();
		if(gaugeSprite){
			gaugeSprite.gameObject.SetActive(false);
		}

		player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
		playerSkillManager = GameObject.FindGameObjectWithTag("GameDataManager").GetComponent<PlayerSkillInfoManager>();
	}

	void Start () {
		playerSkillData = playerSkillManager.GetData(0);
		playerSkillLevel = playerSkillManager.GetLevel(0);
	}

	public void ClickButton(){
		if(fillTheGauge){
			player.Dash();
			fillTheGauge = false;
			StartCoroutine("WaitCoolTime");
		}
	}


	private void OnEnable(){
		if(runCoroutine){
			StartCoroutine("WaitCoolTime");
		}
	}
	
	private void OnDisable(){
		if( runCoroutine ){
			currentPercent = percent;
		}
	}
	
	private IEnumerator WaitCoolTime() {

		int level = playerSkillLevel.GetLevel(type);
		// Stored values are tenths of a second. A value of 25 gives 2.5 s, so gaugeSpeed is 0.4
		// per second and fillAmount falls from 1 to 0 over 2.5 s.
		float cooltime = playerSkillData.GetValue(type, level)/10.0f;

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
		fillTheGauge = true;
		percent = 0.0f;
		currentPercent = 0.0f;
		runCoroutine = false;
	}
}
