/*
 * Drives a pooled caster that keeps jumping between four zones of its room, turning toward the
 * player every physics step while active. Move stores the room origin and hides the enemy.
 * DurationActive then places it, shows the fog, waits duration and starts ChangeLoc. ChangeLoc
 * loops: it shoots one fireball per muzzle, waits 2 to 3 seconds by default and jumps to a new
 * random zone.
 */
using UnityEngine;
using System.Collections;

public class EnemyMagician : Enemy
{
	public GameObject leftBall;         //  Enemy health indicator object
	AreaPos[] targetArea;				//  Enemy has random location

	public Transform[] muzzles;			//  Enemy weapon location
	public Transform[] targetDirs;		// The direction the object will switch
	Vector3 roomPos;

	public float moveInterval = 2;			// Position change waiting time

	private void FixedUpdate()
	{
		if (active == false) { return; }

		EnemyUpdate();
	}

	protected override void EnemyInit()
	{
		// The four zones, offset from roomPos, form a 2 × 2 grid covering X 2.5 to 13.5 and Z -2.5
		// to -13.5.
		targetArea = new AreaPos[4];
		targetArea[0] = new AreaPos(new Vector3(2.5f, 0f, -2.5f), new Vector3(8f, 0f, -8f));
		targetArea[1] = new AreaPos(new Vector3(2.5f, 0f, -8f  ), new Vector3(8f, 0f, -13.5f));
		targetArea[2] = new AreaPos(new Vector3(8f  , 0f, -2.5f), new Vector3(13.5f, 0f, -8f));
		targetArea[3] = new AreaPos(new Vector3(8f  , 0f, -8f  ), new Vector3(13.5f, 0f, -13.5f));
	}

	protected override void EnemyUpdate()
	{
        // turn towards the player

		Vector3 targetDir = playerTransform.position - myTransform.position;
		targetDir.y = 0;

		// Time.deltaTime read inside FixedUpdate equals the fixed step, so the turn is at most
		// rotateSpeed radians per second. A zero magnitude limit keeps the facing vector's length.
		float stepRotation = rotateSpeed * Time.deltaTime;
		Vector3 lookDir = Vector3.RotateTowards(myTransform.forward, targetDir, stepRotation, 0);

		myTransform.rotation = Quaternion.LookRotation (lookDir);
	}

	public override void Move(Vector3 pos, Quaternion rot, MemoryPool memoryPool, int index, EnemyRoomInfo[] enemyInfo, EnemyProvider enemyProvider)
	{
		roomPos = pos;
		myMemoryPool = memoryPool;

		this.enemyProvider = enemyProvider;
		this.index = index;
		this.enemyInfo = enemyInfo;
		this.enemyInfo [index].dead = false;

		Reset ();

		newEnergyBar = mpManager.EnemyEnergyBarPool.NewItem ();
		if (newEnergyBar != null)
		{
			energyBar = newEnergyBar.GetComponent<EnemyEnergyBar> ();
			// The bar is placed at the old position here, and DurationActive moves it once a zone
			// is chosen.
			energyBar.Move (myTransform.position, mpManager.EnemyEnergyBarPool, (float)health);
			newEnergyBar.SetActive (false);
		}

		meshRenderer.enabled = false;
		active = false;

		StartCoroutine ("DurationActive");
	}

	IEnumerator DurationActive()
	{
		// Integer Random.Range(0, 4) picks zone 0 to 3. The position is set before the delay, so
		// the fog appears where the enemy will show.
		int posIndex = Random.Range (0, 4);
		myTransform.position = roomPos + targetArea[posIndex].GetRandomPos();

		if (newEnergyBar != null) energyBar.Move (myTransform.position);
		CreateParticle ();

		yield return new WaitForSeconds(duration);

		meshRenderer.enabled = true;
		active = true;

		StartCoroutine("ChangeLoc");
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

	void Shoot ()
	{
		for(int i = 0; i < muzzles.Length; ++i)
		{
			GameObject newFireball = mpManager.FireballPool.NewItem();

			if(newFireball != null)
			{
				newFireball.transform.parent = myTransform.parent;

				MagicianBall magicianBall = newFireball.GetComponent<MagicianBall>();
			
				magicianBall.Move(muzzles[i].transform.position, Quaternion.identity, mpManager.FireballPool);

				// Bullet's Damage setting
				magicianBall.Damage = damage;
                AudioManager.instance.PlayMagicianAttack();
            }
		}
	}

	IEnumerator ChangeLoc()
	{
		while (true)
		{
			Shoot ();

			// Float Random.Range includes both bounds, so with moveInterval 2 the wait between
			// casts is 2 to 3 seconds.
			float interval = Random.Range(moveInterval, moveInterval+1);
			yield return new WaitForSeconds(interval);

            int posIndex = Random.Range(0, 4);
			myTransform.position = roomPos + targetArea[posIndex].GetRandomPos();

			if (newEnergyBar != null) energyBar.Move (myTransform.position); 
		}
	}
}
