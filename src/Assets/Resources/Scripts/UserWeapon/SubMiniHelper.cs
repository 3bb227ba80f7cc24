using UnityEngine;
using System.Collections;

public class SubMiniHelper : MonoBehaviour 
{
	public float power;														// 보조무기 공격력
	public int critical;													// 보조무기 치명타율
	public float lifeTime;													// 보조무기 유지시간
	
	public float shotInterval;												// 발사 속도
	public Transform projectileSpawn;										// 총알 발사 위치

	private Transform myTransform;											// 자신(미니헬퍼) 트렌스폼 
	private MemoryPool memoryPool;											// 메모리풀 => 완료시 자신을 메모리풀에 넣어준다.
	public float rotateInterval = 1.0f;										// 회전주기
	public float rotateAngle = 20.0f;										// 회전각도
	private float nextShotTime;
	private float nextRotateTime;
	public float angleRange = 20.0f;										// 총알의 회전 범위
	private Player player;													// 플레이어
	private Transform playerTransform;										// 플레이어 트렌스폼 
	private MemoryPoolManager mpManager;									// 메모리 매니저
	private Transform playerDummy;
	
	private SubWeaponInfoManager subWeaponInfoManager;						// 서브웨폰 정보 매니저
	private SubWeaponData subWeaponData;									// 서브웨폰 정보 데이터(레벨별)
	private SubWeaponLevel subWeaponLevel;									// 서브웨폰 업그레이드 레벨
	/// <summary>
	/// This uses the same data key as SubMinif, so both read the same level data.
	/// </summary>
	private string myName = "minif";										// 자신의 이름(이름 검색시 사용) 

	void Awake()
	{
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
		mpManager = GameObject.FindGameObjectWithTag("MemoryPoolManager").GetComponent<MemoryPoolManager>();
		// The helper always goes back to MiniHelperPool.
		memoryPool = mpManager.MiniHelperPool;
		myTransform = transform;
		playerTransform = player.transform;
		playerDummy = GameObject.FindGameObjectWithTag("PlayerDummy").transform;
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
	// 미니 헬퍼의 위치, 회전값 설정,
	// 서브웨폰 업그레이드 무기 정보 초기 설정 부분 
	
	public void Move(int index)
	{
		// The dummy is snapped to the player first, so the helper spawns on the player and then
		// follows the dummy as its child.
		playerDummy.position = playerTransform.position;
		myTransform.position = playerDummy.position;
		myTransform.parent = playerDummy;
		// index × 120 spaces three helpers evenly at 0, 120 and 240 degrees.
		myTransform.rotation = Quaternion.Euler(0, index * 120, 0);
		
		SetWeaponData();
		
		StartCoroutine("Attack");
		StartCoroutine("KillMe");
		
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

	// 미니 헬퍼 소멸
	// 미니 헬퍼의 자신의 lifetime 주기로 오브젝트풀에 넣어버린다.

	IEnumerator KillMe()
	{
		yield return new WaitForSeconds(lifeTime);
		
		// Attack is stopped before pooling so the helper does not keep firing.
		StopCoroutine("Attack");
		memoryPool.RemoveItem(this.gameObject);
	}
	
	// 미니 헬퍼 공격 
	
	IEnumerator Attack()
	{
		
		while(true)
		{
			// The dummy copies only the player's position, not its rotation, so the helpers turn
			// on their own.
			playerDummy.position = playerTransform.position;
			
			// 계속해서 회전하도록 한다. (각도는 미니 헬퍼의 터짐)
			
			if(Time.time > nextRotateTime)
			{
				nextRotateTime = Time.time + rotateInterval;
				
				// The helper turns rotateAngle degrees every rotateInterval seconds. With 20 and
				// 1, a full turn takes 18 seconds.
				myTransform.Rotate(Vector3.up, rotateAngle);
			}
			
			// 슈팅 
			
			Shoot();
			yield return null;
		}
	}
	
	// 미니 헬퍼 슈팅 

	private void Shoot()
	{
		if(Time.time > nextShotTime)
		{
			nextShotTime = Time.time + shotInterval;
			
			GameObject obj = mpManager.BulletPool.NewItem();
			
			if(obj != null)	   
			{
				Projectile bullet = obj.GetComponent<Projectile>();
				
				Quaternion originalRotate = projectileSpawn.rotation;
				float angle = Random.Range(-angleRange, angleRange);
				// The spawn point is turned by a random spread of ±angleRange degrees around its
				// facing.
				projectileSpawn.Rotate(Vector3.up, angle);
				
				bullet.Move(projectileSpawn.position, projectileSpawn.rotation, mpManager.BulletPool, 3);
				
				bullet.SetSpeed(25.0f);
				
				bullet.SetCriticalRate(critical);
				float damage = Random.Range(power, power + 5);
				
				bullet.SetDamage(damage);
				
				// The rotation is restored so the random spread never builds up across shots.
				projectileSpawn.rotation = originalRotate;
			}
		}
		
	}
}
