using UnityEngine;
using System.Collections;

/// <summary> 
/// Sword4Eye, Bullet, Enemy attacks the player
/// </summary>
public class CircleBullet : MonoBehaviour, IObjectControl {
	MemoryPool		            memoryPool;					// Used when destroyed Object
	Transform		            myTransform;				// Speed movement transition
	Vector3 		            targetDirection;			// The direction of the object to move position
	Vector3                     targetPos;						
	public  float               speed = 10;					// Object movement speed
	public  float               lifeTime = 0.5f;			// duration
	float                       damage = 10.0f;

	public  float               Damage {
		set { damage = value; }
		get { return damage; }
	}

	void Awake()
	{
		myTransform = transform;
	}

	// On collision, check if it hit the player or wall
	void OnTriggerEnter (Collider other) 
	{
		if (other.CompareTag("Player") == true) 
		{ 
			OnHitObject(other);		
		}
		else if (other.CompareTag("Wall") == true) 
		{ 
			memoryPool.RemoveItem(gameObject);
		}
	}

	// On collision w/ player, allow player to take damage
	void OnHitObject (Collider c) {

		IDamagable damageable = c.GetComponent<IDamagable>();
		// If the object doesn't get damage interface, it returns null.
		if (damageable != null){
			
			damageable.TakeHit(damage, Vector3.zero, Vector3.zero);
		}
		memoryPool.RemoveItem(gameObject);
	}

    // Bullet initialization
	public void Move(Vector3 targetPos, Vector3 myPos, Quaternion rot, MemoryPool memoryPool)
	{
		this.memoryPool = memoryPool;

		myTransform.position = myPos;
		myTransform.rotation = rot;

		this.targetPos = targetPos;

		// Must run after the position is set, since the direction is measured from the current
		// position.
		FindTargetDirection();

		StartCoroutine("MoveForward");
		// The bullet returns to the pool after lifeTime unless it hits first; with speed 10 and
		// lifeTime 0.5 it travels at most 5 units.
		StartCoroutine("IWillBeDead");
	}

	// Set bullet to dead object after lifetime
	IEnumerator IWillBeDead() {

		yield return new WaitForSeconds(lifeTime);
		memoryPool.RemoveItem(gameObject);
	}

	// Move forward
	IEnumerator MoveForward ()
	{
		while(true)
		{
			// speed * Time.deltaTime => m / frame
			// distance = speed * time * deltaTime, if time is 1 sec, distance => speed
			float moveDistance = speed * Time.deltaTime;

			// Translate defaults to local space, so the direction is applied relative to the
			// rotation passed to Move. With Quaternion.identity this matches world axes.
			myTransform.Translate(targetDirection * moveDistance);

			yield return null;
		}
	}

	// Find the distance & direction of the target from the current location
	void FindTargetDirection ()
	{
		Vector3 distance = targetPos - myTransform.position;
		
		// Height is dropped so the bullet flies level even when muzzle and target sit at different
		// heights.
		distance.y = 0;
		
		float magnitude = distance.magnitude;	// distance
		
		// targetPos must differ from the start in x or z; otherwise magnitude is 0 and the
		// division gives a non-finite direction.
		targetDirection = distance / magnitude;		// normalize
	}

    // Connected to IObjectControl interface
	public void StartObject()
	{}
	public void StopObject()
	{
		memoryPool.RemoveItem(gameObject);
	}
}
