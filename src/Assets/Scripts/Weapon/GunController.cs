/*
 * Gathers the Gun components under the child named "Guns" and forwards setup, firing and stat
 * refreshes to them. InitAwake must run before InitStart, which initialises every gun and fills
 * the name-to-index map used by ApplyMainWeaponData. After EquipGun, only the chosen gun's object
 * is active.
 */
using System.Collections.Generic;
using UnityEngine;

public class GunController : MonoBehaviour
{
	public Transform weaponHold;
	
	private Gun[] guns;
	private Gun equippedGun;
	
	/// <summary>
	/// Maps gun names to positions in guns, so the children must be found in exactly this order.
	/// </summary>
	private Dictionary<string, int> weaponType = new Dictionary<string, int>();

	private int currentGun = 0;
	
	public void InitAwake()
	{
		Transform gunHolder = transform.FindChild("Guns");
		guns = gunHolder.GetComponentsInChildren<Gun>();
		
		for(int i = 0; i < guns.Length; ++i)
		{
			guns[i].InitAwake();
		}
	}
	
	public void InitStart()
	{
		for (int i = 0; i < guns.Length; ++i)
		{
			guns[i].InitStart();	
		}
		
		InitGuns();
	}
	
	public void InitGuns()
	{
		// Dictionary.Add throws on a duplicate key, so InitGuns, and with it InitStart, can run
		// only once per component.
		weaponType.Add("handgun", 0);
		weaponType.Add ("shotgun", 1);
		weaponType.Add ("autorifle", 2);
		weaponType.Add ("flamethrower", 3);
		weaponType.Add ("lasergun" ,4);
		weaponType.Add ("rocketlauncher", 5);
    }
	
	public void EquipGun(int index)
	{
		// Out-of-range indices leave the current gun and the active objects unchanged.
		if (index < 0 || index >= guns.Length)
		{
			return;	
		}
		
		currentGun = index;
		equippedGun = guns [index];

		//Picking 오브젝트로 인한 무기 표현 사라지는 버그를 위해 조건문으로 구분해야함.

		for(int i = 0; i < guns.Length; i++) {
			if(i == index) 
				guns[i].gameObject.SetActive(true);
			else
				guns[i].gameObject.SetActive(false);
		}
	}
	
	public void HideGuns()
	{
		for (int i = 0; i < guns.Length; ++i)
		{
			guns[i].gameObject.SetActive(false);
		}
	}
	
	public void Shoot()
	{
		if (equippedGun != null) 
		{
			equippedGun.Shoot ();
		}
	}
	
	public void Reset()
	{
		if (equippedGun != null)
		{
			equippedGun.Reset();	
		}
	}
	
	public Gun GetCurrentGun()
	{
		return equippedGun;
	}
	
	/// <summary>
	/// Returns the slot in guns, while CurrentGunIndex returns the equipped gun's own index field
	/// and throws when nothing is equipped.
	/// </summary>
	public int GetEquippedGun()
	{
		return currentGun;
	}

	public void UpdateGunStat(int gunIndex, int skillIndex, Vector2 skillValue)
	{
		guns[gunIndex].skillValue[skillIndex] = skillValue;
	}
	
	public int CurrentGunIndex()
	{
		return equippedGun.index;
	}
	
	public void InitSkillValue(int gunIndex, Vector2[] skillValue)
	{
		 guns[gunIndex].skillValue = skillValue;
	}

	public void ApplyPlayerSkillPower()
	{
		for(int i = 0; i < guns.Length; ++i)
		{
			guns[i].ApplyPlayerSkillPower();
		}
	}
	
	public void ApplyPlayerSkillCritical()
	{
		for(int i = 0; i < guns.Length; ++i)
		{
			guns[i].ApplyPlayerSkillCritical();
		}
	}
	
	public void ApplyMainWeaponData(string gunType, string type)
	{
		// An unknown gun name throws KeyNotFoundException, while an unknown stat type does
		// nothing.
		int gun = weaponType[gunType];

		switch(type)
		{
			case "power":
				guns[gun].ApplyMainWeaponPower();
				break;
			case "critical":
				guns[gun].ApplyMainWeaponCritical();
				break;
			case "speed":
				guns[gun].ApplyMainWeaponSpeed();
				break;
		}
	}
}
