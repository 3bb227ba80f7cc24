/*
 * Stage-clear results screen. InitAwake centres it, finds the value labels under "Values" and the
 * boss caption under "basic", and initialises the next-stage and reward buttons. Show displays the
 * panel with its labels, and EnableBossClearLabel toggles the boss bonus row.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageClearPanel : MonoBehaviour {
	/// <summary>
	/// Assigned in InitAwake from children of "Values".
	/// </summary>
	[HideInInspector]public UILabel killedEnemies;
	[HideInInspector]public UILabel clearTime;
	[HideInInspector]public UILabel foundRooms;
	[HideInInspector]public UILabel bonus;
	
	Transform nextStageButton;
	Transform rewardButton;
	UILabel bossBonusLabel;
	UILabel bossBonusValue;
	
	public void InitAwake () {
		transform.position = new Vector3(0, 0, 0);

		Transform Values = transform.FindChild("Values");
		Transform basic = transform.FindChild("basic");

		clearTime = Values.FindChild("clearTime").GetComponent<UILabel>();
		killedEnemies = Values.FindChild("killedEnemies").GetComponent<UILabel>();
		bonus = Values.FindChild("bonus").GetComponent<UILabel>();
		bossBonusValue = Values.FindChild("Boss").GetComponent<UILabel>();

		bossBonusLabel = basic.FindChild("Boss").GetComponent<UILabel>();

		nextStageButton = transform.FindChild("NextStage");
		rewardButton = transform.FindChild("MoreBonus");
		nextStageButton.GetComponent<NextStageButton>().InitAwake();
		rewardButton.GetComponent<RewardBonusButton>().InitAwake();
	}
	
	public void InitStart(){
	}

	void DisableLabels(){
		killedEnemies.gameObject.SetActive(false);
		clearTime.gameObject.SetActive(false);
		bonus.gameObject.SetActive(false);
	}

	public void Show(){
		// Hides the reward-bonus button when no rewarded ad is loaded.
		if(!AdmobManager.instance.CheckRewardLoaded()){
			rewardButton.gameObject.SetActive(false);
		}

		// The three labels are switched off here and back on by ShowLabelsImmediately, so after
		// Show they are always visible.
		DisableLabels();

		if(!gameObject.activeSelf){
			gameObject.SetActive(true);
		}

		ShowLabelsImmediately();
	}

	void ShowLabelsImmediately(){
		clearTime.gameObject.SetActive(true);
		killedEnemies.gameObject.SetActive(true);
		bonus.gameObject.SetActive(true);
	}

	System.Collections.IEnumerator ShowLabels(){
		float interval = 1f;

		yield return new WaitForSeconds(interval);
		clearTime.gameObject.SetActive(true);

		yield return new WaitForSeconds(interval);
		killedEnemies.gameObject.SetActive(true);

		yield return new WaitForSeconds(interval);

		bonus.gameObject.SetActive(true);
	}
	
	public void ClosePanel(){
		gameObject.SetActive(false);
	}

	/// <summary>
	/// When enable is true, writes the bonus (e.g. 300 is shown as "300") and shows both the value
	/// and its caption; false hides both and keeps the old text.
	/// </summary>
	public void EnableBossClearLabel(int bonus, bool enable){
		if(enable){
			bossBonusValue.text = string.Empty + bonus;
			bossBonusValue.gameObject.SetActive(true);
			bossBonusLabel.gameObject.SetActive(true);
		}else{
			bossBonusValue.gameObject.SetActive(false);
			bossBonusLabel.gameObject.SetActive(false);
		}
	}
}
