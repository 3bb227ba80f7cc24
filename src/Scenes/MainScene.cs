using UnityEngine;

// 게임 씬 (스테이지) : 부분마다 파일이 나뉜다
public static partial class MainScene {
	// 여러 부분이 함께 쓰는 오브젝트
	static GameObject uiRoot;
	static GameObject hud;
	static GameObject gameManagerObject;
	static GameManager gameManager;
	static GameUIManager gameUIManager;
	static MemoryPoolManager pools;
	static GameObject player;
	const int PlayerLayer = 8, EnemyLayer = 9, WallLayer = 10;	// 총알 colliderMask : 적 총알 = Player|Wall, 플레이어 총알/레이저 = Enemy|Wall (문, 함정, 아이템은 0)
	static ShopGetCubePanel getCubePanel;	// StagePanels : 큐브 획득 창 (보너스, 램페이지, 광고 보상)

	public static void Build() {
		Scenes.Persistent();
		uiRoot = Scenes.UIRoot();
		hud = Scenes.Obj("HUD", uiRoot);
		Pools();		// MainScene.Pools.cs : MemoryPoolManager, pooled prefabs, bosses
		World();		// MainScene.World.cs : GameManager object, rooms, player, camera, HUD
		WeaponPanels();	// MainScene.Weapons.cs : weapon circle, dash and sub-weapon buttons
		StagePanels();	// MainScene.StagePanels.cs : resurrection, stage clear, boss bar, portals, tutorial
		ShopPanels();	// MainScene.Shop.cs : menu, upgrade, shop, purchase, ads, testers
	}

	static partial void Pools();
	static partial void World();
	static partial void WeaponPanels();
	static partial void StagePanels();
	static partial void ShopPanels();
}
