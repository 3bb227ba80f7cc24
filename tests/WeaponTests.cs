using System.Linq;
using UnityEngine;
using Xunit;

// Scene main's weapons: gun switch, dash and the sub-weapons.
[Collection("Engine")]
public class WeaponTests
{
	static GameObject Player { get { return GameObject.FindWithTag("Player"); } }

	// main at stage 1 (forest 2) with saved values, e.g. a weapon unlocked by its Level's saved enable flag
	static void StartStage(params (string key, int value)[] prefs)
	{
		Play.Stage(1, () => { foreach (var pref in prefs) PlayerPrefs.SetInt(pref.key, pref.value); });
		Engine.Run(1f);
	}

	// on a door of room 0 into a room with enemies, action, enemies come; the joystick held still keeps the gun quiet
	static void EnterFightRoom()
	{
		RoomManager rooms = Play.Rooms;
		DoorCtrl door = rooms.GetRoomTransform(0).GetComponentsInChildren<DoorCtrl>().First(d => !rooms.IsEventRoom(d.NextRoom));
		Player.transform.position = door.transform.position;
		Engine.Step();
		Play.Tap("ActionButton");
		Engine.Run(1.2f);		// in the next room, before its enemies come
		Play.Press("UIJoystick", 0f, 0f);
		Engine.Run(1.8f);
	}

	static int Count<T>() where T : Object
	{
		return Object.FindObjectsOfType(typeof(T)).Length;
	}

	// damage labels on enemies (not the player's pink ones, not the cubes' "+N")
	static int[] EnemyDamage()
	{
		return Object.FindObjectsOfType(typeof(EnemyDamageLabel)).Select(l => ((EnemyDamageLabel)l).GetComponent<UILabel>())
			.Where(l => l.color.g != 0.4f && !l.text.StartsWith("+")).Select(l => int.Parse(l.text)).ToArray();
	}

	[Fact]
	public void WeaponCircleEquipsOnlyUnlockedGunsAndTheGunGoesToTheNextStage()
	{
		StartStage(("shotgun-enable", 1));
		GunController guns = Player.GetComponent<GunController>();

		Play.Tap("WeaponCircleButton");
		Assert.Equal(0f, Time.timeScale);
		Assert.False(Play.Active("HUD"));
		Assert.True(Play.Active("HandgunButton/Selected"));
		Play.Tap("LasergunButton");			// locked
		Assert.Equal(0, guns.GetEquippedGun());
		Play.Tap("ShotgunButton");
		Assert.True(Play.Active("Player/Guns/shotgun"));
		Assert.False(Play.Active("Player/Guns/handgun"));
		Assert.True(Play.Active("ShotgunButton/Selected"));
		Play.Tap("WeaponCircleConfirmButton");
		Assert.False(Play.Active("WeaponCirclePanel"));
		Assert.Equal(1f, Time.timeScale);

		// key, exit door, action, next stage
		Play.Tap("TBGetKey");
		Player.transform.position = ((DoorToNext)Object.FindObjectsOfType(typeof(DoorToNext))[0]).transform.position;
		Engine.Step();
		Play.Tap("ActionButton");
		Play.Tap("NextStage");
		Play.Wait(10f, () => Play.Scene == "main" && Play.Active("StageInfoLabel"));
		Engine.Run(1f);
		Assert.Equal(2, GlobalGameData.instance.Stage);
		Assert.Equal(1, Player.GetComponent<GunController>().GetEquippedGun());
		Assert.True(Play.Active("Player/Guns/shotgun"));
	}

	[Fact]
	public void DashMovesThePlayerAndTheGaugeRefillsOverTheCooldown()
	{
		StartStage(("player-dash_cooltime-lev", 5));		// 25 / 10 = 2.5 s
		Vector3 start = Player.transform.position;

		Play.Tap("UIActionButtonRed");
		Engine.Run(0.5f);
		Vector3 dashed = Player.transform.position;
		Assert.InRange(Vector3.Distance(start, dashed), 2f, 3.5f);
		UISprite gauge = GameObject.Find("UIActionButtonRed/GaugeSprite").GetComponent<UISprite>();
		Assert.InRange(gauge.fillAmount, 0.75f, 0.85f);		// 0.5 s of 2.5 s
		Play.Tap("UIActionButtonRed");
		Engine.Run(0.5f);
		Assert.Equal(dashed, Player.transform.position);
		Engine.Run(1.6f);
		Assert.False(Play.Active("UIActionButtonRed/GaugeSprite"));
		Play.Tap("UIActionButtonRed");
		Engine.Run(0.5f);
		Assert.NotEqual(dashed, Player.transform.position);
	}

