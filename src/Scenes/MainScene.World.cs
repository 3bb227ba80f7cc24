using System.Collections.Generic;
using UnityEngine;

// 스테이지 세계 : GameManager 오브젝트 (맵, 방, 미니맵), 게임 데이터, 방 설정 27 개, 플레이어와 총, 카메라, 문 화살표,
// 메시지, 튜토리얼 / 램페이지 매니저, 옵션, HUD (라벨, 경험치 바, 조이스틱, 액션 버튼, 열쇠, 미니맵), 커튼, GameUIManager
public static partial class MainScene {

	// 지역별 적 : 레벨 1 | 2 | 3 (색 순서, MainScene.Pools.cs), 레벨마다 모아서 -> RoomObject.enemyName / enemyLevel
	static readonly string[] areaNames = { "forest", "pyramid", "spaceship" };
	static readonly string[] areaEnemies = {
		"ZombieBlue SkeletonGray BigFootRed MagicianPupple FourEyesBlue PriestGray | ZombieRed SkeletonRed BigFootBlue MagicianRed FourEyesGreen PriestRed"
			+ " | ZombieGreen SkeletonBlue BigFootGreen MagicianGray FourEyesRed PriestBlue",
		"MummyGray AnubisGray AnubisBladeGray ArcherGray | MummyPupple AnubisBlue AnubisBladeBlue ArcherRed | MummyYellow AnubisWhite AnubisBladeWhite ArcherBlue",
		"RobotCuberOrange RobotBoxerOrange RobotTwinBladeOrange RobotTurretOrange RobotBomberOrange"
			+ " | RobotCuberBlue RobotBoxerBlue RobotTwinBladeBlue RobotTurretBlue RobotBomberBlue"
			+ " | RobotCuberGray RobotBoxerGray RobotTwinBladeGray RobotTurretGray RobotBomberGray" };

	static partial void World() {
		Scenes.Obj("LocaleManager", null).AddComponent<LocaleManager>();

		// 게임 데이터 : 스킬 / 주무기 / 보조무기 정보 (버튼들은 Weapons, Shop 부분이 넣는다)
		GameObject data = Scenes.Obj("GameDataManager", null, "GameDataManager");
		data.AddComponent<GameDataManager>();
		data.AddComponent<PlayerSkillInfoManager>();
		data.AddComponent<MainWeaponInfoManager>();
		data.AddComponent<SubWeaponInfoManager>();

		// GameManager 오브젝트 : HUD, 결제, 포털, 맵 생성, 방, 미니맵, 방 배치 로더
		gameManagerObject = Scenes.Obj("GameManager", null, "GameManager");
		gameManager = gameManagerObject.AddComponent<GameManager>();
		gameManagerObject.AddComponent<InAppPurchaser>();
		StagePortalManager portals = gameManagerObject.AddComponent<StagePortalManager>();
		RandomMap map = gameManagerObject.AddComponent<RandomMap>();
		RoomManager rooms = gameManagerObject.AddComponent<RoomManager>();
		MinimapManager minimap = gameManagerObject.AddComponent<MinimapManager>();
		LoadRoomInfo loader = gameManagerObject.AddComponent<LoadRoomInfo>();
		portals.roomManager = rooms;
		map.roomManager = rooms;
		map.minimapManager = minimap;
		map.loadRoomObjects = loader;
		rooms.space = 20f;		// 방 크기 (-1.2 ~ 17.2) 보다 넓게
		rooms.stageBoss = bossPrefabs;

		// 스테이지마다 방 설정 : 숲 0~8, 피라미드 9~17, 우주선 18~26 (각 지역 처음 5 스테이지는 실내 레벨 1), 보스 스테이지 8, 17, 26
		GameObject[][] parts = new GameObject[3][];		// 지역별 벽, 빈 벽, 바닥, 문
		for (int area = 0; area < 3; area++) {
			parts[area] = new[] { RoomPart(areaNames[area] + "-wall", "Wall", new Vector3(1.84f, 1.04f, 0.1f)),
				RoomPart(areaNames[area] + "-wall-null", "Wall", new Vector3(1.84f, 1.04f, 0.1f)),
				RoomPart(areaNames[area] + "-ground", "Ground", new Vector3(1.64f, 0.2f, 1.64f)),
				area == 2 ? Door<SpaceshipDoorCtrl>("spaceship-door", false) : Door<DoorCtrl>(areaNames[area] + "-door", false) };
		}
		GameObject roomObjects = Scenes.Obj("RoomObjects", null);
		rooms.roomObjects = new RoomObject[27];
		for (int stage = 0; stage < 27; stage++) {
			int area = stage / 9;
			RoomObject ro = Scenes.Add<RoomObject>("RoomObject" + stage, roomObjects);
			ro.walls = new[] { parts[area][0] };
			ro.wall_null = parts[area][1];
			ro.grounds = new[] { parts[area][2] };
			ro.doors = new[] { parts[area][3] };
			List<string> names = new List<string>();
			List<int> levels = new List<int>();
			string[] groups = areaEnemies[area].Split('|');
			for (int level = 0; level < groups.Length; level++) {
				foreach (string name in groups[level].Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries)) {
					names.Add(name);
					levels.Add(level + 1);
				}
			}
			ro.enemyName = names.ToArray();
			ro.enemyLevel = levels.ToArray();
			ro.stageName = areaNames[area];
			ro.interiorLevel = stage % 9 < 5 ? 1 : 2;
			ro.endStage = stage % 9 == 8;
			ro.BossIndex = area;
			rooms.roomObjects[stage] = ro;
		}

