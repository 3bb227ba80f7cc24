/*
 * A shotgun form of Gun. One shot fires one pooled projectile from each muzzle, optionally spread
 * by a random turn, then ejects one shell and shows the muzzle flash.
 */
using UnityEngine;

public class ShotGun : Gun {
	public float angleRange = 10.0f;
	public bool randomShot;
	private float randomAngle;
	Quaternion originRotate;

	public override void Shoot ()
	{
		if(Time.time > nextShotTime)
		{
			// Example: a mainWeaponSpeed of 0.5 allows at most two volleys per second.
			nextShotTime = Time.time + mainWeaponSpeed;
			for (int i = 0; i < muzzle.Length; i++) {
				GameObject bullet = mpManager.BulletPool.NewItem ();
				if (bullet != null) {
					Projectile projectile = bullet.GetComponent<Projectile> ();

					if (randomShot) {
						// The muzzle is turned about its local up axis by an angle between
						// -angleRange and angleRange. It is restored after firing so the spread
						// does not build up from shot to shot.
						originRotate = muzzle [i].rotation;
						randomAngle = Random.Range (-angleRange, angleRange);
						muzzle [i].Rotate (Vector3.up, randomAngle);
					}

                    projectile.Move(muzzle[i].position, muzzle[i].rotation, mpManager.BulletPool, 0.2f);
					projectile.SetSpeed (muzzleVelocity);
					int critical = mainWeaponCritical + playerSkillCritical;
					float power = mainWeaponPower;
					// A playerSkillPower of 0 means no multiplier. Example: power 10 with skill
					// 1.5 gives 15.
					if(playerSkillPower != 0)
					{
						power *= playerSkillPower;
					}
					projectile.SetCriticalRate (critical);
					projectile.SetDamage (power);
					audioManager.ShotGun();

					if (randomShot) {
						muzzle [i].rotation = originRotate;
					}

				}
			}
			
			// One shell is ejected per volley whatever the number of muzzles, and a null item is
			// skipped.
			GameObject shellObject = mpManager.ShellPool.NewItem ();
			if(shellObject != null)
			{
				Shell shell = shellObject.GetComponent<Shell>();
				
				shell.Move (shellEjection.position, shellEjection.rotation);
			}
			muzzleflash.Activate ();
		}     
	}
	
}
