/*
 * Drives a pooled turret enemy that fires rounds of volleys after its fog-covered spawn delay.
 * Attack loops forever, and each round repeats a rotation step, one volley through Shoot and a
 * sound repeatCount times, then waits shotInterval. Shoot sends one blue bullet per muzzle toward
 * the matching targetMuzzle entry.
 */
using UnityEngine;
using System.Collections;

public class EnemyFourEyes : Enemy
{
	// Interval between the bullets of one round
	public float repeatInterval;
	//  Number of round attack
	public int repeatCount;
	//  Bullet launch position
	public Transform[] muzzle;
	// The direction of the bullet will go
	public Transform[] targetMuzzle;

	public float shotInterval = 2;			// attack interval
	public float bulletSpeed = 10;			// Bullet speed

	// Rotation body or not
	public bool rotateBody;

    // move to a specific postion
	public override void Move(Vector3 pos, Quaternion rot, MemoryPool memoryPool, int index, EnemyRoomInfo[] enemyInfo, EnemyProvider enemyProvider)
	{
		this.myMemoryPool = memoryPool;

		this.enemyProvider = enemyProvider;
		this.index = index;
		this.enemyInfo = enemyInfo;
		this.enemyInfo [index].dead = false;

		Reset ();

		newEnergyBar = mpManager.EnemyEnergyBarPool.NewItem ();
		if (newEnergyBar != null)
		{
			energyBar = newEnergyBar.GetComponent<EnemyEnergyBar> ();
			energyBar.Move (myTransform.position, mpManager.EnemyEnergyBarPool, (float)health);
			newEnergyBar.SetActive (false);
		}

		myTransform.position = pos;

		if (newEnergyBar != null) energyBar.Move (myTransform.position);

		meshRenderer.enabled = false;
		active = false;

		CreateParticle ();

		StartCoroutine ("DurationActive");
	}

	IEnumerator DurationActive ()
	{
		yield return new WaitForSeconds (duration);

		meshRenderer.enabled = true;
		active = true;

		StartCoroutine ("Attack");
		
		active = true;
	}
	
	void CreateParticle ()
	{
		GameObject newParticle = mpManager.FogParticlePool.NewItem ();
		if (newParticle != null)
		{
			FogParticle fogParticle = newParticle.GetComponent<FogParticle>();
			fogParticle.Move (myTransform.position, mpManager.FogParticlePool);
		}
	}
	
	protected override void EnemyUpdate ()
	{}
	
	IEnumerator Attack ()
	{
		while (true)
		{
			// With repeatCount 3, repeatInterval 0.2 and shotInterval 2, three volleys go 0.2 s
			// apart and a round lasts 2.6 s. With repeatCount 0 the loop only waits shotInterval.
			for (int count = 0; count < repeatCount; ++count)
			{
				RotateBody ();

				//  Bullet attack
				Shoot ();
                // The sound plays once per volley, even if the pool gave no bullets.
                AudioManager.instance.PlayTurretAttack();

                yield return new WaitForSeconds (repeatInterval);
			}
			yield return new WaitForSeconds (shotInterval);
		}
	}

	// From the MemoryPool && Muzzle position is set, the bullet is emitted
	void Shoot ()
	{
		// targetMuzzle is indexed by the same i, so it needs at least as many entries as muzzle.
		// Each bullet flies flat in the XZ plane, in the direction from its muzzle to its target
		// fixed at launch.
		for(int i = 0; i < muzzle.Length; ++i)
		{
			GameObject newBullet = mpManager.circleBulletBluePool.NewItem();

			if(newBullet != null)
			{
				newBullet.transform.parent = myTransform.parent;
				CircleBullet circleBullet = newBullet.GetComponent<CircleBullet>();
				circleBullet.Damage = damage;
				circleBullet.speed = bulletSpeed;

				// Bullet's Move function setting
				circleBullet.Move(targetMuzzle[i].position, muzzle[i].position, Quaternion.identity, mpManager.circleBulletBluePool);
			}
		}
	}

    // rotate to 90 degrees
	void RotateBody ()
	{
		if (rotateBody == false)
		{
			return;
		}

		// Each volley adds 90 degrees about Y, so four volleys make a full turn.
		Vector3 myRotation = myTransform.rotation.eulerAngles;
		myTransform.rotation = Quaternion.Euler (myRotation.x, myRotation.y + 90, myRotation.z);
	}
}
