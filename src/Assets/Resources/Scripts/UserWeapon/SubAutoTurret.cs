/*
 * Pooled auto turret that rises from the ground, then searches for enemies and fires pooled
 * projectiles until its lifetime ends. Start reads the upgrade tables and deactivates the object,
 * and Move must come after that, since SetWeaponData and KillMe rely on the data and the pool set
 * there. DurationActive shows the meshes halfway through the rise, then starts KillMe and
 * TargetAttack together, so the lifetime counts from the end of the rise. TargetAttack cycles
 * through aiming, a timed burst and a wait, while Shoot throttles bullets by shotInterval.
 */
using UnityEngine;
using System.Collections;

public class SubAutoTurret : MonoBehaviour, IObjectControl
{
	public float power;														// 보조무기 공격력
	private int critical;													// 보조무기 치명타율
	public float lifeTime;													// 보조무기 유지시간

	public float bulletTime;												// 총알 발사 시간
	public float searchTime;												// 검색 시간
	public float prepareTime;												// 준비시간

	public float rotateSpeed;												// 무기 회전 속도 
	public float shotInterval;												// 발사 속도

	public GameObject turretHead;											// 터렛 머리 부분
	public Transform projectileSpawn;										// 총알 발사 위치
	
	private Transform myTransform;											// 자신(터렛 몸체) 트렌스폼 
	private MemoryPool memoryPool;											// 메모리풀 => 완료시 자신을 메모리풀에 넣어준다.
	private float nextShotTime;

	private float range = 16; 												// 발견 범위 

	private GameObject mpManagerObject;										// mp 오브젝트
	private MemoryPoolManager mpManager;									// mp 매니저
	
	private SubWeaponInfoManager subWeaponInfoManager;						// 서브웨폰 정보 매니저
	private SubWeaponData subWeaponData;									// 서브웨폰 정보 데이터(레벨별)
	private SubWeaponLevel subWeaponLevel;									// 서브웨폰 업그레이드 레벨
	
	private RoomManager roomManager;
	
	public SkinnedMeshRenderer meshRendererHead;
	public SkinnedMeshRenderer meshRendererBody;
	public float duration = 1.5f;											// 지속시간, 땅에서 올라오는 시간
	
	/// <summary>
	/// Key used to look up this weapon's data and upgrade levels in SubWeaponInfoManager.
	/// </summary>
	private string myName = "turret";										// 자신의 이름
	
