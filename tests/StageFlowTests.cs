using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The stage's panels in scene main: death and resurrection, stage clear, bosses, rampage, portals, tutorial.
[Collection("Engine")]
public class StageFlowTests
{
	static GameObject Player { get { return GameObject.FindWithTag("Player"); } }

	// through the Loading scene into the next scene
	static void NextScene()
	{
		Play.Wait(2f, () => Play.Scene == "Loading");
		Play.Wait(3f, () => Play.Scene != "Loading");
		Play.Wait(0.1f);
	}

	// the player put down at pos (its triggers fire in the next physics step)
	static void Teleport(Vector3 pos)
	{
		Player.transform.position = pos;
		Play.Wait(0.1f);
	}

	// the hit that an enemy or a trap would deal
	static void Hit(GameObject target, float damage)
	{
		target.GetComponent<IDamagable>().TakeHit(damage, Vector3.zero, Vector3.zero);
	}

	static Transform Room(int index) { return Play.Rooms.GetRoomTransform(index); }

	[Fact]
	public void DeathShowsGameOverThenTheResurrectionPanelWithoutResurrectOnStageZero()
	{
		Play.Stage(0, () => PlayerPrefs.SetInt("tutorial-enable", 0));
		Hit(Player, 1000f);

		Assert.True(Play.Active("GameOverImage"));
		Assert.False(Play.Active("HUD"));
		Play.Wait(6f);
		Assert.True(Play.Active("ResurrectionPanel/CantResurrectionPanel"));
		Assert.False(Play.Active("ResurrectionPanel/ResurrectionPanel"));
		Assert.True(GameObject.Find("Curtain").GetComponent<UISprite>().alpha >= 1f);
	}

	[Fact]
	public void ResurrectReloadsTheStageWithFullHealthOnceThenRetryStartsAtStageZero()
	{
		Play.Stage(1);
		Hit(Player, 1000f);
		Play.Wait(6f);
		Play.Tap("ResurrectButton");
		NextScene();

		Assert.Equal("Forest 2/9", Play.Text("StageInfoLabel"));
		Assert.Equal("100", Play.Text("HPLabel"));
		Assert.False(GlobalGameData.instance.FirstDead);

		Hit(Player, 1000f);
		Play.Wait(6f);
		Assert.True(Play.Active("ResurrectionPanel/CantResurrectionPanel"));
		Play.Tap("RetryButton");
		NextScene();
		Assert.Equal("Forest 1/9", Play.Text("StageInfoLabel"));
		Assert.Equal(0, PlayerPrefs.GetInt("game-stage"));
		Assert.True(GlobalGameData.instance.FirstDead);
	}

	[Fact]
	public void KeyThenExitDoorShowsResultsAndMoreBonusGoesOnWithBothCubes()
	{
		Play.Stage(1);
		Assert.False(Play.Active("NextKey"));
		Teleport(Room(Play.Rooms.StageKeyRoom).GetComponentInChildren<StageKey>().transform.position);
		Assert.True(Play.Active("NextKey"));

		Teleport(Room(Play.Rooms.DoorToNext).GetComponentInChildren<DoorToNext>().transform.position);
		Assert.True(Play.Active("Message/Go"));
		int enemies = GlobalGameData.instance.MaxEnemyNum;
		Play.Tap("ActionButton");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("0/" + enemies, Play.Text("StageClearPanel/Values/killedEnemies"));
		Assert.Equal("00:01", Play.Text("StageClearPanel/Values/clearTime"));
		Assert.Equal("5000", Play.Text("StageClearPanel/Values/bonus"));	// 0 % killed, under a minute
		Assert.False(Play.Active("StageClearPanel/Values/Boss"));
		Assert.Equal(2, PlayerPrefs.GetInt("game-stage"));

		Play.Tap("MoreBonus");
		Assert.True(Play.Active("ShopGetCubePanel/BothCubePanel"));
		Assert.Equal("5000", Play.Text("BothCubePanel/MBonus/Result"));
		Assert.Equal("20", Play.Text("BothCubePanel/GBonus/Result"));
		Play.Tap("GetCubeCloseButton");
		NextScene();
		Assert.Equal("Forest 3/9", Play.Text("StageInfoLabel"));
		Assert.Equal(5000, GlobalGameData.instance.MCube);
		Assert.Equal(20, GlobalGameData.instance.GCube);
	}

