/*
 * Drives a pooled blade enemy that alternates walking and running at the player. After the
 * fog-covered spawn delay it starts MoveUpdate and CheckForRunState. MoveUpdate chases until
 * within targetDist, sets the Attack flag and ends. CheckForRunState switches to run speed with
 * the trail shown after a random wait. WalkAgain restores walk speed, fades the trail and restarts
 * both coroutines; without it the enemy stays put after an attack.
 */
using UnityEngine;
using System.Collections;

public class EnemyAnubisBlade : Enemy
{
	public TrailRenderer trailRenderer;
	// The fading time
	public float fadeTime = 0.5f;
	// The Minimum time until we switch into run mode
	public float minWaitTime = 2.0f;
	// The Maximum time until we switch into run mode
	public float maxWaitTime = 4.0f;
	// The speed of the enemy in fight mode 
	public float runSpeed = 7.0f;
	// The speed of the enemy in chase mode 
	public float walkSpeed = 3.0f;
	// Attack distance
	public float targetDist = 1.0f;
	
    // move to a specific postion
	public override void Move(Vector3 pos, Quaternion rot, MemoryPool memoryPool, int index, EnemyRoomInfo[] enemyInfo, EnemyProvider enemyProvider)
	{
		myMemoryPool = memoryPool;

		this.enemyProvider = enemyProvider;
		this.index = index;
		this.enemyInfo = enemyInfo;
		this.enemyInfo[index].dead = false;

		Reset();
		
		newEnergyBar = mpManager.EnemyEnergyBarPool.NewItem();
		if (newEnergyBar != null)
		{
			energyBar = newEnergyBar.GetComponent<EnemyEnergyBar> ();
			energyBar.Move (myTransform.position, mpManager.EnemyEnergyBarPool, (float)health);
			newEnergyBar.SetActive (false);
		}

		// The trail stays hidden during the walk phase until CheckForRunState shows it.
		trailRenderer.gameObject.SetActive(false);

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
	IEnumerator CheckForRunState ()
	{
		// Random.Range with floats picks any value between the bounds, so with the defaults the
		// switch to running comes 2 to 4 seconds after this coroutine starts.
		float runTime = Random.Range (minWaitTime, maxWaitTime);
		yield return new WaitForSeconds (runTime);
		
		trailRenderer.time = 0.5f;
		trailRenderer.gameObject.SetActive (true);
		animator.SetBool ("Run", true);
		speed = runSpeed;
	}
	
	IEnumerator DisableTrail ()
	{
		// Starts at 0.5 to match the trail time set when running began, so the fade is continuous.
		// With fadeTime 0.5 the rate is 2 per second, and percent reaches 1 after about 0.25 s,
		// taking trail time from 0.5 down to 0.
		float percent = 0.5f;
		float fadeSpeed = 1.0f / fadeTime;
		while (percent < 1.0f)
		{
			percent += Time.deltaTime * fadeSpeed;
			trailRenderer.time = 1.0f - percent;
			yield return null;
		}
		
		trailRenderer.gameObject.SetActive (false);
	}
	
	IEnumerator MoveUpdate ()
	{
		while (true)
		{
			nextPos = Vector3.MoveTowards (myTransform.position, playerTransform.position, speed * Time.fixedDeltaTime);
			nextPos.y = myTransform.position.y;
			myRigidbody.MovePosition (nextPos);

			if (newEnergyBar != null) energyBar.Move (myTransform.position);
            
			LookTarget (playerTransform.position);

			float distance = Vector3.Distance (myTransform.position, playerTransform.position);
			if (distance < targetDist)
			{
				animator.SetBool ("Attack", true);
				// Chasing ends once in range, and movement stays stopped until WalkAgain starts
				// MoveUpdate again.
				yield break;
			}
			yield return new WaitForFixedUpdate ();
		}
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
			// Slerp covers rotateSpeed × fixedDeltaTime of the remaining turn each step, e.g. 5 ×
			// 0.02 = 10%. A zero direction is skipped because LookRotation needs a non-zero
			// vector.
			myTransform.rotation = Quaternion.Slerp (myTransform.rotation, rot, rotateSpeed * Time.fixedDeltaTime);
		}
	} 
	public void WalkAgain ()
	{
		speed = walkSpeed;
		animator.SetBool ("Attack", false);
		StartCoroutine ("DisableTrail");
		
		StartCoroutine ("CheckForRunState");
		StartCoroutine ("MoveUpdate");
	}
}
