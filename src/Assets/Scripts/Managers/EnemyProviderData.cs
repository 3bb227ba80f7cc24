/*
 * Describes one enemy group in a spawn pattern: the pool name to draw from, the member count, the
 * spacing between members and the delay before the next group.
 */
using UnityEngine;

public class EnemyProviderData {
	public string name;
	public int number;
	public float duration;

	public int level;
	public bool ignoreSpawn;
	public float nextEnemyTime;

	public EnemyProviderData() {
		name = string.Empty;
		number = 0;
		duration = 0.0f;
		level = 0;
		ignoreSpawn = false;
		nextEnemyTime = 0.0f;
	}

	public void SetData(string name, int number, float duration, int level) {
		this.name = name;
		this.number = number;
		this.duration = duration;
		this.level = level;
	}

	/// <summary>
	/// This overload also sets ignoreSpawn, so failed spawns for this group are skipped instead of
	/// retried.
	/// </summary>
	public void SetData(string name, int number, float duration, float nextEnemyTime) {
		this.name = name;
		this.number = number;
		this.duration = duration;
		this.nextEnemyTime = nextEnemyTime;
		this.ignoreSpawn = true;
	}
}
