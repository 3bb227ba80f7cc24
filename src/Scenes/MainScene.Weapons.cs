using UnityEngine;

// 무기 UI : 무기 선택 원 (총 교체), 빨간 대시 버튼, 서브 웨폰 버튼 4개, 플레이어의 쉴드
public static partial class MainScene {

	static readonly string[] gunNames = { "Handgun", "Shotgun", "Autorifle", "Flamethrower", "Lasergun", "Rocketlauncher" };

	static partial void WeaponPanels() {
		GameObject dataObject = GameObject.FindWithTag("GameDataManager");
		GunController gunController = player.GetComponent<GunController>();

		// 무기 원 : PrimaryCircle/GunButtons 의 UIToggleObject 가 고른 총의 표시(Selected)를 켠다
		GameObject circle = Scenes.Obj("WeaponCirclePanel", uiRoot);
		WeaponCirclePanel circlePanel = circle.AddComponent<WeaponCirclePanel>();
		GameObject gunButtons = Scenes.Obj("GunButtons", Scenes.Obj("PrimaryCircle", circle));
		UIToggleObject toggle = gunButtons.AddComponent<UIToggleObject>();
		toggle.ForceActive = true;
		toggle.objs = new GameObject[gunNames.Length];
		UIButton[] buttons = new UIButton[gunNames.Length];
		for (int i = 0; i < gunNames.Length; i++) {
			int gun = i;
			GameObject button = Scenes.Button(gunNames[i] + "Button", gunButtons, () => gunController.EquipGun(gun));
			buttons[i] = button.GetComponent<UIButton>();
			EventDelegate.Add(buttons[i].onClick, () => circlePanel.SelectGun(gun));
			toggle.objs[i] = Scenes.Sprite("Selected", button).gameObject;
		}
		dataObject.GetComponent<MainWeaponInfoManager>().gunButtons = buttons;
		Scenes.Button<WeaponCircleConfirmButton>("WeaponCircleConfirmButton", circle, b => b.ClickButton, "ok").weaponCirclePanel = circle;
		Scenes.Button<WeaponCircleButton>("WeaponCircleButton", hud, b => b.ClickButton).weaponCirclePanel = circle;

		// 대시 버튼 : 쿨타임 게이지 GaugeSprite
		Scenes.Sprite("GaugeSprite", Scenes.Button<UIActionButtonRed>("UIActionButtonRed", hud, b => b.ClickButton).gameObject);

		// 서브 웨폰 버튼 : SubWeaponInfoManager 의 순서 (0 turret, 1 minif, 2 bomb, 3 shield)
		SubWeaponInfoManager subWeapons = dataObject.GetComponent<SubWeaponInfoManager>();
		subWeapons.turretButton = SubButton<AutoTurretButton>("AutoTurretButton", 0);
		subWeapons.minifButton = SubButton<MiniHelperButton>("MiniHelperButton", 1);
		subWeapons.subButtons = new NormalBombButton[] { subWeapons.turretButton, subWeapons.minifButton,
			SubButton<NormalBombButton>("NormalBombButton", 2), SubButton<ShieldButton>("ShieldButton", 3) };
		subWeapons.turretButton.turretNumBg = Scenes.Sprite("TurretNumBg", subWeapons.turretButton.gameObject);
		subWeapons.turretButton.turretNumLabel = Scenes.Label("TurretNumLabel", subWeapons.turretButton.gameObject);

		// 쉴드 : 플레이어의 자식, PlayerHealth 가 켜고 끈다
		SubShield shield = Scenes.Add<SubShield>("Shield", player);
		shield.transform.localPosition = Vector3.zero;
		player.GetComponent<PlayerHealth>().shield = shield;
	}

	static T SubButton<T>(string name, int type) where T : NormalBombButton {
		T button = Scenes.Button<T>(name, hud, b => b.ClickButton);
		button.type = type;
		button.gaugeSprite = Scenes.Sprite("GaugeSprite", button.gameObject);
		button.disableSprite = Scenes.Sprite("DisableSprite", button.gameObject);
		Scenes.Sprite("ButtonOutline", button.gameObject);
		return button;
	}
}
