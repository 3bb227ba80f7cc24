using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Combat in scene main: the guns hit enemies, every enemy kind fights, kills and their drops, pick-ups.
[Collection("Engine")]
public class CombatTests
{
	static MemoryPoolManager Pools { get { return GameObject.FindWithTag("MemoryPoolManager").GetComponent<MemoryPoolManager>(); } }
	static Transform Player { get { return GameObject.FindWithTag("Player").transform; } }

	// an enemy out of its pool into room 0, as BossPyramid.CreateEnemies and EnemyPriest.MakeBats bring theirs
	static Enemy Summon(string name, Vector3 offset)
	{
		MemoryPool pool = Pools.GetEnemyMemoryPool(name);
		Enemy enemy = pool.NewItem().GetComponent<Enemy>();
		enemy.transform.parent = Play.Rooms.GetRoomTransform(0);
		enemy.Move(Player.position + offset, Quaternion.identity, pool, -1, null, null);
		return enemy;
	}

	// room 0's EnemyProvider (idle in the start room) given these enemies, as RoomManager gives the other rooms theirs
	static void Provide(params string[] names)
	{
		EnemyProvider provider = Play.Rooms.enemyProvider[0];
		provider.Init(names.Length);
		foreach (string name in names) provider.AddEnemy(name, 1, 0f);
		provider.Enabled = true;
		provider.Run();
	}

	static T[] Active<T>() where T : Component
	{
		return UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
	}

	[Theory]
	[InlineData(0)]	// handgun
	[InlineData(1)]	// shotgun
	[InlineData(2)]	// autorifle
	[InlineData(3)]	// flamethrower
	[InlineData(4)]	// lasergun
	[InlineData(5)]	// rocketlauncher
	public void EachGunHitsTheNearestEnemyWhoseBarFallsWithADamageLabel(int gun)
	{
		Play.Stage(1, () => PlayerPrefs.SetInt("game-player-gun", gun));
		Summon("BigFootRed", new Vector3(0f, 0f, 3f));
		Play.Wait(4f, () => Active<EnemyDamageLabel>().Length > 0);

		EnemyEnergyBar bar = Assert.Single(Active<EnemyEnergyBar>());
		Assert.InRange(bar.energyBar.width, 1, 99);
		int damage = int.Parse(Active<EnemyDamageLabel>()[0].GetComponent<UILabel>().text);
		Assert.InRange(damage, 1, 90);
	}

	[Fact]
	public void EveryEnemyKindAttacksAndHurtsThePlayer()
	{
		string[] kinds = { "ZombieBlue", "SkeletonGray", "BigFootRed", "MagicianPupple", "FourEyesBlue", "PriestGray", "Bat",
			"MummyGray", "AnubisGray", "AnubisBladeGray", "ArcherGray",
			"RobotCuberOrange", "RobotBoxerOrange", "RobotTwinBladeOrange", "RobotTurretOrange", "RobotBomberOrange" };
		Play.Stage(1);
		Play.Press("UIJoystick", 0f, 0f);		// a finger on the stick : the player neither moves nor fires
		Provide(kinds);

		// attacking : the attack animation (its events hit, shoot, summon) or a shot of its own just out of the muzzle
		var seen = new HashSet<string>();
		Play.Wait(8f, () => {
			Component[] shots = Active<CircleBullet>().Concat<Component>(Active<MagicianBall>()).ToArray();
			foreach (Enemy e in Active<Enemy>())
			{
				Animator animator = e.GetComponent<Animator>();
				if (animator.GetBool("Attack") || shots.Any(s => (s.transform.position - e.transform.position).magnitude < 1f))
					seen.Add(e.name);
			}
			return seen.Count == kinds.Length;
		});

		Assert.Equal(kinds.OrderBy(k => k), seen.OrderBy(k => k));
		Assert.True(int.Parse(Play.Text("HPLabel")) < 100);
	}

