/*
 * Drives one pooled melee enemy. Move places it, marks its room slot alive, hides it behind a fog
 * effect and, after duration seconds, shows it and starts two coroutines. MoveUpdate steps it
 * toward the player every physics step, while CheckForRunState polls the distance and raises its
 * speed once the player is far enough away. AfterAttackTarget starts that poll again after an
 * attack. The coroutines share speed, which is set to the walk, run or attack value.
 */
using UnityEngine;
using System.Collections;

public class EnemyAnubis : Enemy
{
	// The Minimum distance the Enemy is active when player is near
	public float runDistance = 5.0f;
	// The speed of the enemy in fight mode 
	public float runSpeed = 7.0f;
	// The speed of the enemy in chase mode 
	public float walkSpeed = 3.0f;
	
	// move to a specific postion
    public override void Move(Vector3 pos, Quaternion rot, MemoryPool memoryPool, int index, EnemyRoomInfo[] enemyInfo, EnemyProvider enemyProvider)
	{
		myMemoryPool = memoryPool;

		this.enemyProvider = enemyProvider;
		this.index = index;
		this.enemyInfo = enemyInfo;
		this.enemyInfo[index].dead = false;

		Reset();
		
		// The bar is placed once at the old position with the current health as its full value and
		// hidden, then moved again after the enemy is placed.
		newEnergyBar = mpManager.EnemyEnergyBarPool.NewItem();
		if (newEnergyBar != null)
		{
			energyBar = newEnergyBar.GetComponent<EnemyEnergyBar> ();
			energyBar.Move (myTransform.position, mpManager.EnemyEnergyBarPool, (float)health);
			newEnergyBar.SetActive (false);
		}
		
		originSpeed = walkSpeed;
		speed = walkSpeed;
		
		myTransform.position = pos;
		if (newEnergyBar != null) energyBar.Move (myTransform.position);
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
		
		StartCoroutine ("CheckForRunState");
		StartCoroutine ("MoveUpdate");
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

    // switch from chase to battle mode
    IEnumerator CheckForRunState()
	{
		while (true)
		{
			float distance = Vector3.Distance (myTransform.position, playerTransform.position);
			// Running starts when the player is farther than runDistance, not nearer. With 5 and a
			// player 6 units away, speed becomes runSpeed and this coroutine ends.
			if (distance > runDistance)
			{
				speed = runSpeed;
				animator.SetBool ("Run", true);
				yield break;
			}
			
			yield return new WaitForSeconds (0.5f);
		}
	}
	
	IEnumerator MoveUpdate ()
	{
		while (true)
		{
			// Step length is speed times the physics step, e.g. 3 × 0.02 = 0.06 units. Y is kept,
			// so the enemy never climbs toward the player's height.
			nextPos = Vector3.MoveTowards (myTransform.position, playerTransform.position, speed * Time.fixedDeltaTime);
			nextPos.y = myTransform.position.y;
			myRigidbody.MovePosition (nextPos);

			if (newEnergyBar != null) energyBar.Move (myTransform.position);
            
            LookTarget(playerTransform.position);

			float distance = Vector3.Distance(myTransform.position, playerTransform.position);
			if (distance < attackDistance)
			{
				speed = speedWhenAttack;
				animator.SetBool("Attack", true);
			}
			yield return new WaitForFixedUpdate ();
		}
	}

	public override void AfterAttackTarget ()
	{
		StartCoroutine ("CheckForRunState");
	}
	
	void LookTarget (Vector3 target)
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
}