	void Awake()
	{
		myTransform = transform;
		mpManagerObject = GameObject.FindGameObjectWithTag("MemoryPoolManager");
		mpManager = mpManagerObject.GetComponent<MemoryPoolManager>();
		roomManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<RoomManager>();
		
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
	
	/// <summary>
	/// Parents the turret to the current room's object, hides both meshes for the rise, and starts
	/// the rise sequence.
	/// </summary>
	public void Move(Vector3 pos, MemoryPool memoryPool)
	{
		myTransform.parent = roomManager.GetCurrRoomObj().transform;
		myTransform.position = pos;
		
		this.memoryPool = memoryPool; 
		
		SetWeaponData();
		
		meshRendererHead.enabled = false;
		meshRendererBody.enabled = false;
		
		CreateParticle();
		StartCoroutine("DurationActive");
		
	}
	
	// 지속시간
	
	IEnumerator DurationActive()
	{
		// With the default duration of 1.5, the meshes appear after 0.75 s and attacking begins
		// after 1.5 s.
		yield return new WaitForSeconds(duration / 2);

		meshRendererHead.enabled = true;
		meshRendererBody.enabled = true;

		yield return new WaitForSeconds(duration / 2);
		
		StartCoroutine("KillMe", lifeTime);
		StartCoroutine("TargetAttack");
	}
	
	// 파티클 효과

	private void CreateParticle()
	{
		GameObject obj = mpManager.subCreateParticlePool.NewItem();
		
		if(obj != null)
		{
			FogParticle particle = obj.GetComponent<FogParticle>();
			particle.Move(myTransform.position + new Vector3(0, 0.5f, 0), mpManager.subCreateParticlePool);
		}
	}
	
	// 파티클 효과
	
	private void CreateDeadParticle()
	{
		GameObject obj = mpManager.subDeadParticlePool.NewItem();
		
		if(obj != null)
		{
			FogParticle particle = obj.GetComponent<FogParticle>();
			particle.Move(myTransform.position + new Vector3(0, 0.3f, 0), mpManager.subDeadParticlePool);
		}
	}
	
	// 서브 웨폰 업그레이드 정보값 세팅 

	private void SetWeaponData()
	{
		// Each stat reads its own upgrade level, then the value for that level; the burst stat
		// sets how long each firing phase lasts.
		int level = subWeaponLevel.GetLevel("power");
		power = subWeaponData.GetValue("power", level);
		
		level = subWeaponLevel.GetLevel("critical");
		critical = subWeaponData.GetValue("critical", level);
		
		level = subWeaponLevel.GetLevel("burst");
		bulletTime = subWeaponData.GetValue("burst", level);
		
		level = subWeaponLevel.GetLevel("duration");
		lifeTime = subWeaponData.GetValue("duration", level);

	}

	// 시간 딜레이 후에 KillMe 호출

	IEnumerator KillMe(float lifeTime)
	{
		yield return new WaitForSeconds(lifeTime);
		CreateDeadParticle();
		memoryPool.RemoveItem(this.gameObject);
	}
	
	// 타겟 공격 

	IEnumerator TargetAttack()
	{
		while (true)
		{
			GameObject target = FindTarget();
			
			// 타겟을 찾았다면..

			if (target != null)
			{
				float percent = 0;
				// Each frame percent grows by deltaTime / prepareTime, so aiming lasts about
				// prepareTime seconds; for example, 0.5 s is about 30 frames at 60 fps.
				float speed = 1 / prepareTime;
				
				while (percent < 1)
				{
					percent += Time.deltaTime * speed;
					RotateToTarget(target);
					yield return null;  // 다음 프레임 수행
				}

				percent = 0;
				// The firing phase lasts about bulletTime seconds. Shoot is called every frame,
				// but it only fires when shotInterval allows.
				speed = 1 / bulletTime;

				while (percent < 1f)
				{
					percent += Time.deltaTime * speed;
					RotateToTarget(target);
					Shoot();
					yield return null; // 다음 프레임 수행
				}
			}
			// The turret also waits searchTime after each burst, so bursts are separated by at
			// least this delay.
			yield return new WaitForSeconds(searchTime);
		}
	}
	
	// 타겟을 향해 회전 

	void RotateToTarget(GameObject target)
	{
		Quaternion lookAtTarget = Quaternion.LookRotation(target.transform.position - turretHead.transform.position, Vector3.zero);
		// Clearing x and z keeps only the turn around the vertical axis, so the head does not tilt
		// toward targets above or below it.
		lookAtTarget.x = 0;
		lookAtTarget.z = 0;
		// Each frame the head moves a fraction deltaTime * rotateSpeed of the remaining angle, so
		// it eases toward the target.
		turretHead.transform.rotation = Quaternion.Slerp
			(turretHead.transform.rotation, lookAtTarget, Time.deltaTime * rotateSpeed);
	}
	
	// 타겟 찾기 
	// 반경사세 Enemy가 있으면 해당 Enemy를 찾는다.

	GameObject FindTarget()
	{
		// The search returns the first Enemy-tagged collider in the array order within a radius of
		// 16, not the nearest one.
		Collider[] targets = Physics.OverlapSphere(myTransform.position, range);
		
		for (int i = 0; i < targets.Length; i++)
		{
			if (targets[i].CompareTag("Enemy"))
			{
				return targets[i].gameObject;
			}
		}
		return null;
	}
	
	// 터렛 슈팅 
	
	void Shoot()
	{
		
		if (Time.time > nextShotTime)
		{
			nextShotTime = Time.time + shotInterval;

			GameObject obj = mpManager.BulletPool.NewItem();
			
			if(obj != null)	
			{
				Projectile bullet = obj.GetComponent<Projectile>();
				bullet.Move(projectileSpawn.position, projectileSpawn.rotation, mpManager.BulletPool, 3);
				bullet.SetSpeed(35.0f);

				// The damage is a random float between power and power + 5.
				float damage = Random.Range(power, power + 5);
				
				bullet.SetCriticalRate(critical);
				bullet.SetDamage(damage);

				// audio 

				AudioManager.instance.NormalGun();
							
			}
		}
		
	}

	// IObjectControl 인터페이스 상속받음 

	public void StartObject()
	{
		
	}

	/// <summary>
	/// Returns the turret to its pool at once, without the death particle that KillMe plays.
	/// </summary>
	public void StopObject()
	{
		memoryPool.RemoveItem(this.gameObject);
	}
}
