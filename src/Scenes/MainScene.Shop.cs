using UnityEngine;

// 메뉴와 상점 : 게임 메뉴 (옵션), 업그레이드 패널 (스킬 / 주무기 / 보조무기 탭, 상세 패널, 상점 탭), 큐브 구매, 교환,
// 구매 완료, 광고 제거, 필드 광고 버튼, 광고 오류 창, 테스트 버튼
public static partial class MainScene {

	static readonly string[] mainItems = { "handgun", "shotgun", "autorifle", "flamethrower", "lasergun", "rocketlauncher" };
	static readonly string[] subItems = { "turret", "minif", "bomb", "shield" };	// SubWeaponInfoManager 순서
	static readonly string[] mainStats = { "power", "critical", "speed" };
	static readonly string[][] subStats = { new[] { "power", "critical", "burst", "duration", "objNum", "cooltime" },
		new[] { "power", "critical", "duration", "objNum", "cooltime" }, new[] { "power", "critical", "cooltime" },
		new[] { "power", "defence", "cooltime" } };

	static partial void ShopPanels() {
		GameObject dataObject = GameObject.FindWithTag("GameDataManager");
		RandomMap map = gameManagerObject.GetComponent<RandomMap>();

		// HUD 버튼 : 게임 메뉴 (옵션 패널), 업그레이드 패널, 필드 광고 (HUD 와 함께 꺼짐)
		Scenes.Button<UIGameMenuBtn>("GameMenuButton", hud, b => b.ClickButton).gameMenuPanel = map.optionManager.optionPanel.gameObject;

		// 업그레이드 패널 (UpPanel) : UpgradePanel (배경, 탭, 탭 패널), 상세 패널 (DetailPanel), 상점 탭
		GameObject upObject = Scenes.Obj("PlayerUpgradePanel", uiRoot, "UpPanel");
		PlayerUpgradePanel upPanel = upObject.AddComponent<PlayerUpgradePanel>();
		upPanel.defaultColor = new Color(0.2f, 0.2f, 0.3f, 1f);
		upPanel.mCubeValue = Scenes.Label("MCubeValue", upObject);
		upPanel.gCubeValue = Scenes.Label("GCubeValue", upObject);
		UpgradePanelButton upgradeButton = Scenes.Button<UpgradePanelButton>("UpgradePanelButton", hud, b => b.ClickButton);
		upgradeButton.weaponCirclePanel = upObject;

		// 대장간 : 시작 방 (RoomManager.AnvilRoom) 구석의 트리거와 액션 화살표, 액션 = 업그레이드 버튼
		Anvil anvil = Trigger(Scenes.Obj("Anvil", null), new Vector3(2f, 2f, 2f)).AddComponent<Anvil>();
		anvil.upgradePanelButton = upgradeButton;
		Scenes.Obj("AnvilArrow", anvil.gameObject, "AnvilArrow").transform.localPosition = new Vector3(0f, 3f, 0f);
		anvil.transform.position = new Vector3(1.5f, 0f, -14.5f);
		map.anvil = anvil.gameObject;

		GameObject upgrade = Scenes.Obj("UpgradePanel", upObject);
		upgrade.AddComponent<UpgradePanel>();
		UISprite bg = Scenes.Sprite("Background", upgrade);
		GameObject levelPanels = Scenes.Obj("levelPanels", upgrade);

		// 스킬 탭 : 플레이어 스킬 하나 (항상 사용 가능)
		GameObject skillPanel = Scenes.Obj("SkillPanel", levelPanels);
		skillPanel.AddComponent<LvPlayerSkillPanel>();
		StatPanel<LvSkillIconButton>(skillPanel, "player", "skill", new[] { "power", "speed", "defence", "critical", "dash_cooltime" });

		// 주무기 탭, 보조무기 탭 : 아이템 아이콘 (잠금 해제) + 아이템마다 스탯 패널
		MainWeaponInfoManager mainInfo = dataObject.GetComponent<MainWeaponInfoManager>();
		SubWeaponInfoManager subInfo = dataObject.GetComponent<SubWeaponInfoManager>();
		mainInfo.iconButtons = new LvPanelIconButton[mainItems.Length];
		subInfo.iconButtons = new LvPanelIconButton[subItems.Length];
		UIToggleObject mainGrid, subGrid;
		UIToggleObject mainToggle = WeaponTab<LvMainWeaponPanel, LvPanelMainIconButton, LvMainIconButton>(levelPanels,
			"MainWeaponPanel", "Grid-1stWeapon", "main", mainItems, i => mainStats, mainInfo.iconButtons, bg, out mainGrid);
		UIToggleObject subToggle = WeaponTab<LvSubWeaponPanel, LvPanelSubIconButton, LvSubIconButton>(levelPanels,
			"SubWeaponPanel", "Grid-skill", "sub", subItems, i => subStats[i], subInfo.iconButtons, bg, out subGrid);

		// 탭 버튼 : menuButtons 의 UIToggleObject 가 탭 패널 하나를 보여줌
		GameObject menuButtons = Scenes.Obj("menuButtons", Scenes.Obj("Top", upgrade));
		UIToggleObject tabs = menuButtons.AddComponent<UIToggleObject>();
		tabs.objs = new[] { skillPanel, levelPanels.transform.FindChild("MainWeaponPanel").gameObject,
			levelPanels.transform.FindChild("SubWeaponPanel").gameObject };
		string[] tabNames = { "SkillTab", "MainWeaponTab", "SubWeaponTab" };
		UIToggleObject[] tabGrids = { null, mainGrid, subGrid };
		for (int i = 0; i < 3; i++) {
			LvSelectPanelButton select = Scenes.Button<LvSelectPanelButton>(tabNames[i], menuButtons, b => b.ClickButton, "tab_" + i);
			select.id = i;
			select.subToggleObj = tabGrids[i];
			select.panelBg = bg;
			select.color = new Color(0.2f + 0.2f * i, 0.2f, 0.3f, 1f);
		}
		Scenes.Button<UIWeaponUpgradeExit>("UpgradeExitButton", upgrade, b => b.ClickButton, "close").upgradePanel = upObject;

		// 상세 패널 : 아이콘, 이름, 설명, 레벨, 비용, 메시지 (0 없음, 1 최대, 2 큐브 부족, 3 완료), OK, 닫기
		GameObject detail = Scenes.Obj("LevelupSubPanel", upObject, "DetailPanel");
		LevelupSubPanel detailPanel = detail.AddComponent<LevelupSubPanel>();
		detailPanel.icon = Scenes.Sprite("Icon", detail);
		detailPanel.itemName = Scenes.Label("ItemName", detail);
		detailPanel.description = Scenes.Label("Description", detail);
		detailPanel.levelLabel = Scenes.Label("Level", detail);
		detailPanel.cubeLabel = Scenes.Label("Cube", detail);
		GameObject messages = Scenes.Obj("Messages", detail);
		UIToggleObject messageToggle = messages.AddComponent<UIToggleObject>();
		messageToggle.ForceActive = true;
		messageToggle.objs = new[] { Scenes.Obj("None", messages), Scenes.Label("Max", messages, "upgrade_max").gameObject,
			Scenes.Label("NoCube", messages, "upgrade_no_cube").gameObject, Scenes.Label("Done", messages, "upgrade_done").gameObject };
		LvDetailPanelOKButton okScript = Scenes.Button<LvDetailPanelOKButton>("OKButton", detail, b => b.ClickButton, "ok");
		okScript.playerUpgradePanel = upPanel;
		okScript.toggleObj = messageToggle;
		okScript.mainPanelToggle = mainToggle;
		okScript.subPanelToggle = subToggle;
		Scenes.Button("CloseButton", detail, () => detail.SetActive(false), "close");

		// 큐브 상점 : 구매 패널 (G.Cube 4, M.Cube 4, 확인 창), 교환 패널
		GameObject shopObject = Scenes.Obj("ShopManager", uiRoot);
		ShopManager shop = shopObject.AddComponent<ShopManager>();
		GameObject purchaseObject = Scenes.Obj("PurchasePanel", shopObject);
		PurchasePanel purchase = shop.purchasePanel = purchaseObject.AddComponent<PurchasePanel>();
		purchase.upgradePanel = upPanel;
		GameObject confirmObject = Scenes.Obj("ConfirmPanel", purchaseObject);
		PurchaseConfirmPanel confirm = confirmObject.AddComponent<PurchaseConfirmPanel>();
		confirm.purchasePanel = purchase;
		Scenes.Label("Name", confirmObject);
		GameObject confirmItem = Scenes.Obj("item", confirmObject);
		Scenes.Sprite("item", confirmItem);
		Scenes.Sprite("bg", confirmItem);
		Scenes.Label("Label", confirmItem);
		Scenes.Label("Cost", confirmItem);
		Scenes.Button("BuyButton", confirmObject, confirm.PurchaseConfirm, "buy");
		Scenes.Button("CancelButton", confirmObject, confirm.PurchaseCancel, "cancel");
		GameObject panelGrid = Scenes.Obj("PanelGrid", purchaseObject);
		string[] costs = { "$0.99", "$1.99", "$2.99", "$4.99" };
		int[] gCubes = { 300, 700, 1200, 2500 }, mCubes = { 50000, 120000, 200000, 400000 };
		GameObject gGrid = Scenes.Obj("Grid", Scenes.Obj("GCube", panelGrid)), mGrid = Scenes.Obj("Grid", Scenes.Obj("MCube", panelGrid));
		for (int i = 0; i < 4; i++) {
			PurchaseItem(gGrid, "col_gcube_0" + (i + 1), 1, gCubes[i], costs[i], confirm);
			PurchaseItem(mGrid, "col_mcube_0" + (i + 1), 0, mCubes[i], costs[i], confirm);
		}
		Scenes.Button("CloseButton", purchaseObject, purchase.ClosePanel, "close");

		GameObject exchangeObject = Scenes.Obj("ExchangePanel", shopObject);
		ExchangePanel exchange = shop.exchangePanel = exchangeObject.AddComponent<ExchangePanel>();
		exchange.shopManager = shop;
		exchange.upgradePanel = upPanel;
		exchange.mCubeValue = Scenes.Label("MCubeValue", exchangeObject);
		exchange.gCubeValue = Scenes.Label("GCubeValue", exchangeObject);
		Scenes.Button("ExchangeOKButton", exchangeObject, exchange.Exchange, "exchange");
		Scenes.Button("CloseButton", exchangeObject, exchange.ClosePanel, "close");

		// 구매 완료 창, 광고 제거 창 (InAppPurchaser 의 팝업 글 noAdsLocal / noAdsItemLocal)
		GameObject post = Scenes.Obj("PostPurchasePanel", uiRoot);
		PostPurchasePanel postPanel = post.AddComponent<PostPurchasePanel>();
		GameObject inBg = Scenes.Obj("inBg", post);
		Scenes.Label("ItemName", inBg);
		Scenes.Label("Amount", inBg);
		Scenes.Button("CloseButton", post, postPanel.ClosePanel, "ok");

		GameObject noAds = Scenes.Obj("NoAdsInAppPanel", uiRoot);
		NoAdsInAppPanel noAdsPanel = noAds.AddComponent<NoAdsInAppPanel>();
		InAppPurchaser purchaser = gameManagerObject.GetComponent<InAppPurchaser>();
		purchaser.noAdsLocal = Scenes.Label("Title", noAds, "noads_title").GetComponent<UILocalize>();
		purchaser.noAdsItemLocal = Scenes.Label("Item", noAds, "noads_item").GetComponent<UILocalize>();
		Scenes.Button("BuyButton", noAds, noAdsPanel.PurchaseConfirm, "buy");
		Scenes.Button("CloseButton", noAds, noAdsPanel.ClosePanel, "close");

		// 업그레이드 패널의 상점 탭 : 큐브 구매, 교환, 광고 제거 (구매하면 purchased 표시)
		GameObject shopPanel = Scenes.Obj("ShopPanel", upObject);
		shopPanel.AddComponent<ShopPanel>();
		Scenes.Button("ShopPurchaseButton", shopPanel, purchase.ShowPanel, "shop_buy");
		Scenes.Button("ShopExchangeButton", shopPanel, exchange.ShowPanel, "exchange");
		GameObject adsTile = Scenes.Button("ShopAdsButton", shopPanel, noAdsPanel.ShowPanel, "noads_title");
		adsTile.AddComponent<ShopAdsButton>();
		Scenes.Label("purchased", adsTile, "purchased");
		Scenes.Sprite("bgcolor", adsTile);

		// 필드 광고 버튼 : 광고를 보면 G.Cube 보상 창 (StagePanels 의 ShopGetCubePanel)
		ShopFieldAdsButton fieldAds = Scenes.Button<ShopFieldAdsButton>("ShopFieldAdsButton", hud, b => b.ClickButton);
		fieldAds.getCubePanel = getCubePanel;
		gameManager.adsTimerRemain = Scenes.Label("AdsTimer", fieldAds.gameObject);

		// 광고 오류 창 : 3 초 뒤 사라짐, 닫기 = 게임 계속
		GameObject adsError = Scenes.Obj("AdsExceptionPanel", uiRoot);
		adsError.AddComponent<AdsExceptionPanel>();
		Scenes.Label("exceptionMsg", adsError);
		Scenes.Button<ShopCloseButton>("CloseButton", adsError, b => b.ClickButton, "close");

		// 테스트 버튼 : 큐브 추가, 스탯 초기화, 열쇠, 보스 방, 일시 정지, HUD 켜고 끄기
		GameObject testers = Scenes.Obj("TestButtons", uiRoot);
		MoneyTestButton gMoney = Scenes.Button<MoneyTestButton>("MoneyTestButton", testers, b => b.ClickedButton);
		gMoney.addMoney = 100;
		gMoney.gcube = true;
		Scenes.Button<MoneyTestButton>("MoneyTestButtonM", testers, b => b.ClickedButton).addMoney = 1000;
		Scenes.Button<ResetAllStatButton>("ResetAllStatButton", testers, b => b.ClickedButton);
		Scenes.Button<TBGetKey>("TBGetKey", testers, b => b.ClickButton);
		Scenes.Button<TBGoBoss>("TBGoBoss", testers, b => b.ClickButton);
		Scenes.Button<TBInvisiblePause>("TBInvisiblePause", testers, b => b.ClickButton);
		UIToggleButton hudToggle = Scenes.Button<UIToggleButton>("UIToggleButton", testers, b => b.ClickButton);
		hudToggle.ui = hud;
		hudToggle.show = true;
	}