	// with every energy bar in use the enemies still come, walk and die, only without a bar
	[Fact]
	public void EnemiesComeWalkAndDieAlsoWhenNoEnergyBarIsFree()
	{
		Play.Stage(1);
		Play.Press("UIJoystick", 0f, 0f);
		while (Pools.EnemyEnergyBarPool.NewItem() != null) { }
		Provide("PriestGray", "ArcherGray", "ZombieBlue");
		Play.Wait(4f, () => Active<Enemy>().Count(e => e.meshRenderer.enabled) == 3);
		Enemy[] enemies = Active<Enemy>().Where(e => !e.imbat).ToArray();
		Assert.Equal(3, enemies.Count(e => e.meshRenderer.enabled));

		Transform priest = enemies.OfType<EnemyPriest>().Single().transform;
		Vector3 from = priest.position;
		Play.Wait(0.5f);
		Assert.True((priest.position - from).magnitude > 0.1f);
		foreach (Enemy e in enemies) e.TakeHit(100000f, 0, e.transform.position, Vector3.zero);
		Assert.All(enemies, e => Assert.False(e.gameObject.activeSelf));
	}

	// an arrow that hits nothing goes back to its pool when its life is over
	[Fact]
	public void AnArrowThatHitsNothingGoesBackToItsPool()
	{
		Play.Stage(1);
		MemoryPool arrows = Pools.archerArrowPool;
		GameObject arrow = arrows.NewItem();
		arrow.GetComponent<ArcherArrow>().Move(Player.position + Vector3.up * 3f, Quaternion.Euler(-90f, 0f, 0f), 10f, arrows);	// upward
		Play.Wait(2.5f);
		Assert.True(arrow.activeSelf);
		Play.Wait(1f);
		Assert.False(arrow.activeSelf);
	}