		// 방 배치 오브젝트 (RoomInfo 의 objectName), 다음 스테이지 문, 보스 문, 램페이지 상자 (열쇠는 StageKeyPool)
		GameObject prickle = Trigger(Scenes.Obj("Trap_Prickle", null), new Vector3(2f, 1f, 2f));
		prickle.AddComponent<Trap_Prickle>().objectName = "Trap_Prickle";
		GameObject spike = Trigger(Scenes.Obj("Prickle", prickle, "Trap_Prickle"), new Vector3(2f, 1f, 2f));
		spike.AddComponent<Prickle>();
		spike.transform.localPosition = new Vector3(0f, -1.2f, 0f);		// 올라오면 (upDiff 1) 바닥 위로
		GameObject saw = Scenes.Obj("SawBlade", null);
		saw.AddComponent<SphereCollider>().isTrigger = true;
		saw.AddComponent<SawBlade>().objectName = "SawBlade";
		loader.objectPrefabs = new ObjectInfo[] { Engine.Prefab(prickle).GetComponent<ObjectInfo>(), Engine.Prefab(saw).GetComponent<ObjectInfo>() };
		loader.doorToNext = Engine.Prefab(Trigger(Scenes.Obj("DoorToNext", null), new Vector3(3f, 2f, 3f)));
		loader.doorToNext.AddComponent<DoorToNext>();
		loader.bossDoor = Door<DoorCtrl>("boss-door(Clone)", true);		// RoomManager.InitBossRoom 이 찾는 이름 (복제본도 같은 이름)
		loader.rampageChest = Engine.Prefab(Trigger(Scenes.Obj("RampageChest", null), new Vector3(2f, 2f, 2f)));
		loader.rampageChest.AddComponent<RampageChest>();

		// 플레이어 : 씬 위치 = 0 번 방 안의 위치, 총 6 개 (GunController 순서), 미니 헬퍼 기준점
		player = Scenes.Obj("Player", null, "Player");
		player.layer = PlayerLayer;
		Player playerScript = player.AddComponent<Player>();
		player.AddComponent<Rigidbody>();
		player.AddComponent<CapsuleCollider>().center = new Vector3(0f, 1f, 0f);
		PlayerHealth health = player.AddComponent<PlayerHealth>();
		health.player = playerScript;
		health.bloodFadeTime = 0.5f;
		health.playerMesh = Scenes.Obj("PlayerMesh", player);
		player.AddComponent<PlayerStat>().playerHealth = health;
		GameObject guns = Scenes.Obj("Guns", player);
		player.AddComponent<GunController>();
		Gun<Gun>(guns, "handgun", 1);
		Gun<ShotGun>(guns, "shotgun", 3);
		Gun<MachineGun>(guns, "autorifle", 1);
		Flamethrower flamethrower = Gun<Flamethrower>(guns, "flamethrower", 1);
		flamethrower.flame = Scenes.Add<ParticleSystem>("Flame", flamethrower.gameObject);
		flamethrower.flash = Scenes.Obj("FlameFlash", flamethrower.gameObject);
		flamethrower.flameBullet = Trigger(Scenes.Obj("FlameBullet", flamethrower.gameObject), new Vector3(2f, 2f, 4f));
		flamethrower.flameBullet.GetComponent<BoxCollider>().center = new Vector3(0f, 0f, 2f);
		flamethrower.flameBullet.AddComponent<flamebullet>();
		flamethrower.flameBullet.SetActive(false);
		Gun<LaserGun>(guns, "lasergun", 1).colliderMask = (1 << EnemyLayer) | (1 << WallLayer);
		RocketLauncher rocket = Gun<RocketLauncher>(guns, "rocketlauncher", 1);
		rocket.rocketBackSpawn = Scenes.Obj("RocketBackSpawn", rocket.gameObject);
		rocket.rocketBackSpawn.transform.localPosition = new Vector3(0f, 0f, -0.8f);
		guns.transform.localPosition = new Vector3(0f, 1f, 0f);		// 자식을 만든 뒤에 옮김 (Obj 는 월드 위치를 유지하며 붙인다)
		player.transform.position = new Vector3(8f, 0f, -8f);
		Scenes.Obj("PlayerDummy", null, "PlayerDummy");

