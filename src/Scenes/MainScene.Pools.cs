using System;
using UnityEngine;

// 메모리 풀 (MemoryPoolManager) 과 풀에 담기는 프리팹들, 보스 프리팹
// 적 이름 (RoomObject.enemyName -> MemoryPoolManager.GetEnemyMemoryPool), 색 순서대로 강해진다 (레벨 1, 2, 3 에 알맞음) :
//   숲 forest        : ZombieBlue/Red/Green, SkeletonGray/Red/Blue, BigFootRed/Blue/Green, MagicianPupple/Red/Gray,
//                      FourEyesBlue/Green/Red, PriestGray/Red/Blue, Bat (프리스트가 부르는 박쥐)
//   피라미드 pyramid : MummyGray/Pupple/Yellow, AnubisGray/Blue/White, AnubisBladeGray/Blue/White, ArcherGray/Red/Blue
//   우주선 spaceship : RobotCuber, RobotBoxer, RobotTwinBlade, RobotTurret, RobotBomber + Orange/Blue/Gray
// 보스 : bossPrefabs[BossIndex] = BossDarkForest 0, BossPyramid 1, BossSpaceship 2 (RoomManager.stageBoss)
// 적과 보스는 태그 Enemy, 레이어 EnemyLayer, 콜라이더 높이 y 0..2 (총구 높이 y = 1 이면 맞는다)
public static partial class MainScene {
	static GameObject[] bossPrefabs;

	static readonly string[] blueRedGreen = { "Blue", "Red", "Green" }, grayRedBlue = { "Gray", "Red", "Blue" }, robot = { "Orange", "Blue", "Gray" };

