using UnityEngine;


public class Prickle : MonoBehaviour
{
	public float damage = 15;
	
	// Projectile 에서 바르낟르 날아왔을 때 플레이어만 데미지를 입는다. 
	
	private void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Player"))
		{
			IDamagable target = other.GetComponent<IDamagable>();
			
			if (target != null)
			{
				// Only the damage amount matters here; the hit point and direction are passed as
				// zero.
				target.TakeHit(damage, Vector3.zero, Vector3.zero);
			}
		}
	}
}