		// 카메라 : 씬 위치 = 방 기준 위치 (DoorArrow 의 (7, 3, -9) 와 같음)
		GameObject cam = Scenes.Obj("MainCamera", null, "MainCamera");
		cam.transform.position = new Vector3(7f, 3f, -9f);
		cam.transform.rotation = Quaternion.Euler(30f, 45f, 0f);
		map.mainCamera = cam.AddComponent<Camera>();
		map.mainCamera.orthographicSize = 10f;
		cam.AddComponent<CameraCtrl>();
		map.player = player;

		// 액션 버튼이 실행할 대상, 문 화살표, 메시지 (Go, Find, End, Next, Take)
		ActionController actionController = Scenes.Obj("ActionController", null, "ActionController").AddComponent<ActionController>();
		GameObject arrow = Scenes.Obj("DoorArrow", null, "DoorArrow");
		DoorArrow doorArrow = arrow.AddComponent<DoorArrow>();
		doorArrow.meshRenderer = Scenes.Add<SkinnedMeshRenderer>("ArrowMesh", arrow);
		doorArrow.meshRenderer.enabled = false;
		GameObject message = Scenes.Obj("Message", uiRoot, "Message");
		foreach (string name in new[] { "Go", "Find", "End", "Next", "Take" }) {
			Scenes.Label(name, message, "msg_" + name.ToLower()).gameObject.SetActive(false);
		}

		// 튜토리얼 (패널은 StagePanels), 램페이지 (큐브 창은 StagePanels)
		Scenes.Obj("TutorialManager", null, "TutorialManager").AddComponent<TutorialManager>();
		Scenes.Obj("Rampage", null, "Rampage").AddComponent<RampageRoomManager>();

		// 게임 안 옵션 (음악, 효과음, 미니맵) : 게임 메뉴 (Shop 부분) 에서 OptionPanel.ShowPanel 로 연다
		OptionManager optionManager = Scenes.Options(uiRoot, false);
		optionManager.minimapManager = minimap;
		map.optionManager = optionManager;

		// HUD : 상태 라벨, 경험치 바, 체력 바, 열쇠 표시, 스테이지 이름
		gameManager.gold = Scenes.Label("GoldLabel", hud);
		gameManager.level = Scenes.Label("LevelLabel", hud);
		gameManager.expBar = Scenes.Sprite("ExpBar", hud);
		gameManager.expBar.width = 200;
		gameManager.starLabel = Scenes.Label("StarLabel", hud);
		gameManager.totalEnemyNum = Scenes.Label("EnemyNumLabel", hud);
		gameManager.stageInfo = Scenes.Label("StageInfoLabel", hud);
		gameManager.TestTotalPlayTime = Scenes.Label("TotalPlayTimeLabel", hud);
		gameManager.TestStagePlayTime = Scenes.Label("StagePlayTimeLabel", hud);
		gameManager.nextKey = Scenes.Sprite("NextKey", hud);
		gameManager.nextKeyGray = Scenes.Sprite("NextKeyGray", hud);
		gameManager.stageName01 = Scenes.Label("StageNameLabel", hud).gameObject;
		GameObject stageNames = Scenes.Obj("StageNames", hud);
		gameManager.stageNames = new UILocalize[3];
		for (int i = 0; i < 3; i++) {
			gameManager.stageNames[i] = Scenes.Localize("stage_" + areaNames[i], stageNames);
		}
		health.energyBar = Scenes.Sprite("HPBar", hud);
		health.energyBar.width = 200;
		health.energyValue = Scenes.Label("HPLabel", hud);

		// 조이스틱 (Joystick, BG), 액션 버튼 -> ActionController.RunAction
		GameObject joystick = Scenes.Obj("UIJoystick", hud);
		playerScript.joystick = joystick.AddComponent<UIJoystick>();
		UISprite joyBG = Scenes.Sprite("BG", joystick);
		joyBG.width = joyBG.height = 200;
		UISprite stick = Scenes.Sprite("Joystick", joystick);
		stick.width = stick.height = 80;
		joystick.transform.localPosition = new Vector3(-480f, -220f, 0f);
		GameObject actionButton = Scenes.Button("ActionButton", hud, actionController.RunAction);
		actionButton.transform.localPosition = new Vector3(520f, -220f, 0f);
		gameManager.interactionButton = actionButton.GetComponent<UIButton>();