	static partial void Pools() {
		pools = Scenes.Obj("MemoryPoolManager", null, "MemoryPoolManager").AddComponent<MemoryPoolManager>();
		pools.NGUIParent = Scenes.Obj("NGUIParent", uiRoot);
		pools.EnergyBarParent = Scenes.Obj("EnergyBarParent", hud);

		// 플레이어 총알 : 레이캐스트로 적과 벽에 맞는다
		Pool("bullet", Bullet<Projectile>("Bullet"), 60);
		Pool("machineBullet", Bullet<Projectile>("MachineBullet"), 40);
		Pool("rocketBullet", Bullet<RocketBullet>("RocketBullet"), 10);
		GameObject ring = Scenes.Obj("RocketBulletRing", null);
		ring.AddComponent<RocketBulletRing>().delay = 0.2f;
		Sphere(ring, 2.5f, true);
		Pool("rocketBulletRing", ring, 10);
		GameObject back = Scenes.Obj("RocketBackParticle", null);
		back.AddComponent<ParticleSystem>().startLifetime = 0.5f;
		Pool("rocketBackParticle", back, 10);
		GameObject shell = Scenes.Obj("Shell", null);
		shell.AddComponent<MeshRenderer>();
		Shell shellScript = shell.AddComponent<Shell>();
		shellScript.myRigidbody = shell.AddComponent<Rigidbody>();
		shellScript.forceMin = 1f;
		shellScript.forceMax = 2f;
		shellScript.lifetime = 1f;
		shellScript.fadetime = 0.5f;
		Pool("shell", shell, 20);

		// NGUI : 피격 효과, 데미지 글자 (NGUIParent), 적 에너지 바 (EnergyBarParent)
		GameObject effect = Scenes.Sprite("BulletEffect", null).gameObject;
		effect.AddComponent<BulletEffect>();
		Pool("bulletEffect", effect, 20);
		GameObject label = Scenes.Add<UILabel>("EnemyDamageLabel", null).gameObject;
		label.AddComponent<EnemyDamageLabel>();
		Pool("enemyDamageLabel", label, 30);
		GameObject bar = Scenes.Obj("EnemyEnergyBar", null);
		bar.AddComponent<EnemyEnergyBar>().energyBar = Scenes.Sprite("EnergyBar", bar);
		Pool("enemyEnergyBar", bar, 40);

		// 연기 파티클
		Pool("fogParticle", Fog("FogParticle", 1.5f), 15);
		Pool("oneshotFogParticle", Fog("OneshotFogParticle", 1f), 10);
		Pool("oneshotFogBigParticle", Fog("OneshotFogBigParticle", 1f), 3);
		Pool("robotCreateParticle", Fog("RobotCreateParticle", 1.5f), 10);
		Pool("playerDeadParticle", Fog("PlayerDeadParticle", 2f), 1);
		Pool("subCreateParticle", Fog("SubCreateParticle", 1f), 5);
		Pool("subDeadParticle", Fog("SubDeadParticle", 1f), 5);
		Pool("bossDeadParticle", Fog("BossDeadParticle", 2f), 1);

		// 줍는 것 : M.Cube (플레이어에게 날아감), G.Cube, H.Cube, 스테이지 열쇠
		Pool("mCube", Item<MCube>("MCube", m => {
			m.rotateSpeed = 180f;
			m.gameObject.AddComponent<MeshRenderer>();		// 색 (Move 의 tint)
		}), 60);
		Pool("gCubeItem", Item<GCubeItem>("GCubeItem", g => g.value = 1), 5);
		Pool("hCubeItem", Item<HCubeItem>("HCubeItem", h => h.value = 20), 5);
		Pool("stageKey", Item<StageKey>("StageKey"), 1);

		// 적 총알
		Pool("circleBulletOrange", CircleBullet("CircleBulletOrange"), 60);
		Pool("circleBulletBlue", CircleBullet("CircleBulletBlue"), 60);
		GameObject arrow = Scenes.Obj("ArcherArrow", null);
		arrow.AddComponent<ArcherArrow>().colliderMask = (1 << PlayerLayer) | (1 << WallLayer);
		Pool("archerArrow", arrow, 10);
		GameObject beam = Scenes.Obj("FourEyesBeam", null);
		beam.AddComponent<FourEyesBeam>().colliderMask = (1 << PlayerLayer) | (1 << WallLayer);
		Pool("fourEyesBeam", beam, 5);
		GameObject ball = Scenes.Obj("MagicianBall", null);
		ball.AddComponent<MagicianBall>();
		Sphere(ball, 0.3f, true);
		Pool("fireball", ball, 10);
		Pool("robotMiniBomb", MiniBomb("RobotMiniBomb"), 6);
		Pool("robotMiniBombBlue", MiniBomb("RobotMiniBombBlue"), 6);
		Pool("robotMiniBombGray", MiniBomb("RobotMiniBombGray"), 6);
		GameObject dummy = Scenes.Obj("RobotCuberDummy", null);
		dummy.AddComponent<EnemyRobotCuberDummy>().myRenderer = dummy.AddComponent<MeshRenderer>();
		Pool("robotCuberDummy", dummy, 6);

		// 적 : 근접 공격은 애니메이션 이벤트 AttackTarget (Attack 이 켜져 있는 동안)
		Enemies<Enemy>("Zombie", blueRedGreen, 40, 1.5f, 8f, 30, (e, i) => Melee(e));
		Enemies<Enemy>("Skeleton", grayRedBlue, 50, 2f, 10f, 35, (e, i) => Melee(e));
		Enemies<Enemy>("BigFoot", new[] { "Red", "Blue", "Green" }, 90, 1.2f, 15f, 50, (e, i) => Melee(e));
		Enemies<EnemyMagician>("Magician", new[] { "Pupple", "Red", "Gray" }, 40, 0f, 10f, 40, (e, i) => {
			e.magicianTeleport = true;
			e.muzzles = new[] { At("Muzzle", e.gameObject, 0f, 1f, 0.6f) };
		});
		Enemies<EnemyFourEyes>("FourEyes", new[] { "Blue", "Green", "Red" }, 60, 0f, 8f, 40, (e, i) => {
			e.muzzle = Ring(e.gameObject, "Muzzle", 8, 0.6f);
			e.targetMuzzle = Ring(e.gameObject, "TargetMuzzle", 8, 1.6f);
			e.repeatInterval = 0.3f;
			e.repeatCount = 2 + i;
			e.bulletSpeed = 6f;
		});
		Enemies<EnemyPriest>("Priest", grayRedBlue, 60, 2f, 8f, 45, (e, i) => {
			e.muzzle = Ring(e.gameObject, "Muzzle", 4, 0.6f);
			e.targetMuzzle = Ring(e.gameObject, "TargetMuzzle", 4, 1.6f);
			e.bulletType = i % 2;
			e.totalBatNum = 2;
			e.shotInterval = 2.5f;
			e.bulletSpeed = 6f;
			Events(e, "Attack", "MakeBats", 0.5f, "WalkAgain", 1.2f);
		});
		Enemies<Enemy>("Bat", new[] { "" }, 15, 3f, 5f, 0, (e, i) => {
			e.imbat = true;
			e.cubeNum = 1;
			Melee(e);
		}, 9);
		Enemies<Enemy>("Mummy", new[] { "Gray", "Pupple", "Yellow" }, 70, 1.5f, 12f, 50, (e, i) => Melee(e));
		Enemies<EnemyAnubis>("Anubis", new[] { "Gray", "Blue", "White" }, 80, 2f, 12f, 55, (e, i) => {
			e.walkSpeed = 2f;
			e.runSpeed = 4f;
			Melee(e);
		});
		Enemies<EnemyAnubisBlade>("AnubisBlade", new[] { "Gray", "Blue", "White" }, 70, 2f, 14f, 55, (e, i) => {
			e.walkSpeed = 2f;
			e.runSpeed = 5f;
			e.targetDist = 1.2f;
			e.trailRenderer = Scenes.Add<TrailRenderer>("Trail", e.gameObject);
			e.attackCount = -1;		// 공격이 끝나면 WalkAgain
			Events(e, "Attack", "AttackTarget", 0.4f, "WalkAgain", 0.8f);
		});
		Enemies<EnemyArcher>("Archer", grayRedBlue, 50, 2f, 10f, 45, (e, i) => {
			e.muzzle = At("Muzzle", e.gameObject, 0f, 1f, 0.6f).gameObject;
			e.attackableDist = 5f;
			e.attackRate = 50;
			Events(e, "Attack", "ShotArrow", 0.5f, "WalkAgain", 1f);
		});
		Enemies<EnemyRobotCuber>("RobotCuber", robot, 80, 1.5f, 10f, 60, (e, i) => {
			e.imrobot = e.robotTeleport = true;
			e.walkSpeed = 1.5f;
			e.teleportRate = 30;
			e.maxBurst = 3;
			GameObject muzzles = Scenes.Obj("muzzles", e.gameObject), targets = Scenes.Obj("targetMuzzles", e.gameObject);
			for (int j = -1; j <= 1; j += 2) {
				At("Muzzle", muzzles, 0.3f * j, 1f, 0.6f);
				At("TargetMuzzle", targets, 0.3f * j, 1f, 1.6f);
			}
			Events(e, "Attack", "ShootTheBullet", 0.3f, "BackToNormal", 0.8f);
		});
		Enemies<EnemyRobotBoxer>("RobotBoxer", robot, 90, 2f, 15f, 60, (e, i) => {
			e.imrobot = true;
			e.walkSpeed = 2f;
			e.runSpeed = 4f;
			e.targetDist = 1.2f;
			e.attackCount = -1;		// 공격이 끝나면 WalkAgain
			Events(e, "Attack", "AttackTarget", 0.4f, "WalkAgain", 0.8f);
		});
		Enemies<Enemy>("RobotTwinBlade", robot, 90, 2.5f, 15f, 60, (e, i) => {
			e.imrobot = true;
			Melee(e);
		});
		Enemies<EnemyRobotTurret>("RobotTurret", robot, 100, 0f, 10f, 60, (e, i) => {
			e.imrobot = true;
			e.myHead = At("Head", e.gameObject, 0f, 0f, 0f);
			e.meshTop = e.myHead.gameObject.AddComponent<MeshRenderer>();
			e.meshBottom = Scenes.Add<MeshRenderer>("Bottom", e.gameObject);
			e.muzzle = At("Muzzle", e.myHead.gameObject, 0f, 1f, 0.6f);
			e.targetMuzzle = At("TargetMuzzle", e.myHead.gameObject, 0f, 1f, 1.6f);
			e.maxBurst = 3;
		});
		Enemies<EnemyRobotBomber>("RobotBomber", robot, 90, 1.2f, 15f, 60, (e, i) => {
			e.imrobot = true;
			e.walkSpeed = 1.2f;
			e.bombType = i;
			e.bulletSpeed = 4f;
			e.shotInterval = 3f;
			Events(e, "Attack", "BackToNormal", 0.5f, null, 0f);
		});

		// 보조 무기 (Preload 가 한 번 켜서 Start 에서 정보를 읽고 꺼진다)
		GameObject bomb = Scenes.Obj("Bomb", null);
		bomb.AddComponent<MeshRenderer>();
		Sphere(bomb, 3f, true).enabled = false;
		Bomb bombScript = bomb.AddComponent<Bomb>();
		bombScript.bombLight = Scenes.Add<Light>("BombLight", bomb);
		bombScript.shadow = Scenes.Obj("Shadow", bomb);
		Pool("normalBomb", bomb, 3);
		GameObject turret = Scenes.Obj("AutoTurret", null);
		SubAutoTurret turretScript = turret.AddComponent<SubAutoTurret>();
		turretScript.turretHead = At("Head", turret, 0f, 0f, 0f).gameObject;
		turretScript.projectileSpawn = At("ProjectileSpawn", turretScript.turretHead, 0f, 1f, 0.6f);
		turretScript.meshRendererHead = turretScript.turretHead.AddComponent<SkinnedMeshRenderer>();
		turretScript.meshRendererBody = turret.AddComponent<SkinnedMeshRenderer>();
		turretScript.prepareTime = 0.3f;
		turretScript.searchTime = 0.5f;
		turretScript.rotateSpeed = 10f;
		turretScript.shotInterval = 0.2f;
		turretScript.duration = 1f;
		Pool("autoTurret", turret, 5);		// 최고 레벨 : 충전 3 개 + 수명 21 초 (1 + 20) 동안 쿨타임 10 초마다 하나 더
		GameObject helper = Scenes.Obj("MiniHelper", null);
		SubMiniHelper helperScript = helper.AddComponent<SubMiniHelper>();
		helperScript.projectileSpawn = At("ProjectileSpawn", helper, 0f, 1f, 1.5f);
		helperScript.shotInterval = 0.3f;
		Pool("miniHelper", helper, 6);		// 최고 레벨 : 3 개씩, 수명 14 초 동안 쿨타임 10 초 뒤에 한 번 더

		// 튜토리얼 : 목표 위치, 더미 적
		Pool("tutorialPosObj", Item<TargetPosition>("TargetPosition"), 3);
		DummyEnemy tutorialDummy = NewEnemy<DummyEnemy>("TutorialDummy", 30, 0f, 0f, 0, Color.white);
		tutorialDummy.imDummy = true;
		tutorialDummy.cubeNum = 2;
		Pool("tutorialDummy", tutorialDummy.gameObject, 3);

		// 보스 (RoomManager.CreateStageBoss 가 보스 방에 만든다)
		BossDarkForest forestBoss = NewBoss<BossDarkForest>("BossDarkForest", 0, 1500, 100);
		Scenes.Obj("Body", forestBoss.gameObject);
		Ring(Scenes.Obj("Muzzles", forestBoss.gameObject), "Muzzle", 12, 1.5f);
		Ring(Scenes.Obj("TargetMuzzles", forestBoss.gameObject), "TargetMuzzle", 12, 2.5f);
		Chest(forestBoss.gameObject);
		BossPyramid pyramidBoss = NewBoss<BossPyramid>("BossPyramid", 1, 2000, 150);
		GameObject muzzleBody = Scenes.Obj("MuzzleBody", pyramidBoss.gameObject);
		Ring(Scenes.Obj("Muzzles", muzzleBody), "Muzzle", 8, 1.5f);
		Ring(Scenes.Obj("TargetMuzzles", muzzleBody), "TargetMuzzle", 8, 2.5f);
		Chest(pyramidBoss.gameObject);
		pyramidBoss.damage = 20f;
		pyramidBoss.attackDistance = 2.5f;
		Events(pyramidBoss, "attack", "AttackTarget", 0.3f, "AfterDashAttack", 0.8f);
		Events(pyramidBoss, "enemy", "CreateEnemies", 1f, null, 0f);
		BossSpaceship spaceshipBoss = NewBoss<BossSpaceship>("BossSpaceship", 2, 2500, 200);
		foreach (string side in new[] { "Left", "Right" }) {
			GameObject body = At(side + "MuzzleBody", spaceshipBoss.gameObject, side == "Left" ? -1f : 1f, 1f, 0f).gameObject;
			At(side + "Muzzle", body, 0f, 0f, 1f);
			At(side + "TargetMuzzle", body, 0f, 0f, 2f);
		}
		bossPrefabs = new[] { Engine.Prefab(forestBoss.gameObject), Engine.Prefab(pyramidBoss.gameObject), Engine.Prefab(spaceshipBoss.gameObject) };
	}

