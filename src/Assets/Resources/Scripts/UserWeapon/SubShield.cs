using UnityEngine;

// 해당 Subweapon이 맞았을 때 Receiver로 보내어 처리
// 서브웨폰 쉴드

public class SubShield : MonoBehaviour
{
	public float startAlpha = 0.5f;											// 쉴드 알파 설정값 (투명 처리를 위한 알파값 설정)

	private float energy = 300;												// 생명력 
	private float currentEnergy;
	private MeshRenderer myRenderer;										// 메쉬렌더러
    [HideInInspector]
    public bool isDead;														// 죽었는지 판단하는 변수 
	
	public void Init()
	{
		myRenderer = this.gameObject.GetComponent<MeshRenderer>();
		
		if (myRenderer)
		{
			// Reading material gives this renderer its own copy, so the alpha change affects only
			// this shield.
			Color color = myRenderer.material.color;
			color.a = startAlpha; 
			myRenderer.material.color = color;
		}
		
		currentEnergy = energy;
	}
	
	public void Reset()
	{
		currentEnergy = energy;
		isDead = false;
	}
	
	public void TakeHit(float damage)
	{
		// Hits are ignored once the shield is dead, until Reset.
		if (isDead)
		return;
		
		currentEnergy -= damage; 
		
		// The check is strictly below zero, so energy of exactly 0 still leaves the shield alive.
		if (currentEnergy < 0)
		{ 
			isDead = true;
			return;
		}
	}
	
	public float GetHealth()
	{
		return currentEnergy;
	}
	
	public void SetHealth(float health)
	{
		currentEnergy = health;
	}

	public void SetLevelStat(int type, int value)
	{
	}
}
