/*
 * A pooled area-damage trigger. Move places it and starts a coroutine that enables the sphere
 * collider and shakes the camera. For delay seconds, Enemy-tagged colliders that enter take the
 * stored damage and critical rate; then the ring deactivates and returns to its pool.
 */
using UnityEngine;

public class RocketBulletRing : MonoBehaviour
{
	public float delay;
	
	/// <summary>
	/// 100 is used only until a caller sets Damage, as RocketBullet does.
	/// </summary>
	private float damage = 100;
	private int critRate;
	
	private Transform myTransform;
	private MemoryPool memoryPool;
	
	private SphereCollider sphereCollider;
	
	private CameraCtrl cameraCtrl;

	public float Range
	{
		// The range is the sphere collider's radius in local units, so the object's scale also
		// affects the real size.
		get{return sphereCollider.radius;}
		set{sphereCollider.radius = value;}
	}
		
	public float Damage
	{
		get
		{
			return damage;
		}
		
		set
		{
			damage = value;		
		}
	}
	
	public int CritRate
	{
		get
		{
			return critRate;
		}
		
		set
		{
			critRate = value;
		}
	}

	void Awake()
	{
		myTransform = transform;
		sphereCollider = GetComponent<SphereCollider>();
		cameraCtrl = Camera.main.GetComponent<CameraCtrl>();
		
		// The ring waits inactive until Move places it.
		gameObject.SetActive(false);
	}
	
	public void Move(Vector3 pos, MemoryPool memoryPool)
	{
		this.memoryPool = memoryPool;
		
		myTransform.position = pos;
		// Turning the collider off here and on again in the coroutine gives enemies already inside
		// a fresh trigger entry.
		sphereCollider.enabled = false;
		
		StartCoroutine("StartRocketRing");
	}
	
	private System.Collections.IEnumerator StartRocketRing()
	{	
		gameObject.SetActive(true);
		sphereCollider.enabled = true;
		cameraCtrl.BombVibration();
		
		yield return new WaitForSeconds(delay);
		
		gameObject.SetActive(false);
		memoryPool.RemoveItem(gameObject);
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Enemy"))
		{	
			OnHitObject(other);
		}
	}
		
	private void OnHitObject(Collider c)
	{
		IDamagable damageableObject = c.GetComponent<IDamagable>();
		if (damageableObject != null)
		{
			damageableObject.TakeHit(damage, critRate, c.transform.position, c.transform.forward);
		}
	}
	
}