	// 주무기 / 보조무기 탭 : 아이템 아이콘 그리드 (선택 표시 Selected), UIToggle (아이템의 스탯 패널), 스탯 패널들
	static UIToggleObject WeaponTab<TPanel, TItem, TStat>(GameObject levelPanels, string name, string gridName, string panelType,
			string[] items, System.Func<int, string[]> stats, LvPanelIconButton[] itemButtons, UISprite bg, out UIToggleObject gridToggle)
			where TPanel : Component where TItem : LvPanelIconButton where TStat : LevelupIconButton {
		GameObject panel = Scenes.Obj(name, levelPanels);
		panel.AddComponent<TPanel>();
		GameObject grid = Scenes.Obj(gridName, panel);
		gridToggle = grid.AddComponent<UIToggleObject>();
		gridToggle.objs = new GameObject[items.Length];
		UIToggleObject toggle = Scenes.Obj("UIToggle", panel).AddComponent<UIToggleObject>();
		toggle.objs = new GameObject[items.Length];
		UILocalize unlockDesc = Scenes.Label("UnlockDesc", panel, "unlock_desc").GetComponent<UILocalize>();
		for (int i = 0; i < items.Length; i++) {
			TItem button = Scenes.Button<TItem>(items[i] + "Icon", grid, b => b.ClickButton);
			GameObject icon = button.gameObject;
			button.id = i;
			button.color = new Color(0.3f, 0.2f + 0.1f * i, 0.3f, 1f);
			button.item = button.parent = items[i];
			button.type = "enable";
			button.cubeType = 1;
			button.panelType = panelType;
			button.enableType = true;
			button.panelBg = bg;
			button.locale_item = Scenes.Label("Label", icon, items[i]).GetComponent<UILocalize>();
			button.locale_desc = unlockDesc;
			gridToggle.objs[i] = Scenes.Sprite("Selected", icon).gameObject;
			itemButtons[i] = button;
			toggle.objs[i] = StatPanel<TStat>(panel, items[i], panelType, stats(i));
		}
		return toggle;
	}

