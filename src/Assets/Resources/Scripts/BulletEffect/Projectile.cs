using UnityEngine;
using System.Collections;

public class Projectile : MonoBehaviour
{
	private float speed = 10;											// 스피드
	private float lifetime;												// 총알의 유지 시간 
	public LayerMask colliderMask;										// Layer mask

	public float damage = 1;											// 기본 총알 파워
	protected int criticalRate = 30;									// 크리티컬 (default 30%)
	private float range;												// 사정거리
	
	public float Range
	{
		set { range = value; }
		get { return range; }
	}

	protected GameObject mpManagerObject;								// mp 매니저 오브젝트
	protected MemoryPoolManager mpManager;								// mp 매니저
	protected MemoryPool memoryPool;									// memoryPool 생성
	protected Transform myTransform;									// 자신(오브젝트 발사체)
	protected AudioManager audioManager;								// 오디오 매니저 
	
	protected void Awake()
	{
		mpManagerObject = GameObject.FindGameObjectWithTag("MemoryPoolManager");
		mpManager = mpManagerObject.GetComponent<MemoryPoolManager>();
		myTransform = transform;
		audioManager = AudioManager.instance;
	}

	// 오브젝트 움직이기
	
	public virtual void Move(Vector3 pos, Quaternion rot, MemoryPool memoryPool, float lifetime)
	{
		this.memoryPool = memoryPool;
		this.lifetime = lifetime;
		
		// The lifetime countdown starts again each time a pooled projectile is reused, before it
		// is placed.
		StartCoroutine("YouWillDie");
		
		myTransform.position = pos;
		myTransform.rotation = rot;
		
		// 총알 발사체가 움직이기 전에 이미 부딪혀 있다
		// 총열에 이미 물체가 박혀 있을 때..

		Collider[] alreadyCollider = Physics.OverlapSphere(myTransform.position, .1f, colliderMask);

		// 이미 Collider 되어 있을 때 OnHitObject 호출 

		if (alreadyCollider.Length > 0)
		{
			// Only the first overlapping collider counts. The hit also sends the projectile back
			// to the pool before it ever moves.
			OnHitObject(alreadyCollider[0], myTransform.position);
		}
	}

	// 일정시간(lifeTime) 후 memoryPool 에 의해 사라짐 

	private IEnumerator YouWillDie()
	{
		yield return new WaitForSeconds(lifetime);
		memoryPool.RemoveItem(gameObject);
	}

	// 스피드 설정 
	
	public void SetSpeed(float speed)
	{
		this.speed = speed;
	}
	
	private void Update()
	{
		float moveDistance = speed * Time.deltaTime;
		// Collisions are checked before moving, so anything within this frame's travel is hit
		// before the projectile passes through it.
		CheckCollisions(moveDistance);
		
		// 총알 이동(Foward 방향으로 이동 속도 계산값(moveDistance) 만큼 이동)

		myTransform.Translate(Vector3.forward * moveDistance);
	}
	
	// 콜라이더 검사 

	private void CheckCollisions(float moveDistance)
	{
		Ray ray = new Ray(myTransform.position, myTransform.forward);
		RaycastHit hit;
		
		// 움직일 예정인 거리(moveDistance)를 체크하고 오브젝트와 부딪히면 true 리턴 (raycast check)

		if (Physics.Raycast(ray, out hit, moveDistance, colliderMask, QueryTriggerInteraction.Collide))
		{
			// 부딪힌 오브젝트에 따른 처리
			
			OnHitObject(hit.collider, hit.point);     
		}
	}
	
	// 부딪혔을 때 처리 

	public virtual void OnHitObject(Collider c, Vector3 hitPoint)
	{
		IDamagable damagableObject = c.GetComponent<IDamagable>();
		if (damagableObject != null)
		{
			damagableObject.TakeHit(damage, criticalRate, hitPoint, myTransform.forward);
			
			// 피격 파티클 
			
			GameObject bulletEffect = mpManager.BulletEffectPool.NewItem();
			
			if(bulletEffect != null)
			{
				BulletEffect effect = bulletEffect.GetComponent<BulletEffect>();
				effect.Move(hitPoint, mpManager.BulletEffectPool);
			}
		}
		
		// The projectile goes back to the pool on any hit, whether or not the target can take
		// damage.
		memoryPool.RemoveItem(gameObject);
	}
	
	// 크리티컬 

	public void SetCriticalRate(int rate)
	{
		criticalRate = rate;
	}
	
	// 데미지 
	
	public void SetDamage(float damage)
	{
		this.damage = damage;
	}
}