	// MemoryPoolManager 의 프리팹 칸 (field) 과 개수 칸 (fieldCount)
	static void Pool(string field, GameObject prefab, int count) {
		typeof(MemoryPoolManager).GetField(field).SetValue(pools, Engine.Prefab(prefab));
		typeof(MemoryPoolManager).GetField(field + "Count").SetValue(pools, count);
	}

	static Transform At(string name, GameObject parent, float x, float y, float z) {
		Transform t = Scenes.Obj(name, parent).transform;
		t.localPosition = new Vector3(x, y, z);
		return t;
	}

	// 둥글게 놓인 n 개 (반지름 r, 높이 1) : 총구와 그 바깥의 목표점이 같은 순서
	static Transform[] Ring(GameObject parent, string name, int n, float r) {
		Transform[] ring = new Transform[n];
		for (int i = 0; i < n; i++) {
			float a = i * 2f * Mathf.PI / n;
			ring[i] = At(name + i, parent, Mathf.Sin(a) * r, 1f, Mathf.Cos(a) * r);
		}
		return ring;
	}

	static SphereCollider Sphere(GameObject go, float radius, bool trigger) {
		SphereCollider c = go.AddComponent<SphereCollider>();
		c.radius = radius;
		c.isTrigger = trigger;
		return c;
	}

