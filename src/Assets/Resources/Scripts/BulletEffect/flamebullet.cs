/*
 * Trigger that damages only colliders tagged Enemy that carry an IDamagable. SetDamage should be
 * called first to store the base damage and skill multiplier, and the crit rate set through
 * CriticalRate is passed to TakeHit.
 */
using UnityEngine;

public class flamebullet : MonoBehaviour
{
	private float damage;
	
	private int criticalRate;
	private float criticalDamage = 1.3f; // 30% critical damage
	
	public int CriticalRate
	{
		get { return criticalRate; }
		set { criticalRate = value; }
	}
	private float playerSkillPower;
	
	public float CriticalDamage
	{
		get{ return criticalDamage;}
		set{ criticalDamage =value;}
	}
	
	public void SetDamage(float damage, float playerSkillPower)
	{
		this.damage = damage;
		this.playerSkillPower = playerSkillPower;
	}
	private void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Enemy"))
		{
			OnHitObject(other);
		}
	}
	
	// Called when collided with something
	
	private void OnHitObject(Collider c)
	{
		float damage;
		IDamagable damagableObject = c.GetComponent<IDamagable>();
		
		if(damagableObject != null)
		{
			damage = this.damage;
			
			// Zero means no skill is active, so the base damage is used as is; for example, 10
			// with power 1.5 deals 15.
			if (playerSkillPower != 0)
			{
				damage *= playerSkillPower;
			}
			damagableObject.TakeHit(damage, criticalRate, c.transform.position, c.transform.forward);
		}
	}
}
