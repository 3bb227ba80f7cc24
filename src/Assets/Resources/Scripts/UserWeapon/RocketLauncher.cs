/*
 * Rocket launcher that, once its cooldown has passed, takes one pooled rocket per muzzle, places
 * and launches it, and sets its crit rate, damage and range. For each rocket it plays the sound,
 * the backblast particle and a camera shake. It then ejects one pooled shell and flashes the
 * muzzle, even when no rocket could be taken from the pool.
 */
using UnityEngine;
using System.Collections;

/**
 * 로켓 발사기 클래스
 */
public class RocketLauncher : Gun 
{
	public GameObject rocketBackSpawn;				// 로켓 발사대 뒷부분 파티클 위치

	private CameraCtrl cameraCtrl;
	
	protected override void ChildStart()
	{
		cameraCtrl = Camera.main.GetComponent<CameraCtrl>();
	}
	
	public override void Shoot()
	{
		// Each shot pushes nextShotTime ahead by mainWeaponSpeed, so this is the delay between
		// shots.
		if (Time.time > nextShotTime) 
		{
			nextShotTime = Time.time + mainWeaponSpeed;

			// If the pool returns null, that muzzle fires nothing and gets no sound, backblast or
			// shake.
			for (int i = 0; i < muzzle.Length; i++) 
			{
				GameObject obj = mpManager.RocketBulletPool.NewItem();
				
				if (obj != null) 
				{
					Projectile bullet = obj.GetComponent<Projectile>();
					bullet.Move(muzzle[i].position, muzzle[i].rotation, mpManager.RocketBulletPool, 3);
					bullet.SetSpeed(muzzleVelocity);

					int critical = mainWeaponCritical + playerSkillCritical;
					float damage = mainWeaponPower;

					// 스킬 사용중이면..

					if (playerSkillPower != 0)
					{
						// The multiplier is only applied while a skill is active; for example,
						// power 20 with skill 2 deals 40.
						damage *= playerSkillPower;
					}
					bullet.SetCriticalRate(critical);
					bullet.SetDamage(damage);
					bullet.Range = 2.5f;
					audioManager.PlayRocketLauncher();	
					RocketBackParticleEffect();
					cameraCtrl.BombVibration();
				}
			}
			
			GameObject shellObject = mpManager.ShellPool.NewItem();
			
			if (shellObject != null) 
			{
				Shell shell = shellObject.GetComponent<Shell>();
				shell.Move(shellEjection.position, shellEjection.rotation);
			}
			
			muzzleflash.Activate();
		}
	}


	// 로켓이 나갈때 로켓 발사대 뒷 부분 파티클 생성.

	private void RocketBackParticleEffect()
	{
		GameObject backParticle = mpManager.RocketBackParticlePool.NewItem();
		
		if (backParticle == null)
			return;
		
		ParticleSystem particle = backParticle.GetComponent<ParticleSystem>();
		backParticle.transform.position = rocketBackSpawn.transform.position;
		
		if (particle != null)
		{
			particle.Play();
		}
		
		// The coroutine returns the pooled particle once a particle lifetime has passed.
		StartCoroutine("KillTheParticle", particle);  
	}


	// 파괴

	IEnumerator KillTheParticle(ParticleSystem particle)
	{
		yield return new WaitForSeconds(particle.startLifetime);
		mpManager.RocketBackParticlePool.RemoveItem(particle.gameObject); 
}
}
