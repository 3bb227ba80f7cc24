using UnityEngine;

// 스테이지 패널 : 부활, 스테이지 클리어, 큐브 획득, 보스 에너지, 이벤트 알림, 스테이지 포털, 튜토리얼
public static partial class MainScene {

	static partial void StagePanels() {
		// 부활 : ResurrectionPanel (type 1 부활 광고, type 0 재시도) / CantResurrectionPanel (재시도만)
		GameObject resurrection = Scenes.Obj("ResurrectionPanel", uiRoot);
		resurrection.AddComponent<ResurrectionPanel>();
		GameObject can = Scenes.Obj("ResurrectionPanel", resurrection);
		Scenes.Label("Label", can, "resurrection");
		Scenes.Button<ResurrectionButton>("ResurrectButton", can, b => b.ClickButton, "resurrect").type = 1;
		Scenes.Button<ResurrectionButton>("RetryButton", can, b => b.ClickButton, "retry").type = 0;
		GameObject cant = Scenes.Obj("CantResurrectionPanel", resurrection);
		Scenes.Label("Label", cant, "game_over");
		Scenes.Button<ResurrectionButton>("RetryButton", cant, b => b.ClickButton, "retry").type = 0;

		// 큐브 획득 창 : BasicPanel (광고 레벨, 닫기), M / G / Both 패널. 닫기 = 보상 지급 (GetCubeOKButton) + 닫기
		GameObject cubePanel = Scenes.Obj("ShopGetCubePanel", uiRoot);
		getCubePanel = cubePanel.AddComponent<ShopGetCubePanel>();
		GameObject basic = Scenes.Obj("BasicPanel", cubePanel);
		Scenes.Label("AdsLevelValue", basic);
		GetCubeCloseButton close = Scenes.Button<GetCubeCloseButton>("GetCubeCloseButton", basic, b => getCubePanel.GetCubeOKButton, "ok");
		EventDelegate.Add(close.GetComponent<UIButton>().onClick, close.ClickButton);
		foreach (string name in new[] { "MCubePanel", "GCubePanel", "BothCubePanel" }) {
			GameObject panel = Scenes.Obj(name, cubePanel);
			GameObject cubes = Scenes.Obj("Cubes", Scenes.Obj("inBg", panel));
			bool both = name == "BothCubePanel";
			foreach (string value in both ? new[] { "GValue", "MValue" } : new[] { "Value" }) {
				GameObject v = Scenes.Obj(value, cubes);
				Scenes.Label("GoldCube", v);
				Scenes.Label("AdsLevel", v);
			}
			foreach (string bonus in both ? new[] { "GBonus", "MBonus" } : new[] { "Bonus" }) {
				Scenes.Label("Result", Scenes.Obj(bonus, panel));
			}
		}

		// 스테이지 클리어 : StageClearManager (tag StageClear) 와 결과 패널
		StageClearManager clear = Scenes.Obj("StageClearManager", uiRoot, "StageClear").AddComponent<StageClearManager>();
		clear.getCubePanel = getCubePanel;
		GameObject clearPanel = Scenes.Obj("StageClearPanel", uiRoot);
		clear.stageClearPanel = clearPanel.AddComponent<StageClearPanel>();
		Scenes.Label("Title", clearPanel, "stage_clear");
		GameObject titles = Scenes.Obj("basic", clearPanel);
		GameObject values = Scenes.Obj("Values", clearPanel);
		foreach (string name in new[] { "clearTime", "killedEnemies", "bonus", "Boss" }) {
			Scenes.Label(name, titles, "clear_" + name);
			Scenes.Label(name, values);
		}
		Scenes.Button<NextStageButton>("NextStage", clearPanel, b => b.ClickButton, "next_stage");
		Scenes.Button<RewardBonusButton>("MoreBonus", clearPanel, b => b.ClickButton, "more_bonus").getCubePanel = getCubePanel;

		// 보스 에너지 바 (tag BossEnergy, 로드 때 켜져 있어야 함) : 이름은 Boss.type 순서
		GameObject bossBar = Scenes.Obj("BossEnergyBar", uiRoot, "BossEnergy");
		BossEnergyBar bar = bossBar.AddComponent<BossEnergyBar>();
		Scenes.Sprite("EnergyBar", bossBar).width = 400;
		Scenes.Label("BossName", bossBar);
		GameObject names = Scenes.Obj("BossNames", bossBar);
		bar.bossNames = new UILocalize[] { Scenes.Localize("boss_forest", names), Scenes.Localize("boss_pyramid", names), Scenes.Localize("boss_spaceship", names) };
		gameUIManager.bossEnergy = bossBar;

		// 이벤트 알림 : 0 레벨 클리어, 1 레벨업
		GameObject noti = Scenes.Obj("EventNotiPanel", uiRoot);
		EventNotiPanel notiPanel = noti.AddComponent<EventNotiPanel>();
		notiPanel.notiTitles = new GameObject[] { Scenes.Label("LevelClear", noti, "level_clear").gameObject, Scenes.Label("LevelUp", noti, "level_up").gameObject };
		notiPanel.valueLabel = Scenes.Label("Value", noti);
		gameManager.eventNotiPanel = notiPanel;

		// 스테이지 포털 : 시작 방에 피라미드 / 우주선 포털, 예 = G.Cube 50 내고 이동
		StagePortalManager portals = gameManagerObject.GetComponent<StagePortalManager>();
		GameObject portalObject = Scenes.Obj("PortalPanel", uiRoot);
		PortalPanel portalPanel = portalObject.AddComponent<PortalPanel>();
		Scenes.Label("Label", portalObject, "portal_question");
		Scenes.Label("error", portalObject, "portal_no_cube");
		Scenes.Button("YesButton", portalObject, portals.GoPortal, "yes");
		Scenes.Button("NoButton", portalObject, portalPanel.ClosePanel, "no");
		portals.portalPanel = portalPanel;
		portals.pyramidPortal = Portal("PyramidPortal", 9);
		portals.spaceshipPortal = Portal("SpaceshipPortal", 18);
		portals.pyramidPortalPos = new Vector3(1.5f, 0f, -1.5f);		// 방 구석 (함정, 튜토리얼 표시와 떨어진 곳)
		portals.spaceshipPortalPos = new Vector3(14.5f, 0f, -1.5f);

		// 램페이지 보상 창
		GameObject.FindWithTag("Rampage").GetComponent<RampageRoomManager>().getCubePanel = getCubePanel;

		// 튜토리얼 패널 : EnableButton 으로 켜기 / 끄기 (EnableMark = 꺼짐 표시)
		TutorialManager tutorial = GameObject.FindWithTag("TutorialManager").GetComponent<TutorialManager>();
		GameObject tutorialObject = Scenes.Obj("TutorialPanel", uiRoot);
		tutorial.tutorialPanel = tutorialObject.AddComponent<TutorialPanel>();
		Scenes.Label("Label", tutorialObject, "tutorial");
		Scenes.Sprite("EnableMark", Scenes.Button<TutorialEnableButton>("EnableButton", tutorialObject, b => tutorial.ToggleTutorial, "tutorial_off").gameObject);
	}

	static StagePortal Portal(string name, int targetStage) {
		StagePortal portal = Trigger(Scenes.Obj(name, null), new Vector3(2f, 2f, 2f)).AddComponent<StagePortal>();
		portal.targetStage = targetStage;
		return portal;
	}
}
