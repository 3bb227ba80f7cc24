/*
 * A rocket projectile that spawns a pooled damage ring at the point of impact. The ring gets the
 * rocket's damage, range and critical rate. The rocket itself always goes back to its pool.
 */
using UnityEngine;

public class RocketBullet : Projectile
{
	void Start()
	{
	}
	
	public override void OnHitObject (Collider c, Vector3 hitPoint)
	{
		GameObject item = mpManager.RocketBulletRingPool.NewItem();
		if (item != null)
		{
			RocketBulletRing dmgRange = item.GetComponent<RocketBulletRing>();
			dmgRange.Move(hitPoint, mpManager.RocketBulletRingPool);
			dmgRange.Damage = damage;
			dmgRange.Range = Range;
			dmgRange.CritRate = criticalRate;
            AudioManager.instance.PlayRocketBullet();
		}
		
		// The rocket is removed even when the ring pool has no free item.
		memoryPool.RemoveItem(gameObject);
	}
}