	[Fact]
	public void BombExplodesOnTheNearestEnemyAndTheButtonCoolsDown()
	{
		StartStage();
		EnterFightRoom();
		Play.Wait(5f, () => GameObject.FindGameObjectsWithTag("Enemy").Any(e => Vector3.Distance(e.transform.position, Player.transform.position) < 3f));

		Play.Tap("NormalBombButton");			// on the nearest enemy, here one at the player
		Assert.True(Play.Active("NormalBombButton/GaugeSprite"));
		Play.Tap("NormalBombButton");			// cooling down: no second bomb
		Assert.Equal(1, Count<Bomb>());
		Engine.Run(1.2f);
		Assert.Contains(EnemyDamage(), d => d >= 30);		// bomb power 30 (the player's gun is quiet)
		Engine.Run(1.5f);
		Assert.Equal(0, Count<Bomb>());
	}

	[Fact]
	public void ShieldTakesTheHitsOnlyOnceUnlockedUntilItBreaks()
	{
		StartStage();
		Play.Tap("ShieldButton");			// locked
		Assert.False(Play.Active("Player/Shield"));

		StartStage(("shield-enable", 1));
		Play.Tap("ShieldButton");
		Assert.True(Play.Active("Player/Shield"));
		Assert.True(Play.Active("ShieldButton/GaugeSprite"));
		PlayerHealth health = Player.GetComponent<PlayerHealth>();
		for (int i = 0; i < 3; i++) health.TakeHit(10f, Vector3.zero, Vector3.zero);		// an enemy's hits
		Assert.Equal(100, health.GetHealth());
		Assert.Equal(0f, health.GetShieldHealth());		// shield power 30
		Assert.True(Play.Active("Player/Shield"));
		health.TakeHit(10f, Vector3.zero, Vector3.zero);
		Assert.False(Play.Active("Player/Shield"));
		Assert.Equal(100, health.GetHealth());
		health.TakeHit(10f, Vector3.zero, Vector3.zero);
		Assert.Equal(90, health.GetHealth());
	}

	[Fact]
	public void AutoTurretSpendsAChargeShootsTheRoomsEnemiesAndRecharges()
	{
		StartStage(("turret-enable", 1), ("turret-cooltime-lev", 5));		// cooltime 10 s
		EnterFightRoom();

		Assert.Equal("1", Play.Text("TurretNumLabel"));
		Assert.Empty(EnemyDamage());
		Play.Tap("AutoTurretButton");
		Assert.Equal("0", Play.Text("TurretNumLabel"));
		Play.Tap("AutoTurretButton");			// no charge left
		Assert.Equal(1, Count<SubAutoTurret>());
		Engine.Run(3f);
		Assert.NotEmpty(EnemyDamage());		// the player's gun is quiet
		Assert.InRange(GameObject.Find("AutoTurretButton/GaugeSprite").GetComponent<UISprite>().fillAmount, 0.65f, 0.75f);	// 3 s of 10
	}

	// highest levels: 3 charges lasting 21 s, one back every 10 s; 3 helpers for 14 s every 10 s
	[Fact]
	public void AtTheHighestLevelsEveryPaidChargePlacesItsTurretAndHelpers()
	{
		StartStage(("turret-enable", 1), ("turret-objNum-lev", 5), ("turret-duration-lev", 5), ("turret-cooltime-lev", 5),
			("minif-enable", 1), ("minif-objNum-lev", 5), ("minif-duration-lev", 5), ("minif-cooltime-lev", 5));
		Play.Press("UIJoystick", 0f, 0f);
		for (int i = 0; i < 3; i++) Play.Tap("AutoTurretButton");
		Play.Tap("MiniHelperButton");
		Engine.Run(10.2f);
		Play.Tap("AutoTurretButton");
		Play.Tap("MiniHelperButton");
		Assert.Equal(6, Count<SubMiniHelper>());
		Engine.Run(10f);
		Play.Tap("AutoTurretButton");
		Assert.Equal(5, Count<SubAutoTurret>());
	}

	[Fact]
	public void MiniHelpersCircleThePlayerAndFire()
	{
		StartStage(("minif-enable", 1));
		Play.Press("UIJoystick", 0f, 0f);

		Play.Tap("MiniHelperButton");
		Assert.True(Play.Active("PlayerDummy/MiniHelper"));
		Transform helper = GameObject.Find("PlayerDummy/MiniHelper").transform;
		Quaternion start = helper.rotation;
		Engine.Run(1.2f);
		Assert.Equal(Player.transform.position, helper.position);
		Assert.NotEqual(start, helper.rotation);
		Assert.NotEqual(0, Count<Projectile>());		// the player's gun is quiet
	}
}
