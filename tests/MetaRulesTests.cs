using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class JsonRulesTests
{
	[Fact]
	public void ReadGivesTheTypesTheCallersCastToAndWriteRoundTrips()
	{
		var d = Json.Read("{\"type\":2,\"power\":[10,12,15],\"totalNum\":\"3\",\"position\":[\"1.5f\",\"0f\",\"-2f\"]}");
		Assert.Equal(2, (int)d["type"]);
		Assert.Equal(new[] { 10, 12, 15 }, (int[])d["power"]);
		Assert.Equal("3", (string)d["totalNum"]);
		Assert.Equal(new[] { "1.5f", "0f", "-2f" }, (string[])d["position"]);

		var info = new Dictionary<string, object>();
		info.Add("position", new ArrayList { "1.5f", "0f", "-2f" });
		info.Add("rotation", new ArrayList { "0f", "0.7071f", "0f", "0.7071f" });
		info.Add("objectName", "SawBlade");
		string line = Json.Write(info);
		Assert.DoesNotContain("\n", line);

		var back = Json.Read(line);
		back.Add("direction", "Trueb");
		back = Json.Read(Json.Write(back));
		Assert.Equal(new[] { "0f", "0.7071f", "0f", "0.7071f" }, (string[])back["rotation"]);
		Assert.Equal("SawBlade", (string)back["objectName"]);
		Assert.Equal("Trueb", (string)back["direction"]);
	}
}

[Collection("Engine")]
public class GlobalGameDataRulesTests : IDisposable
{
	readonly string prefsFile = Path.GetTempFileName();

	public GlobalGameDataRulesTests()
	{
		File.WriteAllText(prefsFile, string.Empty);
		Environment.SetEnvironmentVariable("PLAYERPREFS", prefsFile);
		Engine.Reset();
	}

	public void Dispose()
	{
		File.Delete(prefsFile);
	}

	static GlobalGameData NewGlobalGameData()
	{
		return new GameObject("GlobalGameData").AddComponent<GlobalGameData>();
	}

	[Fact]
	public void ProgressSavedAtTheNextLevelIsLoadedBackAfterRestart()
	{
		GlobalGameData data = NewGlobalGameData();
		data.AddGCube(30, true);
		data.savedPlayerData.HP = 70;
		data.ToNextLevel();

		Engine.Reset();
		data = NewGlobalGameData();
		Assert.Same(data, GlobalGameData.instance);
		Assert.Equal(1, data.Stage);
		Assert.Equal(30, data.GCube);
		Assert.Equal(70, data.savedPlayerData.HP);
	}

	[Fact]
	public void ResetStartsAgainFromStageZeroAndKeepsTheCubes()
	{
		GlobalGameData data = NewGlobalGameData();
		data.AddMCube(500, true);
		data.ToNextLevel();
		data.ToNextLevel();
		data.FirstDead = false;
		data.Reset();
		Assert.Equal(0, data.Stage);
		Assert.True(data.FirstDead);

		Engine.Reset();
		data = NewGlobalGameData();
		Assert.Equal(0, data.Stage);
		Assert.Equal(500, data.MCube);
	}
}