	static GameObject Bullet<T>(string name) where T : Projectile {
		GameObject go = Scenes.Obj(name, null);
		go.AddComponent<T>().colliderMask = (1 << EnemyLayer) | (1 << WallLayer);
		return go;
	}

	static GameObject Fog(string name, float duration) {
		GameObject go = Scenes.Obj(name, null);
		FogParticle fog = go.AddComponent<FogParticle>();
		fog.fogParticle = go.AddComponent<ParticleSystem>();
		fog.duration = duration;
		return go;
	}

	// 플레이어가 닿으면 줍는 것 : 트리거
	static GameObject Item<T>(string name, Action<T> set = null) where T : MonoBehaviour {
		GameObject go = Scenes.Obj(name, null);
		Sphere(go, 0.4f, true);
		T item = go.AddComponent<T>();
		if (set != null) {
			set(item);
		}
		return go;
	}

	static GameObject CircleBullet(string name) {
		GameObject go = Scenes.Obj(name, null);
		go.AddComponent<CircleBullet>().lifeTime = 2f;
		Sphere(go, 0.2f, true);
		go.AddComponent<Rigidbody>();	// 벽 (Wall) 에 닿으면 사라진다
		return go;
	}

	static GameObject MiniBomb(string name) {
		GameObject go = Scenes.Obj(name, null);
		go.AddComponent<Rigidbody>();
		go.AddComponent<Animator>();
		Sphere(go, 1.5f, true).enabled = false;
		EnemyMiniBomb bomb = go.AddComponent<EnemyMiniBomb>();
		bomb.particle = Scenes.Add<ParticleSystem>("Particle", go);
		bomb.bombMesh = Scenes.Add<SkinnedMeshRenderer>("Bomb", go);
		bomb.bombTime = 1f;
		return go;
	}

