/*
 * Base weapon that fires pooled projectiles. InitStart must run before Shoot. It finds the pool,
 * audio and muzzle flash, and reads the player skill and main weapon upgrade levels from the
 * GameDataManager object into power, critical and speed values. It then calls ChildStart for
 * subclasses. Shoot turns those values into each projectile's damage and critical rate, and spaces
 * shots by the speed value.
 */
using UnityEngine;

public class Gun : MonoBehaviour
{
	/* 플레이어 skill로 인해 변화되는 무기 스펙 */
	protected float playerSkillPower;
	protected int playerSkillCritical;

	/* 무기 업그레이드로 인해 변화되는 스펙 */
	protected float mainWeaponPower;
	protected int mainWeaponCritical;
	protected float mainWeaponSpeed;
	public string myName;
	public Transform[] muzzle;
	public float muzzleVelocity = 35;
	public int index;
	public Vector2[] skillValue;
	public Transform shellEjection;
	protected MuzzleFlash muzzleflash;
	private GameObject mpManagerObject;
	protected MemoryPoolManager mpManager;
	protected AudioManager audioManager;
	protected float nextShotTime;

	PlayerSkillInfoManager playerSkillInfoManager;
	PlayerSkillData playerSkillData;
	PlayerSkillLevel playerSkillLevel;

	MainWeaponInfoManager mainWeaponInfoManager; 
	MainWeaponData mainWeaponData;
	MainWeaponLevel mainWeaponLevel;

	public void InitAwake()
	{
	}
	
	public void InitStart()
	{
		mpManagerObject = GameObject.FindGameObjectWithTag("MemoryPoolManager");		
		mpManager = mpManagerObject.GetComponent<MemoryPoolManager>();
		audioManager = AudioManager.instance;
		muzzleflash = gameObject.GetComponent<MuzzleFlash>();
		
		/* PlayerSkillInfo 반영 */
		playerSkillInfoManager = GameObject.FindGameObjectWithTag("GameDataManager").GetComponent<PlayerSkillInfoManager>();
		
		if(playerSkillInfoManager)
		{
			playerSkillData = playerSkillInfoManager.GetData(0);
			playerSkillLevel = playerSkillInfoManager.GetLevel(0);
			
			ApplyPlayerSkillPower();
			ApplyPlayerSkillCritical();
		}

		/* MainWeaponInfo 반영 */
		mainWeaponInfoManager = GameObject.FindGameObjectWithTag("GameDataManager").GetComponent<MainWeaponInfoManager>();

		if(mainWeaponInfoManager)
		{
			mainWeaponData = mainWeaponInfoManager.GetData(myName);
			mainWeaponLevel = mainWeaponInfoManager.GetLevel(myName);
			
			ApplyMainWeaponPower();
			ApplyMainWeaponCritical();
			ApplyMainWeaponSpeed();

			// Lifts the handgun's power, critical and speed levels to at least 3, re-applying each
			// raised one so its value matches the new level.
			if(myName.Equals("handgun"))
			{
				int powerLevel = mainWeaponLevel.GetLevel("power");
				int criticalLevel = mainWeaponLevel.GetLevel("critical");
				int speedLevel = mainWeaponLevel.GetLevel("speed");

				if(powerLevel < 3) 
				{
					mainWeaponLevel.Power = 3;
					ApplyMainWeaponPower();
				}

				if(criticalLevel < 3)
				{
					mainWeaponLevel.Critical = 3;
					ApplyMainWeaponCritical();
				}

				if(speedLevel < 3)
				{
					mainWeaponLevel.Speed = 3;
					ApplyMainWeaponSpeed();
				}
			}
		}

		ChildStart();
	}
	
	protected virtual void ChildStart()
	{
	}
	
	public virtual void InitSkillValue(Vector2[] skillValue)
	{
		this.skillValue = skillValue;
	}
	
	public virtual void Shoot()
	{
		// nextShotTime spaces shots by mainWeaponSpeed seconds; with a speed of 0, a shot fires on
		// any frame where time has moved past the last shot.
		if(Time.time > nextShotTime)
		{
			nextShotTime = Time.time + mainWeaponSpeed;
			
			for (int i = 0; i < muzzle.Length; ++i)
			{
				// One projectile per muzzle. When the pool returns null, that muzzle is skipped,
				// and the sound plays once per projectile actually fired.
				GameObject bullet = mpManager.BulletPool.NewItem();
				if (bullet != null)
				{
					Projectile proj = bullet.GetComponent<Projectile>();
					proj.Move(muzzle[i].position, muzzle[i].rotation, mpManager.BulletPool, 3f); 
					proj.SetSpeed(muzzleVelocity);
					
					int criticalRate = mainWeaponCritical + playerSkillCritical;

					float damage;

					// playerSkillPower stays 0 when no skill manager was found, so the upgrade
					// power is used alone; otherwise it acts as a multiplier, e.g. 20 power times
					// 1.2 gives 24.
					if(playerSkillPower != 0)
					{
						damage = mainWeaponPower * playerSkillPower;
					}
					else
					{
						damage = mainWeaponPower;
					}
						
					proj.SetCriticalRate(criticalRate);
					proj.SetDamage(damage);
					audioManager.NormalGun();
				}
			}
			
			// The shell and the flash happen once per shot, not once per muzzle.
			GameObject shell = mpManager.ShellPool.NewItem();
			if (shell != null)
			{
				Shell shellScript = shell.GetComponent<Shell>();
				shellScript.Move(shellEjection.position, shellEjection.rotation);
			}
			
			muzzleflash.Activate();
		}
	}
	
	public virtual void Reset()
	{
	}
	
	/* 플레이어의 스킬 및 무기 공업화 시스템으로 변경된 데이터 반영 */
	public void ApplyPlayerSkillPower()
	{
		int level = playerSkillLevel.GetLevel("power");
		// The table holds tenths: a value of 12 becomes a 1.2 multiplier.
		playerSkillPower = (float)playerSkillData.GetValue("power",level) / 10.0f;
	}
	
	public void ApplyPlayerSkillCritical()
	{
		int level = playerSkillLevel.GetLevel ("critical");
		playerSkillCritical = playerSkillData.GetValue("critical",level);
	}

	public void ApplyMainWeaponPower()
	{
		int level = mainWeaponLevel.GetLevel ("power");
		// The subclass hook runs after the base value is set, so an override can adjust
		// mainWeaponPower.
		mainWeaponPower = mainWeaponData.GetValue("power",level);

		ApplyMainCustomPower();
	}

	public void ApplyMainWeaponCritical()
	{
		int level = mainWeaponLevel.GetLevel("critical");
		mainWeaponCritical = mainWeaponData.GetValue("critical",level);

		ApplyMainCustomCritical();
	}

	public void ApplyMainWeaponSpeed()
	{
		// These two return before the speed is read, keeping whatever mainWeaponSpeed already
		// holds, which is 0 unless set elsewhere.
		if (myName == "flamethrower" || myName == "lasergun") 
						return;

		int level = mainWeaponLevel.GetLevel ("speed");
		// The table holds hundredths of a second: 25 gives 0.25 seconds between shots.
		mainWeaponSpeed = mainWeaponData.GetValue("speed",level) / 100.0f;
	}

	public virtual void ApplyMainCustomPower()
	{
	}

	public virtual void ApplyMainCustomCritical()
	{
	}
}