	// 아이템 하나의 스탯 패널 (LvSubPanel) : Grid-skill 에 스탯 아이콘 (이름 "아이템-스탯", 레벨, 비용 라벨)
	static GameObject StatPanel<TStat>(GameObject tab, string item, string panelType, string[] stats) where TStat : LevelupIconButton {
		GameObject panel = Scenes.Obj(item + "Stats", tab);
		panel.AddComponent<LvSubPanel>();
		UILocalize title = Scenes.Label("Title", panel, item).GetComponent<UILocalize>();
		GameObject grid = Scenes.Obj("Grid-skill", panel);
		for (int i = 0; i < stats.Length; i++) {
			TStat button = Scenes.Button<TStat>(item + "-" + stats[i], grid, b => b.ClickButton);
			GameObject icon = button.gameObject;
			button.id = i;
			button.color = new Color(0.2f, 0.3f, 0.2f + 0.1f * i, 1f);
			button.item = item;
			button.type = stats[i];
			button.cubeType = 0;
			button.panelType = panelType;
			button.locale_item = title;
			button.locale_desc = Scenes.Label("Name", icon, "stat_" + stats[i]).GetComponent<UILocalize>();
			button.levelLabel = Scenes.Label("Level", icon);
			button.cubeLabel = Scenes.Label("Cube", icon);
		}
		return panel;
	}

	// 상품 하나 : Cost 라벨 (가격), Button/Label (큐브 수), Button/item (그림), 누르면 확인 창
	static void PurchaseItem(GameObject grid, string productId, int cubeType, int cube, string cost, PurchaseConfirmPanel confirm) {
		PurchaseItem item = Scenes.Button<PurchaseItem>(productId, grid, b => b.OpenConfirmPanel);
		GameObject tile = item.gameObject;
		item.type = productId;
		item.cubeType = cubeType;
		item.confirmPanel = confirm;
		Scenes.Label("Cost", tile).text = cost;
		GameObject button = Scenes.Obj("Button", tile);
		Scenes.Label("Label", button).text = cube.ToString();
		Scenes.Sprite("item", button).spriteName = cubeType == 0 ? "mcube" : "gcube";
	}
}