	static Color Tint(string name) {
		switch (name) {
			case "Blue": return new Color(0.3f, 0.5f, 1f);
			case "Red": return new Color(1f, 0.3f, 0.3f);
			case "Green": return new Color(0.3f, 0.9f, 0.3f);
			case "Gray": return new Color(0.6f, 0.6f, 0.6f);
			case "Pupple": return new Color(0.7f, 0.3f, 0.9f);
			case "Yellow": return new Color(1f, 0.9f, 0.3f);
			case "Orange": return new Color(1f, 0.6f, 0.2f);
			default: return Color.white;
		}
	}

	// 적 하나 : 태그 Enemy, 캡슐 콜라이더, Rigidbody, Animator, 몸 메쉬
	static T NewEnemy<T>(string name, int health, float speed, float damage, int exp, Color color) where T : Enemy {
		GameObject go = Scenes.Obj(name, null, "Enemy");
		go.layer = EnemyLayer;
		go.AddComponent<CapsuleCollider>().center = new Vector3(0f, 1f, 0f);
		go.AddComponent<Rigidbody>();
		go.AddComponent<Animator>();
		T e = go.AddComponent<T>();
		e.meshRenderer = Scenes.Add<SkinnedMeshRenderer>("Body", go);
		e.startingHealth = health;
		e.speed = speed;
		e.damage = damage;
		e.exp = exp;
		e.color = color;
		e.attackDistance = 1.5f;
		e.targetDistance = 2f;
		e.cubeNum = 3;
		e.cubeValue = 1;
		return e;
	}

