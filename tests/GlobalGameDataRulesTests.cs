using System;
using System.IO;
using UnityEngine;
using Xunit;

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