	[Fact]
	public void EachBossClearSavesItsPortalPaysItsBonusAndTheLastEndsTheGame()
	{
		string[] names = { "Dark Forest Guardian", "Pyramid Guardian", "Spaceship Guardian" };
		string[] next = { "Pyramid 1/9", "Spaceship 1/9", null };
		for (int boss = 0; boss < 3; boss++)
		{
			Play.Stage(boss * 9 + 8);
			Play.Tap("TBGetKey");
			Play.Tap("TBGoBoss");
			Play.Wait(1.5f);
			Assert.True(Play.Active("BossEnergyBar"));
			Assert.Equal(names[boss], Play.Text("BossEnergyBar/BossName"));
			Assert.True(GameObject.Find("BossBGM" + boss).GetComponent<AudioSource>().isPlaying);

			Boss bossScript = Room(Play.Rooms.BossRoomIndex).GetComponentInChildren<Boss>();
			bossScript.TakeHit(100000f, 0, Vector3.zero, Vector3.zero);
			Play.Wait(2.5f);
			Assert.False(Play.Active("BossEnergyBar"));
			Assert.Equal(bossScript.clearBonus.ToString(), Play.Text("StageClearPanel/Values/Boss"));
			Assert.Equal(boss < 2 ? 1 : 0, PlayerPrefs.GetInt(boss == 0 ? "clear-forest-boss" : boss == 1 ? "clear-pyramid-boss" : "none"));

			Play.Tap("NextStage");
			if (next[boss] != null)
			{
				NextScene();
				Assert.Equal(next[boss], Play.Text("StageInfoLabel"));
				Assert.False(GameObject.Find("BossBGM" + boss).GetComponent<AudioSource>().isPlaying);
			}
			else
			{
				Play.Wait(0.1f);
				Assert.Equal("EndingAni", Play.Scene);
				Assert.Equal(26, PlayerPrefs.GetInt("game-stage"));
			}
		}
	}

	// the boss of a boss stage in its room, the player holding the stick (no fire)
	static Boss EnterBossRoom(int stage)
	{
		Play.Stage(stage, () => {
			PlayerPrefs.SetInt("PlayerHP", 100000);
			PlayerPrefs.SetInt("game-player-hp", 100000);
		});
		Play.Tap("TBGetKey");
		Play.Tap("TBGoBoss");
		Play.Press("UIJoystick", 0f, 0f);
		Play.Wait(1.5f);
		return Room(Play.Rooms.BossRoomIndex).GetComponentInChildren<Boss>();
	}

	// the forest guardian's second phase follows its bursts with a volley from every other muzzle; a phase change ends
	// the pyramid guardian's pending next attack with the old phase; the dead spaceship guardian stays where it died
	[Fact]
	public void BossPhasesKeepTheirOwnAttacksAndEndWithTheBoss()
	{
		Boss forest = EnterBossRoom(8);
		forest.TakeHit(600f, 0, Vector3.zero, Vector3.zero);		// a third of 1500 : phase 2
		Transform muzzles = forest.transform.Find("Muzzles");
		Play.Wait(3f);		// 1 s, then 5 bursts 0.3 s apart
		var before = new HashSet<CircleBullet>(Object.FindObjectsOfType(typeof(CircleBullet)).Cast<CircleBullet>());
		var fromMuzzle = new List<int>();
		Play.Wait(4f, () => {
			var now = new HashSet<CircleBullet>(Object.FindObjectsOfType(typeof(CircleBullet)).Cast<CircleBullet>());
			foreach (CircleBullet b in now.Except(before))
				fromMuzzle.Add(Enumerable.Range(0, muzzles.childCount).OrderBy(i => (muzzles.GetChild(i).position - b.transform.position).magnitude).First());
			before = now;
			return false;
		});
		Assert.NotEmpty(fromMuzzle);
		Assert.All(fromMuzzle, i => Assert.Equal(0, i % 2));

		Boss pyramid = EnterBossRoom(17);
		Animator animator = pyramid.GetComponent<Animator>();
		Play.Wait(2f, () => animator.GetBool("walk"));
		Play.Wait(1.5f);
		pyramid.TakeHit(700f, 0, Vector3.zero, Vector3.zero);		// a third of 2000 : phase 2 walks again for 3 s after 0.5 s
		Play.Wait(3f);
		Assert.True(animator.GetBool("walk"));

		Boss spaceship = EnterBossRoom(26);		// 1 s, then a 2 s attack before the dash
		spaceship.TakeHit(100000f, 0, Vector3.zero, Vector3.zero);
		Vector3 at = spaceship.transform.position;
		Play.Wait(1.9f);
		Assert.Equal(at, spaceship.transform.position);
	}

