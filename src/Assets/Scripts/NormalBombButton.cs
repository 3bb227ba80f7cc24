using UnityEngine;
using System.Collections;

/// <summary>
/// Base for sub-weapon buttons. A click runs an action, then a cooldown gauge runs. fillTheGauge is
/// true only when the button is ready again.
/// </summary>
public class NormalBombButton : MonoBehaviour {

	//플레이어 스크립트
	protected Player player;

	public UISprite gaugeSprite;
	public UISprite disableSprite;
	private UISprite buttonOutline;

	protected SubWeaponInfoManager subWeaponInfoManager;

	protected bool runCoroutine; //CoolTime을 계산해주는 코루틴의 실행여부.

	protected float percent;
	protected float currentPercent;
	
	public int type;
	protected bool enable; //서브 웨폰의 사용가능 여부

	protected bool fillTheGauge = true;
	
	void Awake() {
		buttonOutline = transform.FindChild("ButtonOutline").GetComponent<UISprite>();
	}

	// Use this for initialization
	void Start () {
		buttonOutline.gameObject.SetActive(false);
		// Common data comes first because Init in subclasses uses player and subWeaponInfoManager.
		InitCommonData();
		Init();
	}
	
	//공통으로 초기화해야 하는 변수들
	protected void InitCommonData(){
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
		subWeaponInfoManager = GameObject.FindGameObjectWithTag("GameDataManager").GetComponent<SubWeaponInfoManager>();

		gaugeSprite.gameObject.SetActive(false);
		// A disabled weapon keeps disableSprite shown and ignores clicks until EnableWeapon.
		enable = subWeaponInfoManager.CheckEnable(type);
		if(enable){
			disableSprite.gameObject.SetActive(false);
		}
	}

	//상속 후 오보라이딩을 해서 각 버튼에서 초기화해야 하는 변수들을 초기화 
	public virtual void Init(){
	}
	
	//버튼이 눌려졌을 때 폭탄을 던지고 coolTime이 돌아가게 하는 코루틴을 실행
	public virtual void ClickButton(){
		if(!enable){
			return;
		}

		if(fillTheGauge){
			player.ThrowBomb();
			fillTheGauge = false;
			StartCoroutine("WaitCoolTime");
		}
	}
	
	//버튼이 OFF되지 않고 비활성화되면 CoolTime이 다시 돌아가도록 함.
	public virtual void OnEnable(){
		// Unity stops coroutines when the object is deactivated. This restarts the cooldown and
		// resumes from the value OnDisable saved.
		if(runCoroutine){
			StartCoroutine("WaitCoolTime");
		}
	}
	
	//코루틴이 실행되다가 게임이 중지되었을 경우 gaugeSprite의 fillAmount 수치를 재실행할 때 그대로 적용시키기 위해 현재 fillAmount를 저장함.
	private void OnDisable(){
		if( runCoroutine ){
			// Saved only mid-cooldown, so a finished gauge starts again from zero.
			currentPercent = percent;
		}
	}
	
	//percent를 계산해 주어 gaugeSprite의 fillAmount를 돌려줌.
	private IEnumerator WaitCoolTime() {
		float cooltime = subWeaponInfoManager.GetCoolTime(type);
		
		percent = currentPercent;

		// Example: cooltime 4 gives 0.25 per second, and fillAmount falls from 1 to 0 over 4
		// seconds.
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
		// Both are cleared so a later reactivation does not resume old progress.
		percent = 0.0f;
		currentPercent = 0.0f;
		runCoroutine = false;

		StartCoroutine("CoolTimeEndEffect");
	}

	public virtual void EnableWeapon(){
		enable = true;
		disableSprite.gameObject.SetActive(false);
	}
	
	protected IEnumerator CoolTimeEndEffect(){
		float percent = 0.0f;
		float fadeTime = 3f;
		
		// Outline fades from alpha 1 to 0 over 3 seconds.
		float fadeSpeed = 1.0f / fadeTime;
		
		// Alpha is set to 1 only if the outline was hidden.
		if( !buttonOutline.gameObject.activeSelf ){
			buttonOutline.gameObject.SetActive( true );
			buttonOutline.alpha = 1.0f;
		}
		
		while( percent < 1.0f ){
			percent += Time.deltaTime * fadeSpeed ;
			buttonOutline.alpha = 1.0f - percent;
			yield return null;
		}
		
		buttonOutline.gameObject.SetActive(false);
	}
}
