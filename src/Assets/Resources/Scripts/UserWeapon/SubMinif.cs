using UnityEngine;
using System.Collections;

public class SubMinif : MonoBehaviour 
{
	public float power;														// 보조무기 공격력
	public int critical;													// 보조무기 치명타율
	public float lifeTime;													// 보조무기 유지시간
	
	public float shotInterval;												// 발사 속도
	public Transform projectileSpawn;										// 총알 발사 위치

	private MemoryPoolManager mpManager;									// 메모리 매니저
	private Transform myTransform;											// 미니팔콘 트렌스폼

	public float angleRange = 5.0f;											// 총알의 회전 범위
	
	private SubWeaponInfoManager subWeaponInfoManager;						// 서브웨폰 정보 매니저
	private SubWeaponData subWeaponData;									// 서브웨폰 정보 데이터(레벨별)
	private SubWeaponLevel subWeaponLevel;									// 서브웨폰 업그레이드 레벨
	
	public float duration = 1.5f;											// 지속 시간(파티클 만들기)
	private string myName = "minif";										// 자신의 이름(이름 검색시 사용)
	
	void Awake()
	{
		mpManager = GameObject.FindGameObjectWithTag("MemoryPoolManager").GetComponent<MemoryPoolManager>();
		myTransform = transform;
	}
	
	void Start()
	{  
		subWeaponInfoManager = GameObject.FindGameObjectWithTag("GameDataManager").GetComponent<SubWeaponInfoManager>();

		if(subWeaponInfoManager)
		{
			subWeaponData = subWeaponInfoManager.GetData(myName);
			subWeaponLevel = subWeaponInfoManager.GetLevel(myName);
		}
		
		gameObject.SetActive(false);
		
	}
	
	// 초기 설정 
	// 서브웨폰 업그레이드 무기 정보 초기 설정 부분 
	
	public void Move(int index)
	{ 
		// Level stats are read again on every spawn, so upgrades apply each time.
		SetWeaponData();
		// It must be activated here because Start switches the object off.
		gameObject.SetActive(true);
		StartCoroutine("Attack");
		StartCoroutine("KillMe");
		
	}
	
	// 파티클 효과
	
	private void CreateDeadParticle()
	{
		GameObject obj = mpManager.subDeadParticlePool.NewItem();
		
		
		if (obj != null)
		{
			FogParticle particle = obj.GetComponent<FogParticle>();
			particle.Move(myTransform.position, mpManager.subDeadParticlePool);
		}
	}

	
	// Upgrade level Weapon Info
	
	private void SetWeaponData()
	{
		int level = subWeaponLevel.GetLevel("power");
		power = subWeaponData.GetValue("power", level);
		
		level = subWeaponLevel.GetLevel("critical");
		critical = subWeaponData.GetValue("critical", level);
		
		level = subWeaponLevel.GetLevel("duration");
		lifeTime = subWeaponData.GetValue("duration", level);
	}
	
	// 미니 팔콘 소멸
	// 미니 팔콘의 자신의 lifetime 주기로 오브젝트풀에 넣어버린다.

	IEnumerator KillMe()
	{
		yield return new WaitForSeconds(lifeTime);
		
		StopCoroutine("Attack");
		CreateDeadParticle();
		// The object is only deactivated here, not returned to a pool.
		gameObject.SetActive(false);
	}
	
	// 미니 팔콘 공격 
	
	IEnumerator Attack()
	{
		while (true)
		{
			Shoot();
			// The coroutine fires once per shotInterval seconds, so no Time.time check is needed.
			yield return  new WaitForSeconds(shotInterval);
		}
	}
	
	// 미니 팔 슈팅 
	
	private void Shoot()
	{

		GameObject obj = mpManager.BulletPool.NewItem();
			
		if(obj != null)	   
		{
			Projectile bullet = obj.GetComponent<Projectile>();
				
			Quaternion originalRotate = projectileSpawn.rotation;
				
			// angleRange 에 따른 랜덤 총알 발사
			// angleRange * -1 ~ +angleRange 까지 랜덤하게 총알이 이동한다.

			float angle = Random.Range(-angleRange, angleRange);
			projectileSpawn.Rotate(Vector3.up, angle);
				
			// Bullets last 1.5 seconds and move at 30.
			bullet.Move(projectileSpawn.position, projectileSpawn.rotation, mpManager.BulletPool, 1.5f);
				
			bullet.SetSpeed(30.0f);
				
			bullet.SetCriticalRate(critical);
				
			// Damage is a random float from power to power + 5 inclusive.
			float damage = Random.Range(power, power + 5);
			bullet.SetDamage(damage);
			
			// The rotation is restored so each shot's spread starts from the same facing.
			projectileSpawn.rotation = originalRotate;
				
			AudioManager.instance.NormalGun();
				
		}
	}
}