	[Fact]
	public void KilledEnemiesDropMCubesToThePlayerCountDownClearTheRoomAndGiveExp()
	{
		Play.Stage(1, () => {
			foreach (string stat in new[] { "handgun-power-lev", "handgun-speed-lev", "player-power-lev" }) PlayerPrefs.SetInt(stat, 5);
		});
		Play.Wait(1f);
		int total = GlobalGameData.instance.TotalEnemyNum;
		DoorCtrl door = Play.Rooms.GetRoomTransform(0).GetComponentsInChildren<DoorCtrl>().First(d => !Play.Rooms.IsEventRoom(d.NextRoom));
		Play.Walk(door.transform.position, () => Play.Active("Message/Next"));
		Play.Tap("ActionButton");
		UISprite tile = GameObject.Find("MiniMapPanel").transform.GetChild(door.NextRoom + 1).GetComponent<UISprite>();
		bool cubesOut = false;
		Play.Wait(15f, () => (cubesOut |= Active<MCube>().Length > 0) && tile.color != Color.white);

		int killed = GlobalGameData.instance.TotalKilledEnemy;
		Assert.True(cubesOut);
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1f), tile.color);
		Assert.Equal((total - killed).ToString(), Play.Text("EnemyNumLabel"));
		Assert.True(PlayerPrefs.GetInt("Player Exp") > 0 || Play.Text("LevelLabel") != "1");
		Play.Wait(2f, () => Active<MCube>().Length == 0);
		Assert.True(GlobalGameData.instance.MCube >= 3 * killed);
	}

	// every room visited (the nearest unvisited one through the doors) until the game's count of the stage's enemies is 0
	[Fact]
	public void ClearingEveryRoomShowsTheLevelClearNotice()
	{
		Play.Stage(1, () => {
			PlayerPrefs.SetInt("PlayerHP", 100000);
			PlayerPrefs.SetInt("game-player-hp", 100000);
			foreach (string stat in new[] { "handgun-power-lev", "handgun-speed-lev", "player-power-lev", "player-speed-lev" }) PlayerPrefs.SetInt(stat, 5);
		});
		RoomManager rooms = Play.Rooms;
		var visited = new HashSet<int> { 0 };
		for (int room = 0; GlobalGameData.instance.TotalEnemyNum > 0 && visited.Count < 20; visited.Add(room))
		{
			var cameBy = new Dictionary<int, DoorCtrl> { { room, null } };
			var queue = new Queue<int>(new[] { room });
			int target = room;
			while (visited.Contains(target = queue.Dequeue()))
				foreach (DoorCtrl d in rooms.GetRoomTransform(target).GetComponentsInChildren<DoorCtrl>())
					if (!cameBy.ContainsKey(d.NextRoom)) { cameBy[d.NextRoom] = d; queue.Enqueue(d.NextRoom); }
			var path = new List<DoorCtrl>();
			for (int r = target; r != room; r = cameBy[r].CurrRoom) path.Insert(0, cameBy[r]);
			foreach (DoorCtrl door in path)
			{
				Play.Walk(door.transform.position, () => Play.Active("Message/Next"));
				Play.Tap("ActionButton");
				Play.Wait(2f);
				room = door.NextRoom;
			}
			UISprite tile = GameObject.Find("MiniMapPanel").transform.GetChild(room + 1).GetComponent<UISprite>();
			Play.Wait(rooms.IsEventRoom(room) ? 0f : 60f, () => tile.color != Color.white);
		}

		Assert.Equal("0", Play.Text("EnemyNumLabel"));
		Assert.True(Play.Active("EventNotiPanel/LevelClear"));
	}

	// priests and archers walking about stay inside the room's walls, and the player's fire reaches every one of them
	[Fact]
	public void EnemiesStayInsideTheWallsWhereThePlayerAimsAtThem()
	{
		Play.Stage(1, () => {
			foreach (string stat in new[] { "handgun-power-lev", "handgun-speed-lev", "player-power-lev" }) PlayerPrefs.SetInt(stat, 5);
		});
		Play.Press("UIJoystick", 0f, 0f);
		Provide("PriestGray", "ArcherGray", "PriestGray", "ArcherGray", "PriestGray", "ArcherGray");
		Vector3 roomPos = Play.Rooms.GetRoomPos(0);
		for (int i = 0; i < 5; i++)
		{
			Play.Wait(2f);
			foreach (Enemy e in Active<Enemy>())
			{
				Vector3 p = e.transform.position - roomPos;
				Assert.True(p.x > -0.7f && p.x < 16.7f && p.z < 0.7f && p.z > -16.7f, e.name + " at " + p);
			}
		}
		foreach (Enemy bat in Active<Enemy>().Where(e => e.imbat)) bat.TakeHit(1000f, 0, bat.transform.position, Vector3.zero);	// on the player, out of its aim
		Play.Release("UIJoystick");
		Play.Wait(30f, () => Active<EnemyPriest>().Length + Active<EnemyArcher>().Length == 0);
		Assert.Empty(Active<EnemyPriest>());
		Assert.Empty(Active<EnemyArcher>());
	}

	[Fact]
	public void PickUpsGiveGCubeHealthAndMCubeWithTheirLabels()
	{
		Play.Stage(1, () => PlayerPrefs.SetInt("game-player-hp", 50));
		GameObject.FindWithTag("GameManager").GetComponent<GameManager>().SetBonusRate(100);
		int gCube = GlobalGameData.instance.GCube;
		var picked = new HashSet<string>();
		for (int kill = 1; kill <= 4 && picked.Count < 2; kill++)
		{
			Summon("ZombieBlue", new Vector3(0f, 0f, 3f));
			Play.Wait(6f, () => GlobalGameData.instance.TotalKilledEnemy == kill);
			Component item = Active<GCubeItem>().Concat<Component>(Active<HCubeItem>()).Single();
			int hp = int.Parse(Play.Text("HPLabel"));
			Vector3 at = item.transform.position;
			Play.Walk(at, () => { Vector3 d = at - Player.position; d.y = 0f; return d.magnitude < 0.3f; });
			string[] labels = Active<EnemyDamageLabel>().Select(l => l.GetComponent<UILabel>().text).ToArray();
			if (item is GCubeItem)
			{
				Assert.Equal(gCube + 1, GlobalGameData.instance.GCube);
				Assert.Contains("+1", labels);
				gCube++;
			}
			else
			{
				Assert.Equal(Math.Min(hp + 20, 100).ToString(), Play.Text("HPLabel"));
				Assert.Contains("+20", labels);
			}
			picked.Add(item.GetType().Name);
			Assert.False(item.gameObject.activeSelf);
		}
		Assert.Equal(2, picked.Count);
		Play.Wait(2f, () => Active<MCube>().Length == 0);
		Assert.True(GlobalGameData.instance.MCube >= 6);	// 3 M.Cubes of value 1 a zombie
	}
}