		// 미니맵 : UIMiniMap 이 방 타일 / 플레이어 표시를 그리고 MinimapManager 가 열쇠 / 다음 문 / 클리어를 표시
		GameObject miniMapObject = Scenes.Obj("MiniMap", hud);
		UIMiniMap miniMap = miniMapObject.AddComponent<UIMiniMap>();
		miniMap.miniMapPanel = Scenes.Obj("MiniMapPanel", miniMapObject);
		miniMapObject.transform.localPosition = new Vector3(420f, 200f, 0f);
		miniMap.miniPlayer = UIPrefab("MiniPlayer");
		miniMap.miniAnvil = UIPrefab("MiniAnvil");
		miniMap.room = UIPrefab("MiniRoom").GetComponent<UISprite>();
		minimap.miniMap = miniMap;
		minimap.keyMark = UIPrefab("MiniKey");
		minimap.nextDoorMark = UIPrefab("MiniNextDoor");

		// 화면 전체 : 커튼 (방 이동, 게임 오버), 게임 오버, 피격 표시
		UISprite curtain = Scenes.Sprite("Curtain", uiRoot);
		doorArrow.curtain = curtain;
		health.gameOverImage = Scenes.Sprite("GameOverImage", uiRoot).gameObject;
		health.bloodImage = Scenes.Sprite("BloodImage", uiRoot);
		health.shieldBloodImage = Scenes.Sprite("ShieldBloodImage", uiRoot);

		// UI 전체 켜고 끄기 : HUD, 메시지, 조이스틱, 미니맵 (보스 에너지 바는 StagePanels)
		gameUIManager = Scenes.Obj("GameUIManager", uiRoot, "GameUIManager").AddComponent<GameUIManager>();
		gameUIManager.status = new[] { hud };
		gameUIManager.button = new GameObject[0];
		gameUIManager.joystick = new GameObject[0];
		gameUIManager.messages = new[] { message };
		gameUIManager.joysticks = new[] { joyBG, stick };
		gameUIManager.curtain = curtain;
		gameUIManager.minimapManager = minimap;
	}

	// 방의 벽 / 바닥 프리팹 (RoomManager 가 10 배 크기로 놓는다)
	static GameObject RoomPart(string name, string tag, Vector3 size) {
		GameObject go = Scenes.Obj(name, null, tag);
		go.transform.localScale = new Vector3(10f, 10f, 10f);
		go.AddComponent<BoxCollider>().size = size;
		if (tag == "Wall") {
			go.layer = WallLayer;
		}
		return Engine.Prefab(go);
	}

	// 문 프리팹 : 플레이어가 들어오면 DoorArrow 를 등록하는 트리거 (우주선 문은 Animator "Open")
	static GameObject Door<T>(string name, bool isBossDoor) where T : DoorCtrl {
		GameObject go = Trigger(Scenes.Obj(name, null, isBossDoor ? "BossDoor" : null), new Vector3(3f, 2f, 2f));
		go.AddComponent<T>().isBossDoor = isBossDoor;
		if (typeof(T) == typeof(SpaceshipDoorCtrl)) {
			go.AddComponent<Animator>();
		}
		return Engine.Prefab(go);
	}

	static GameObject Trigger(GameObject go, Vector3 size) {
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.center = new Vector3(0f, size.y / 2f, 0f);
		box.isTrigger = true;
		return go;
	}

	// 총 : 총구 (여러 개면 10 도씩 벌어짐), 탄피 위치, 총구 섬광
	static T Gun<T>(GameObject guns, string name, int muzzles) where T : Gun {
		GameObject go = Scenes.Obj(name, guns);
		T gun = go.AddComponent<T>();
		gun.myName = name;
		gun.index = guns.transform.childCount - 1;
		gun.muzzle = new Transform[muzzles];
		for (int i = 0; i < muzzles; i++) {
			gun.muzzle[i] = Scenes.Obj("Muzzle", go).transform;
			gun.muzzle[i].localPosition = new Vector3(0f, 0f, 0.3f);	// 플레이어와 겹친 적의 몸 안 (밀어내는 충돌이 없음)
			gun.muzzle[i].localRotation = Quaternion.Euler(0f, (i - (muzzles - 1) / 2f) * 10f, 0f);
		}
		gun.shellEjection = Scenes.Obj("ShellEjection", go).transform;
		go.AddComponent<MuzzleFlash>().flashHolder = Scenes.Obj("MuzzleFlash", go);
		return gun;
	}

	static GameObject UIPrefab(string name) {
		return Engine.Prefab(Scenes.Sprite(name, null).gameObject);
	}
}
