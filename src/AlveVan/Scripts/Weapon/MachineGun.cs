/*
 * Fires one volley per mainWeaponSpeed seconds. Each muzzle gets a pooled bullet turned by a
 * random yaw within ±angleRange. The bullet carries the combined critical and skill-scaled power.
 * Each volley also ejects one shell and flashes the muzzle.
 */
using UnityEngine;

public class MachineGun : Gun
{
	public float angleRange = 2f;
	
	private float randomAngle;
	private Quaternion originRotate;
	
	public override void Shoot()
    {
		if (Time.time > nextShotTime)
		{
			// Unlike the millisecond intervals of the other guns, mainWeaponSpeed is added
			// directly as seconds.
			nextShotTime = Time.time + mainWeaponSpeed;
			
			for (int i=0; i<muzzle.Length; i++)
			{
				GameObject bulletObject = mpManager.MachineBulletPool.NewItem();
				if (bulletObject != null)
				{
					Projectile bullet = bulletObject.GetComponent<Projectile>();
					
					//set bullet direction
					originRotate = muzzle[i].rotation;
					randomAngle = Random.Range(-angleRange, angleRange);
					// The muzzle is turned in place to aim the bullet, and the saved rotation is
					// restored below. Without that restore, the spread would build up from shot to
					// shot.
					muzzle[i].Rotate(Vector3.up, randomAngle);
					bullet.Move(muzzle[i].position, muzzle[i].rotation, mpManager.MachineBulletPool, 3.0f);
										
					bullet.SetSpeed(muzzleVelocity);
										
					//set weapon property
					int newCritical = mainWeaponCritical + playerSkillCritical;
					float newPower = mainWeaponPower;
					
					// A skill power of 0 leaves the base power unchanged instead of cancelling it.
					if (playerSkillPower != 0)
					{
						newPower *= playerSkillPower;	
					}
					
					bullet.SetCriticalRate(newCritical);
					bullet.SetDamage(newPower);
					audioManager.MachineGun();
					
					muzzle[i].rotation = originRotate;
				}
			}		
			
			// The shell is ejected once per volley, even if no bullet could be taken from the
			// pool.
			GameObject shellObject = mpManager.ShellPool.NewItem();
			if (shellObject != null)
			{
				Shell shell = shellObject.GetComponent<Shell>();
				shell.Move(shellEjection.position, shellEjection.rotation);	
			}
			
			muzzleflash.Activate();
		}
    }
	
}
