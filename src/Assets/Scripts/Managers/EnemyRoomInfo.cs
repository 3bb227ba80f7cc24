/*
 * Per-enemy slot whose dead flag lets a spawn pass skip that enemy.
 */
using UnityEngine;

public class EnemyRoomInfo {
	public bool dead;

	public EnemyRoomInfo() {
		dead = false;
	}
}
