/*
 * Drives a pooled archer that wanders in short random hops and shoots when the player is close or
 * by chance. After the fog-covered delay, FindDirection picks a point near the archer and restarts
 * MoveUpdate. MoveUpdate walks there and then either starts AttackPlayer or picks another point.
 * AttackPlayer only turns toward the player with the Attack flag set. WalkAgain stops it and
 * resumes wandering, and ShotArrow fires a pooled arrow from the muzzle.
 */
using UnityEngine;
using System.Collections;

public class EnemyArcher : Enemy
{
	Vector3 targetPos;

	public GameObject muzzle;		// The GameObject where the arrow is launched
	Transform muzzleTransform;		// Location of gameObject from where the arrow is launched
	public float attackableDist = 8;			// The distance in which the Enemy shoots the player
	public int attackRate = 30;					// The probability in % that the Enemy will shoot the Player after moving
	public float arrowSpeed = 10;				// spped

	// move to a specific position
	public override void Move(Vector3 pos, Quaternion rot, MemoryPool memoryPool, int index, EnemyRoomInfo[] enemyInfo, EnemyProvider enemyProvider)
	{
		myMemoryPool = memoryPool;

		this.enemyProvider = enemyProvider;
		this.index = index;
		
		// enemyInfo may be null, and in that case no room slot is marked.
		if (enemyInfo != null)
		{
			this.enemyInfo = enemyInfo;
			this.enemyInfo [index].dead = false;
		}

		Reset ();

		newEnergyBar = mpManager.EnemyEnergyBarPool.NewItem ();
		if (newEnergyBar != null)
		{
			energyBar = newEnergyBar.GetComponent<EnemyEnergyBar> ();
			energyBar.Move (myTransform.position, mpManager.EnemyEnergyBarPool, (float)health);
			newEnergyBar.SetActive (false);
		}

		muzzleTransform = muzzle.transform;
		myTransform.position = pos;

		if (newEnergyBar != null) energyBar.Move (myTransform.position);
		
		targetPos = playerTransform.position;
		
		meshRenderer.enabled = false;
		active = false;
		
		CreateParticle ();
		
		StartCoroutine ("DurationActive");
	}

	protected override void EnemyUpdate ()
	{
	}

	IEnumerator DurationActive ()
	{
		yield return new WaitForSeconds (duration);

		meshRenderer.enabled = true;
		active = true;

		FindDirection ();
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
	
	IEnumerator MoveUpdate ()
	{
		// accuDist sums the planned step lengths and ends the hop once it passes the starting
		// distance, e.g. 4 units at speed 2 with 0.02 s steps ends on the 101st step.
		float distance = Vector3.Distance (targetPos, myTransform.position);
		float accuDist = 0;
		animator.SetBool ("Attack", false);
		// A player already within attackableDist skips the hop and starts an attack at once.
		float playerDist = Vector3.Distance (playerTransform.position, myTransform.position);
		if (playerDist < attackableDist)
		{
			StartCoroutine ("AttackPlayer");
			yield break;
		}

		while (true)
		{
			nextPos = Vector3.MoveTowards (myTransform.position, targetPos, speed * Time.fixedDeltaTime);
			nextPos.y = myTransform.position.y;
			myRigidbody.MovePosition (nextPos);

			if (newEnergyBar != null) energyBar.Move (myTransform.position);

			LookTarget (targetPos);

			accuDist += speed * Time.fixedDeltaTime;
			if (accuDist > distance)
			{
				playerDist = Vector3.Distance (playerTransform.position, myTransform.position);
				if (playerDist < attackableDist)
				{
					StartCoroutine ("AttackPlayer");
				}
				else
				{
					// Integer Random.Range excludes the upper bound, giving 0 to 99, so attackRate
					// 30 attacks on 30 of the 100 values, which is 30%.
					int rate = Random.Range (0, 100);
					if (attackRate > rate)
					{
						StartCoroutine ("AttackPlayer");
					}
					else
					{
						FindDirection ();
					}
				}
				break;
			}
			yield return new WaitForFixedUpdate ();
		}
	}

	IEnumerator AttackPlayer ()
	{
		animator.SetBool ("Attack", true);
		while (true)
		{
			LookTarget (playerTransform.position);
			yield return new WaitForFixedUpdate ();
		}
	}
	
	void FindDirection ()
	{
		// The next point lies within 5 units on X and Z of the current position, at height 0.
		// Movement keeps the archer's own height anyway.
		float deltaX = Random.Range (-5.0f, 5.0f);
		float deltaZ = Random.Range (-5.0f, 5.0f);
		
		targetPos.x = myTransform.position.x + deltaX;
		targetPos.z = myTransform.position.z + deltaZ;
		targetPos.y = 0;

		// Stopping by name first keeps only one MoveUpdate running, since this is called from
		// inside MoveUpdate as well as from DurationActive and WalkAgain.
		StopCoroutine ("MoveUpdate");
		StartCoroutine ("MoveUpdate");
	}

	void LookTarget(Vector3 target)
	{
		Vector3 direction = target - myTransform.position;
		direction.y = 0;

		if (direction != Vector3.zero)
		{
			Quaternion rot = Quaternion.LookRotation (direction);
			
			if (invertForward)
			{
				rot *= Quaternion.Euler (Vector3.up * 180);
			}
			myTransform.rotation = Quaternion.Slerp (myTransform.rotation, rot, rotateSpeed * Time.fixedDeltaTime);
		}
	}
	
	public void WalkAgain ()
	{
		StopCoroutine ("AttackPlayer");
		
		FindDirection ();
	}
	
	public void ShotArrow ()
	{
		GameObject newArrow = mpManager.archerArrowPool.NewItem ();

		if (newArrow != null)
		{
			// Arrows are parented to the archer's parent, not the archer, so they do not follow
			// its later moves or turns.
			newArrow.transform.parent = myTransform.parent;
			ArcherArrow archerArrow = newArrow.GetComponent<ArcherArrow> ();
			archerArrow.Speed = arrowSpeed;
			archerArrow.Move (muzzleTransform.position, muzzleTransform.rotation, damage, mpManager.archerArrowPool);
            AudioManager.instance.PlayArcherAttack();
        }
	}
}