	// 한 종류의 적 (색마다 하나 : 이름 = 종류 + 색, 색이 뒤일수록 체력, 공격력, 경험치, 큐브가 많다)
	static void Enemies<T>(string kind, string[] tints, int health, float speed, float damage, int exp, Action<T, int> setup, int count = 6) where T : Enemy {
		for (int i = 0; i < tints.Length; i++) {
			string key = kind + tints[i];
			T e = NewEnemy<T>(key, health + health * i / 2, speed, damage + damage * i / 2, exp + exp * i / 2, Tint(tints[i]));
			e.cubeNum += i;
			e.cubeValue += i;
			setup(e, i);
			Pool(key.StartsWith("Robot") ? "r" + key.Substring(1) : "enemy" + key, e.gameObject, count);
		}
	}

	// 애니메이션 이벤트 대신 : Attack 이 켜져 있는 동안 되풀이
	static void Melee(Enemy e) {
		e.GetComponent<Animator>().AddEvent("Attack", "AttackTarget", 0.6f);
	}

	// 애니메이션 하나에 이벤트 둘 (켜진 뒤 time1, time2 초에 한 번씩)
	static void Events(Component c, string boolName, string message1, float time1, string message2, float time2) {
		Animator animator = c.GetComponent<Animator>();
		animator.AddEvent(boolName, message1, time1, true);
		if (message2 != null) {
			animator.AddEvent(boolName, message2, time2, true);
		}
	}

	static T NewBoss<T>(string name, int type, int health, int clearBonus) where T : Boss {
		GameObject go = Scenes.Obj(name, null, "Enemy");
		go.layer = EnemyLayer;
		CapsuleCollider body = go.AddComponent<CapsuleCollider>();
		body.center = new Vector3(0f, 1.5f, 0f);
		body.radius = 1.2f;
		body.height = 3f;
		go.AddComponent<Rigidbody>();
		go.AddComponent<Animator>();
		T boss = go.AddComponent<T>();
		boss.type = type;
		boss.startingHealth = health;
		boss.exp = 500;
		boss.clearBonus = clearBonus;
		return boss;
	}

	static void Chest(GameObject boss) {
		GameObject chest = At("ChestMuzzleBody", boss, 0f, 1f, 0f).gameObject;
		At("ChestMuzzle", chest, 0f, 0f, 1.2f);
		At("ChestTargetMuzzle", chest, 0f, 0f, 2.2f);
	}
}