	// the rampage chest starts a wave in its room with the doors locked; all killed -> reward chest -> G.Cube panel
	[Fact]
	public void RampageWaveKilledGivesTheRewardChestAndItsGCubes()
	{
		Play.Stage(1);
		Transform room = Room(Play.Rooms.RampageRoom);
		Teleport(room.GetComponentInChildren<RampageChest>().transform.position);
		Assert.True(Play.Active("Message/Take"));
		Play.Tap("ActionButton");
		Assert.True(GlobalGameData.instance.Rampage);

		Play.Wait(15f, () => {
			foreach (Enemy e in room.GetComponentsInChildren<Enemy>())
			{
				e.TakeHit(100000f, 0, Vector3.zero, Vector3.zero);
			}
			return Play.Active("Message/Take");
		});
		Assert.True(room.GetComponentsInChildren<RampageChest>().Single().gameObject.activeSelf);
		Play.Tap("ActionButton");
		Assert.True(Play.Active("ShopGetCubePanel/GCubePanel"));
		Assert.Equal(0f, Time.timeScale);
		int gCube = GlobalGameData.instance.GCube;
		Play.Tap("GetCubeCloseButton");
		Assert.False(GlobalGameData.instance.Rampage);
		Assert.Equal(gCube + 10, GlobalGameData.instance.GCube);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Play.Active("ShopGetCubePanel"));
	}

	[Fact]
	public void DyingInARampageEndsTheWaveWithFullHealthAndNoGameOver()
	{
		Play.Stage(1);
		Teleport(Room(Play.Rooms.RampageRoom).GetComponentInChildren<RampageChest>().transform.position);
		Play.Tap("ActionButton");
		Hit(Player, 1000f);

		Assert.False(GlobalGameData.instance.Rampage);
		Assert.Equal("100", Play.Text("HPLabel"));
		Assert.False(Play.Active("GameOverImage"));
	}

	// stage 0 : the portals of cleared bosses stand in room 0; yes pays 50 G.Cube or says there are not enough
	[Fact]
	public void StagePortalPaysFiftyGCubesAndGoesToItsStage()
	{
		Play.Stage(0, () => {
			PlayerPrefs.SetInt("clear-forest-boss", 1);
			PlayerPrefs.SetInt("tutorial-enable", 0);
			PlayerPrefs.SetInt("Player Gold", 30);
		});
		Assert.True(Play.Active("PyramidPortal"));
		Assert.False(Play.Active("SpaceshipPortal"));
		Vector3 portal = GameObject.Find("PyramidPortal").transform.position;
		Play.Walk(portal, () => (Player.transform.position - portal).magnitude < 0.3f);
		Play.Tap("ActionButton");
		Play.Tap("YesButton");
		Assert.True(Play.Active("PortalPanel/error"));
		Assert.Equal(30, GlobalGameData.instance.GCube);

		Play.Tap("MoneyTestButton");		// +100
		Play.Tap("YesButton");
		NextScene();
		Assert.Equal("Pyramid 1/9", Play.Text("StageInfoLabel"));
		Assert.Equal(80, GlobalGameData.instance.GCube);
	}

	// stage 0 : reach the two marks, then the player shoots the two dummies and the tutorial ends
	[Fact]
	public void TutorialMarksThenDummiesEndTheTutorial()
	{
		Play.Stage(0);
		TutorialManager tutorial = GameObject.FindWithTag("TutorialManager").GetComponent<TutorialManager>();
		Assert.True(Play.Active("TutorialPanel"));
		Assert.False(Play.Active("TutorialPanel/EnableButton/EnableMark"));
		foreach (TargetPosition mark in Room(0).GetComponentsInChildren<TargetPosition>())
		{
			Teleport(mark.transform.position);
		}
		Assert.Equal(2, Room(0).GetComponentsInChildren<DummyEnemy>().Length);

		Teleport(Play.Rooms.GetRoomPos(0) + new Vector3(8f, 0f, -8f));
		Play.Wait(8f, () => !tutorial.IsPlaying);
		Assert.False(tutorial.IsPlaying);
		Assert.False(Play.Active("TutorialPanel"));
		Assert.Empty(Room(0).GetComponentsInChildren<DummyEnemy>());
	}

	[Fact]
	public void LeavingTheRoomEndsTheTutorialAlsoWhenSwitchedOff()
	{
		Play.Stage(0);
		Play.Tap("EnableButton");
		Assert.Equal(0, PlayerPrefs.GetInt("tutorial-enable"));
		DoorCtrl door = Room(0).GetComponentsInChildren<DoorCtrl>().First();
		Teleport(door.transform.position);
		Play.Tap("ActionButton");
		Play.Wait(2f);

		Assert.False(Play.Active("TutorialPanel"));
		Assert.False(GameObject.FindWithTag("TutorialManager").GetComponent<TutorialManager>().IsPlaying);
		Assert.Empty(Room(0).GetComponentsInChildren<TargetPosition>());
	}
}
