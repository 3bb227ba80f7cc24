using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// Menu, upgrade panel, cube shop, purchases, ads reward, exchange and tester buttons in `main`.
[Collection("Engine")]
public class ShopTests
{
	static GlobalGameData Data { get { return GlobalGameData.instance; } }

	[Fact]
	public void GameMenuPausesOptionsAreSavedAndCloseResumes()
	{
		Play.Stage(1);
		Play.Tap("GameMenuButton");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Play.Active("OptionPanel"));
		Assert.False(Play.Active("HUD"));

		Play.Tap("MusicButton");
		Assert.Equal(0, PlayerPrefs.GetInt("audio-enable-music"));
		Play.Tap("OptionPanel/CancelButton");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Play.Active("OptionPanel"));
		Assert.True(Play.Active("HUD"));
	}

	[Fact]
	public void UpgradePanelUpgradesRefusesAtMaxOrWithoutCubesAndUnlocks()
	{
		Play.Stage(1, () => {
			PlayerPrefs.SetInt("Player MCube", 40);
			PlayerPrefs.SetInt("Player Gold", 160);
			PlayerPrefs.SetInt("player-speed-lev", 5);
		});
		Play.Tap("UpgradePanelButton");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("40", Play.Text("PlayerUpgradePanel/MCubeValue"));

		// skill tab : power 0 -> 1 for 30 M, speed already at max, defence costs 30 with 10 left
		Play.Tap("player-power");
		Play.Tap("LevelupSubPanel/OKButton");
		Assert.True(Play.Active("Messages/Done"));
		Assert.Equal(1, PlayerPrefs.GetInt("player-power-lev"));
		Assert.Equal("1", Play.Text("player-power/Level"));
		Assert.Equal("10", Play.Text("PlayerUpgradePanel/MCubeValue"));
		Play.Tap("LevelupSubPanel/CloseButton");
		Play.Tap("player-speed");
		Play.Tap("LevelupSubPanel/OKButton");
		Assert.True(Play.Active("Messages/Max"));
		Play.Tap("LevelupSubPanel/CloseButton");
		Play.Tap("player-defence");
		Play.Tap("LevelupSubPanel/OKButton");
		Assert.True(Play.Active("Messages/NoCube"));
		Assert.Equal(0, PlayerPrefs.GetInt("player-defence-lev"));
		Play.Tap("LevelupSubPanel/CloseButton");

		// main weapon tab : the locked shotgun unlocks for 50 G and shows its stats
		Play.Tap("MainWeaponTab");
		Play.Tap("shotgunIcon");
		Assert.Equal("G.50", Play.Text("LevelupSubPanel/Cube"));
		Play.Tap("LevelupSubPanel/OKButton");
		Assert.Equal(1, PlayerPrefs.GetInt("shotgun-enable"));
		Assert.Equal("110", Play.Text("PlayerUpgradePanel/GCubeValue"));
		Assert.True(Play.Active("shotgunStats"));

		// sub weapon tab : the turret unlocks for 100 G, its count upgrade needs 30 M (10 left)
		Play.Tap("SubWeaponTab");
		Play.Tap("turretIcon");
		Play.Tap("LevelupSubPanel/OKButton");
		Assert.Equal(1, PlayerPrefs.GetInt("turret-enable"));
		Assert.Equal(10, Data.GCube);
		Play.Tap("turret-objNum");
		Play.Tap("LevelupSubPanel/OKButton");
		Assert.True(Play.Active("Messages/NoCube"));
		Play.Tap("LevelupSubPanel/CloseButton");

		Play.Tap("UpgradeExitButton");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Play.Active("PlayerUpgradePanel"));
	}

	// the anvil in the start room: its arrow on walking onto it, the action opens the upgrade panel as the button does
	[Fact]
	public void AnvilInTheStartRoomOpensTheUpgradePanel()
	{
		Play.Stage(1, () => PlayerPrefs.SetInt("Player MCube", 40));
		Vector3 anvil = GameObject.Find("Anvil").transform.position;
		Assert.True((anvil - Play.Rooms.GetRoomPos(Play.Rooms.AnvilRoom)).magnitude < 20f);
		Play.Walk(anvil, () => Play.Active("AnvilArrow"));
		Play.Tap("ActionButton");
		Assert.Equal(0f, Time.timeScale);
		Assert.False(Play.Active("HUD"));
		Assert.Equal("40", Play.Text("PlayerUpgradePanel/MCubeValue"));
		Play.Tap("player-power");
		Play.Tap("LevelupSubPanel/OKButton");
		Assert.Equal(1, PlayerPrefs.GetInt("player-power-lev"));
		Play.Tap("LevelupSubPanel/CloseButton");
		Play.Tap("UpgradeExitButton");
		Assert.Equal(1f, Time.timeScale);
		Play.Walk(anvil + new Vector3(5f, 0f, 5f), () => !Play.Active("AnvilArrow"));
		Assert.False(Play.Active("AnvilArrow"));
	}

	[Fact]
	public void BuyingCubesUnpaidCreditsNothingAndPaidCreditsWithThePostPurchasePanel()
	{
		Play.Stage(1);
		Play.Tap("UpgradePanelButton");
		Play.Tap("ShopPurchaseButton");
		Play.Tap("col_gcube_01");
		Assert.Equal("300", Play.Text("ConfirmPanel/item/Label"));
		Play.Tap("ConfirmPanel/BuyButton");
		Assert.Equal(0, Data.GCube);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Play.Active("PurchasePanel"));
		Assert.False(Play.Active("PostPurchasePanel"));

		Play.Tap("UpgradePanelButton");
		Play.Tap("ShopPurchaseButton");
		Play.Tap("col_mcube_02");
		StoreTestHooks.MarkNextPurchasePaid();
		Play.Tap("ConfirmPanel/BuyButton");
		Assert.Equal(120000, Data.MCube);
		Assert.Equal(120000, PlayerPrefs.GetInt("Player MCube"));
		Assert.Equal("M.Cube", Play.Text("PostPurchasePanel/inBg/ItemName"));
		Assert.Equal("120000", Play.Text("PostPurchasePanel/inBg/Amount"));
		Assert.Equal(0f, Time.timeScale);
		Play.Tap("PostPurchasePanel/CloseButton");
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void RemoveAdsUnpaidChangesNothingAndPaidIsSavedAndMarkedPurchased()
	{
		Play.Stage(1);
		Play.Tap("UpgradePanelButton");
		Play.Tap("ShopAdsButton");
		Play.Tap("NoAdsInAppPanel/BuyButton");
		Assert.False(Data.NoInterstitialAds);
		Assert.Equal(1f, Time.timeScale);

		Play.Tap("UpgradePanelButton");
		Play.Tap("ShopAdsButton");
		StoreTestHooks.MarkNextPurchasePaid();
		Play.Tap("NoAdsInAppPanel/BuyButton");
		Assert.True(Data.NoInterstitialAds);
		Assert.Equal(1, PlayerPrefs.GetInt("no-interstitial-ads"));
		Assert.Equal("Remove ads", Play.Text("PostPurchasePanel/inBg/ItemName"));
		Play.Tap("PostPurchasePanel/CloseButton");
		Play.Tap("UpgradePanelButton");
		Assert.True(Play.Active("ShopAdsButton/purchased"));
		Play.Tap("ShopAdsButton");
		Assert.False(Play.Active("NoAdsInAppPanel"));
	}

	[Fact]
	public void FieldAdRewardShowsTheGCubePanelAndCreditsOnClose()
	{
		Play.Stage(1, () => PlayerPrefs.SetInt("Player Gold", 20));
		Play.Tap("ShopFieldAdsButton");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("5", Play.Text("GCubePanel/Bonus/Result"));
		Play.Tap("GetCubeCloseButton");
		Assert.Equal(25, Data.GCube);
		Assert.Equal("25", Play.Text("GoldLabel"));
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Play.Active("ShopGetCubePanel"));
	}

	[Fact]
	public void ExchangeTurnsMCubesIntoGCubesAtTheShopRate()
	{
		Play.Stage(1, () => PlayerPrefs.SetInt("Player MCube", 1200));
		Play.Tap("UpgradePanelButton");
		Play.Tap("ShopExchangeButton");
		Assert.Equal("1000", Play.Text("ExchangePanel/MCubeValue"));
		Assert.Equal("2", Play.Text("ExchangePanel/GCubeValue"));
		Play.Tap("ExchangeOKButton");
		Assert.Equal(200, Data.MCube);
		Assert.Equal(2, Data.GCube);
		Assert.Equal("0", Play.Text("ExchangePanel/GCubeValue"));
		Play.Tap("ExchangePanel/CloseButton");
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void TesterButtonsAddMoneyGiveTheKeyGoToTheBossPauseResetAndToggleTheHud()
	{
		Play.Stage(8);
		Play.Tap("MoneyTestButton");
		Play.Tap("MoneyTestButtonM");
		Assert.Equal(100, Data.GCube);
		Assert.Equal(1000, Data.MCube);

		Play.Tap("TBGetKey");
		Assert.True(Play.Active("NextKey"));
		Play.Tap("TBGoBoss");
		Engine.Run(3f);
		RoomManager rooms = Play.Rooms;
		Vector3 bossRoomPos = rooms.GetRoomPos(rooms.BossRoomIndex), at = GameObject.FindWithTag("Player").transform.position;
		Assert.True(Mathf.Abs(at.x - bossRoomPos.x) < 20f && Mathf.Abs(at.z - bossRoomPos.z) < 20f);

		Play.Tap("TBInvisiblePause");
		Assert.Equal(0f, Time.timeScale);
		Play.Tap("TBInvisiblePause");
		Assert.Equal(1f, Time.timeScale);

		Play.Tap("ResetAllStatButton");
		Assert.Equal("0", Play.Text("GoldLabel"));
		Assert.Equal(1, PlayerPrefs.GetInt("Player Level"));
		Play.Tap("MoneyTestButton");
		Assert.Equal(100, Data.GCube);

		Play.Tap("UIToggleButton");
		Assert.False(Play.Active("HUD"));
		Play.Tap("UIToggleButton");
		Assert.True(Play.Active("HUD"));
	}
}
