/*
 * A continuous flame weapon. While Shoot is called, the particle, flash and sound start once.
 * Every shotInterval milliseconds a separate flameBullet damage object is switched on for 0.1
 * seconds. Reset stops the effects, and the custom power and critical values are forwarded to that
 * object's script.
 */
using UnityEngine;

public class Flamethrower : Gun
{
	/// <summary>
	/// Given in milliseconds and converted to seconds in Shoot; for example, 100 gives 0.1 seconds.
	/// </summary>
	public float shotInterval = 100f;
	
	public ParticleSystem flame;
	public GameObject flameBullet;
	public GameObject flash;
	
	private flamebullet flameBulletScript;
	
	void Awake()
	{
		flame.Stop();
		flameBulletScript = flameBullet.GetComponent<flamebullet>();
		flash.SetActive(false);
	}
	
	public override void Shoot()
	{
		// The isStopped check makes the effects and sound start only on the first call of a burst,
		// not on every frame.
		if (flame.isStopped)
		{
			flame.Play();
			flash.SetActive(true);
			audioManager.PlayFlameThrower();
		}
		
		 if (Time.time > nextShotTime)
		 {
		 	nextShotTime = Time.time + shotInterval * 0.001f;
			flameBullet.SetActive(true);
			StartCoroutine("DisableBullet");
		}
	}
	
	private System.Collections.IEnumerator DisableBullet()
	{
		yield return new WaitForSeconds(0.1f);
		flameBullet.SetActive(false);
	}
	
	/// <summary>
	/// The isPlaying guard keeps the stop sound and Stop calls from running when the weapon is
	/// already idle.
	/// </summary>
	public override void Reset()
	{
		if (flame.isPlaying)
		{
			audioManager.StopFlameThrower();
			flame.Stop();
			flash.SetActive(false);
		}
	}
	
	public override void ApplyMainCustomPower()
	{
		flameBulletScript.SetDamage(mainWeaponPower, playerSkillPower);
	}
	
	public override void ApplyMainCustomCritical()
	{
		// The weapon's critical and the player's skill critical are added together.
		flameBulletScript.CriticalRate = mainWeaponCritical + playerSkillCritical;
	}
	
}
