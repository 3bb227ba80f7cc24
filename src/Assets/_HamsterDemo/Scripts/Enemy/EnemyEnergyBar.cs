/*
 * Keeps a pooled health bar over an enemy. The three-argument Move resets the width and records
 * full health, while the one-argument Move only follows the enemy.
 */
using UnityEngine;

public class EnemyEnergyBar : MonoBehaviour
{
	public UISprite energyBar;			// UISprite
	Transform myTransform;
	int startEnergyBarWidth;
	float startingHealth;

	Vector3 objectScale		= new Vector3 (0.25f, 0.25f);
	Vector2 objectOffset	= new Vector3 (0.085f, -0.18f);

	void Awake ()
	{
		myTransform = transform;
		startEnergyBarWidth = energyBar.width;
	}

	public void Move(Vector3 pos, MemoryPool memoryPool, float startingHealth)
	{
		energyBar.width = startEnergyBarWidth;

		this.startingHealth = startingHealth;

		Vector2 pos2 = Camera.main.WorldToScreenPoint(pos);   

		pos2 = UICamera.mainCamera.ScreenToWorldPoint(pos2);

		pos2 -= objectOffset;

		myTransform.position = pos2;

		myTransform.localScale = objectScale;
	}

	public void Move (Vector3 pos)
	{
		Vector2 pos2 = Camera.main.WorldToScreenPoint (pos);
		
		pos2 = UICamera.mainCamera.ScreenToWorldPoint (pos2);
		
		pos2 -= objectOffset;
		
		myTransform.position = pos2;
	}

	public void GetDamage (float health)
	{
		// Width scales with remaining health, e.g. 100 px × 20 / 50 = 40, truncated to an integer.
		energyBar.width = (int)(startEnergyBarWidth * (health / startingHealth));
	}
}
