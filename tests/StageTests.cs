using System.Linq;
using UnityEngine;
using Xunit;

// The stage world of scene main: map, moving, doors, level up, traps, minimap.
[Collection("Engine")]
public class StageTests
{
	static Transform Player { get { return GameObject.FindWithTag("Player").transform; } }

	static bool InRoom(Vector3 pos, int room)
	{
		Vector3 r = Play.Rooms.GetRoomPos(room);
		return pos.x >= r.x && pos.x <= r.x + 16f && pos.z <= r.z && pos.z >= r.z - 16f;
	}

	// through a door of the current room into a room that is not an event room
	static DoorCtrl GoThroughDoor(int from)
	{
		DoorCtrl door = Play.Rooms.GetRoomTransform(from).GetComponentsInChildren<DoorCtrl>()
			.OrderBy(d => Play.Rooms.IsEventRoom(d.NextRoom) ? 1 : 0).First();
		Play.Walk(door.transform.position, () => Play.Active("Message/Next"));
		Play.Tap("ActionButton");
		Play.Wait(2f);
		return door;
	}

	static GameObject[] EnemiesIn(int room)
	{
		return GameObject.FindGameObjectsWithTag("Enemy").Where(e => InRoom(e.transform.position, room)).ToArray();
	}

	[Fact]
	public void StageMapBuildsTwentyRoomsWithEventRoomsPlayerAndHud()
	{
		Play.Stage(1);
		Play.Wait(1.5f);

		GameObject[] rooms = GameObject.FindGameObjectsWithTag("Room");
		Assert.Equal(21, rooms.Length);		// 20 rooms and the boss room
		RoomManager roomManager = Play.Rooms;
		for (int i = 0; i < 20; i++)
		{
			Transform room = roomManager.GetRoomTransform(i);
			Assert.Equal(2, room.GetComponentsInChildren<Transform>().Count(t => t.name == "forest-wall"));
			Assert.Single(room.GetComponentsInChildren<Transform>(), t => t.name == "forest-ground");
			Assert.NotEmpty(room.GetComponentsInChildren<DoorCtrl>());
		}
		Assert.NotNull(roomManager.GetRoomTransform(roomManager.DoorToNext).GetComponentInChildren<DoorToNext>());
		Assert.NotNull(roomManager.GetRoomTransform(roomManager.StageKeyRoom).GetComponentInChildren<StageKey>());
		Assert.NotNull(roomManager.GetRoomTransform(roomManager.RampageRoom).GetComponentInChildren<RampageChest>());
		Assert.NotEmpty(roomManager.GetRoomTransform(0).GetComponentsInChildren<Trap_Prickle>());	// forest/1 layouts

		Assert.True(InRoom(Player.position, 0));
		Assert.Equal(roomManager.GetRoomPos(0) + new Vector3(7f, 3f, -9f), Camera.main.transform.position);
		Assert.Equal("Forest 2", Play.Text("StageNameLabel"));
		Assert.Equal("Forest 2/9", Play.Text("StageInfoLabel"));
		Assert.Equal("2", Play.Text("StagePlayTimeLabel"));	// counts from 1 at the start, every second
		Assert.Equal(21, GameObject.Find("MiniMapPanel").transform.childCount);	// player marker and 20 rooms
		Assert.True(GameObject.Find("StageBGM0").GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void JoystickMovesThePlayerAndReleaseStopsIt()
	{
		Play.Stage(1);
		Vector3 start = Player.position;

		Play.Press("UIJoystick", 50f, 0f);		// right on the screen : +x, -z in the world
		Play.Wait(1f);
		Vector3 moved = Player.position - start;
		Assert.True(moved.x > 1.5f && moved.z < -1.5f, moved.ToString());
		Assert.Equal(moved.x, -moved.z, 2);

		Play.Release("UIJoystick");
		Play.Wait(0.1f);
		Vector3 stopped = Player.position;
		Play.Wait(1f);
		Assert.Equal(stopped, Player.position);
	}

	[Fact]
	public void ActionButtonAtADoorTakesThePlayerToTheNextRoomWhoseEnemiesSpawn()
	{
		Play.Stage(1);
		DoorCtrl door = GoThroughDoor(0);
		int next = door.NextRoom;

		Assert.True(InRoom(Player.position, next));
		Assert.Equal(Play.Rooms.GetRoomPos(next) + new Vector3(7f, 3f, -9f), Camera.main.transform.position);
		Assert.False(Play.Active("Curtain") && GameObject.Find("Curtain").GetComponent<UISprite>().alpha > 0f);
		Play.Wait(5f, () => EnemiesIn(next).Length > 0);
		Assert.NotEmpty(EnemiesIn(next));

		// back to room 0 : the room left pauses, its enemies go back to the pool (also when the weapon circle closes on the way)
		DoorCtrl back = Play.Rooms.GetRoomTransform(next).GetComponentsInChildren<DoorCtrl>().First(d => d.NextRoom == 0);
		Play.Walk(back.transform.position, () => Play.Active("Message/Next"));
		Play.Tap("ActionButton");
		Play.Tap("WeaponCircleButton");
		Play.Tap("WeaponCircleConfirmButton");
		Play.Wait(2f);
		Assert.True(InRoom(Player.position, 0));
		Assert.Empty(EnemiesIn(next));
	}

	[Fact]
	public void KillingPastTheExpTableLevelsUpWithMoreHealth()
	{
		Play.Stage(1, () => PlayerPrefs.SetInt("Player Exp", 199));	// 200 for level 2
		GoThroughDoor(0);
		Play.Wait(30f, () => GlobalGameData.instance.TotalKilledEnemy > 0);

		Assert.Equal("2", Play.Text("LevelLabel"));
		Assert.Equal("120", Play.Text("HPLabel"));
		Assert.Equal(120, PlayerPrefs.GetInt("PlayerHP"));
		Assert.True(Play.Active("EventNotiPanel/LevelUp"));
		Assert.Equal(300, PlayerPrefs.GetInt("Player NextExp"));
		Assert.Equal(200 * PlayerPrefs.GetInt("Player Exp") / 300, GameObject.Find("ExpBar").GetComponent<UISprite>().width);
	}

	[Fact]
	public void SawBladeAndSpikeTrapHurtThePlayer()
	{
		Play.Stage(1);		// room 0 : a saw blade going along x and a spike trap
		Transform room = Play.Rooms.GetRoomTransform(0);
		Vector3 saw = room.GetComponentInChildren<SawBlade>().transform.position;
		Play.Walk(saw, () => (Player.position - saw).magnitude < 0.3f);
		Play.Wait(3f, () => Play.Text("HPLabel") != "100");
		Assert.Equal("90", Play.Text("HPLabel"));

		Vector3 spike = room.GetComponentInChildren<Trap_Prickle>().transform.position;
		Play.Walk(spike, () => (Player.position - spike).magnitude < 0.3f);
		Play.Wait(1f);
		Assert.Equal("75", Play.Text("HPLabel"));
	}

	[Fact]
	public void MinimapFollowsThePlayerMarksClearedRoomsAndHidesWithTheHudOrTheOption()
	{
		Play.Stage(1);
		Transform panel = GameObject.Find("MiniMapPanel").transform;
		Transform marker = panel.GetChild(0);
		Vector3 room0Marker = marker.localPosition;
		int next = GoThroughDoor(0).NextRoom;
		UISprite tile = panel.GetChild(next + 1).GetComponent<UISprite>();
		Assert.NotEqual(room0Marker, marker.localPosition);
		Assert.Equal(tile.transform.localPosition.x, marker.localPosition.x, 3);
		Assert.Equal(tile.transform.localPosition.y, marker.localPosition.y, 3);
		Play.Wait(15f, () => {			// the room's enemies killed as they come
			foreach (GameObject e in EnemiesIn(next)) e.GetComponent<IDamagable>().TakeHit(1000f, 0, e.transform.position, Vector3.zero);
			return tile.color != Color.white;
		});
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1f), tile.color);

		Play.Tap("GameMenuButton");			// the HUD hides, the minimap with it
		Assert.False(Play.Active("MiniMapPanel"));
		Play.Tap("MinimapButton");
		Play.Tap("CancelButton");
		Assert.False(Play.Active("MiniMapPanel"));
		Assert.Equal(0, PlayerPrefs.GetInt("option-enable-3"));

		Play.Tap("GameMenuButton");
		Play.Tap("MinimapButton");
		Play.Tap("CancelButton");
		Assert.True(Play.Active("MiniMapPanel"));
	}
}
