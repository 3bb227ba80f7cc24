/*
 * Sets up the skill, main weapon and sub weapon info managers on this object and the tagged
 * upgrade panel, skipping any that are absent. InitAwake runs on each of them during Awake. The
 * panel's InitStart waits until Start, after the Awake calls in the scene have run.
 */
using UnityEngine;

// 저장된 게임 초기화는 GameDataInitializer에서 처리한다.
public class GameDataManager : MonoBehaviour {
	PlayerUpgradePanel playerUpgradePanel;

	PlayerSkillInfoManager playerSkillInfoManager;
	MainWeaponInfoManager mainWeaponInfoManager;
	SubWeaponInfoManager subWeaponInfoManager;

	void Awake() {
		playerUpgradePanel = GameObject.FindGameObjectWithTag("UpPanel").GetComponent<PlayerUpgradePanel>();
		playerSkillInfoManager = GetComponent<PlayerSkillInfoManager>();
		mainWeaponInfoManager = GetComponent<MainWeaponInfoManager>();
		subWeaponInfoManager = GetComponent<SubWeaponInfoManager>();

		if (playerSkillInfoManager) playerSkillInfoManager.InitAwake();
		if (mainWeaponInfoManager) mainWeaponInfoManager.InitAwake();
		if (subWeaponInfoManager) subWeaponInfoManager.InitAwake();
		if (playerUpgradePanel) playerUpgradePanel.InitAwake();
	}

	void Start () {
		if (playerUpgradePanel) playerUpgradePanel.InitStart();
	}
}
