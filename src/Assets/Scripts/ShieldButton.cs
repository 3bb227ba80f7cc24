/*
 * Sub-weapon button that starts the player's shield through PlayerHealth, then runs the inherited
 * cooldown, which blocks clicks until fillTheGauge is set again.
 */
using UnityEngine;

public class ShieldButton : NormalBombButton {

	//PlayerHealth에서 스킬을 실행시켜야 하기에
	private PlayerHealth playerHealth;

	//base.Init()을 오버라이딩
	public override void Init() {
		playerHealth = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerHealth>();
	}

	//base.ClickButton()을 오버라이딩
	public override void ClickButton(){
		if(!enable){
			return;
		}

		if(fillTheGauge){
			playerHealth.StartShield();
			fillTheGauge = false;
			StartCoroutine("WaitCoolTime");
		}
	}
}
