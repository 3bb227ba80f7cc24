using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class StageRulesTests
{
	// Every shipped room layout loads through LoadRoomInfo: its objects are the prefabs named by objectName,
	// placed at the room position plus the saved offset, inside the 16x16 room.
	[Fact]
	public void RoomLayoutsPlaceNamedObjectsInsideTheRoom()
	{
		System.Environment.SetEnvironmentVariable("PLAYERPREFS", Path.GetTempFileName());
		Engine.Reset();
		new GameObject("pools").tag = "MemoryPoolManager";
		GameObject prickle = new GameObject("Trap_Prickle");
		prickle.AddComponent<Trap_Prickle>().objectName = "Trap_Prickle";
		GameObject saw = new GameObject("SawBlade");
		saw.AddComponent<SawBlade>().objectName = "SawBlade";
		Engine.Prefab(prickle);
		Engine.Prefab(saw);
		LoadRoomInfo loader = new GameObject("loader").AddComponent<LoadRoomInfo>();
		loader.objectPrefabs = new ObjectInfo[] { prickle.GetComponent<Trap_Prickle>(), saw.GetComponent<SawBlade>() };
		Vector3 roomPos = new Vector3(60f, 0f, 30f);

		for (int level = 1; level <= 2; level++)		// the pyramid and spaceship room files are the same as the forest's
		{
			loader.SetRoomListFromFile("forest", level);
			for (int n = 0; n < 10; n++)
			{
				Transform room = new GameObject("room").transform;
				room.position = roomPos;
				loader.LoadRoomObjects(room);
				Assert.True(room.childCount > 0, "forest/" + level);
				for (int i = 0; i < room.childCount; i++)
				{
					Transform child = room.GetChild(i);
					Assert.StartsWith(child.GetComponent<ObjectInfo>().objectName, child.name);
					Vector3 offset = child.position - roomPos;
					Assert.InRange(offset.x, 1f, 15f);
					Assert.InRange(offset.z, -15f, -1f);
				}
			}
		}
	}

	// the rooms farthest from the start (room 19 of 20, as RoomManager.InitEnemyProvider asks) can bring the highest enemy level
	[Fact]
	public void TheFarthestRoomsCanBringTheHighestEnemyLevel()
	{
		Play.Stage(1);
		RoomObject stage = Play.Rooms.roomObjects[1];
		var levels = new System.Collections.Generic.HashSet<int>();
		for (int i = 0; i < 200; i++) levels.Add(stage.enemy[stage.GetEnemy(19, 2)].level);
		Assert.Equal(new[] { 2, 3 }, levels.OrderBy(l => l));
	}
}
