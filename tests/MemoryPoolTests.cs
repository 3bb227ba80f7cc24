using System;
using System.IO;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class MemoryPoolTests
{
	static MemoryPool MakePool(int count)
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS", Path.GetTempFileName());
		Engine.Reset();
		GameObject prefab = Engine.Prefab(new GameObject("bullet"));
		MemoryPool pool = new MemoryPool();
		pool.Create(prefab, count);
		return pool;
	}

	[Fact]
	public void PoolRunsOutAfterCountItems()
	{
		MemoryPool pool = MakePool(2);
		Assert.NotNull(pool.NewItem());
		Assert.NotNull(pool.NewItem());
		Assert.Null(pool.NewItem());
	}
}
