using UnityEngine;

public class LivingEntity : MonoBehaviour, IDamagable
{
	public int startingHealth;
	protected int health;
	protected bool dead;
	protected bool critical;

	protected virtual void Start()
	{
		health = startingHealth;
		dead = false;
	}

	// hit with a critical rate: the subclasses roll the critical hit
	public virtual void TakeHit(float damage, int critRate, Vector3 hitPoint, Vector3 hitDirection)
	{
		TakeHit(damage, hitPoint, hitDirection);
	}

	public virtual void TakeHit(float damage, Vector3 hitPoint, Vector3 hitDirection)
	{
		health -= (int)damage;

		if (health <= 0 && !dead)
		{
			dead = true;
		}
	}

	public bool isDead()
	{
		return dead;
	}
}
