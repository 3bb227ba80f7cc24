/*
 * Shows a floating number or text on a pooled UI label. A Move overload converts a world point
 * into the UI camera's space, optionally jitters it, and sets colour and text. ShowDamage then
 * fades and lifts the label and returns it to its pool. The colour overloads set the label colour
 * and hand over to the numeric Move, which resets alpha to 1.
 */
using UnityEngine;
using System.Collections;

public class EnemyDamageLabel : MonoBehaviour
{
	int              damage;									// Current Player's single attack Damage
	UILabel 	     label;										// UI Text
	Color 		     color;
	Transform 	     myTransform;

	MemoryPool   	 memoryPool;

	float delayTime	         = 0.01f;			// move speed & interval
	float decAlpha	         = 0.03f;			// speed of alpha

	float randomRange 		 = 0.1f;
	bool  randomPos			 = true;

	void Awake()
	{
		label       = GetComponent<UILabel>();
		myTransform = transform;			// CahceTransform
	}

	public void SetDamageValue(int damage)
	{
		label.text = damage.ToString ();
	}

	public void Move()
	{
		StartCoroutine("ShowDamage", 0.001f);
	}

	public void Move(int damage)
	{
		SetDamageValue (damage);

		color = label.color;
		color.a = 1.0f;
		label.color = color;

		StartCoroutine ("ShowDamage", 0.001f);
	}

	// Damage initialization
	public void Move(Vector3 pos, MemoryPool memoryPool, int damage)
	{
		this.memoryPool = memoryPool;

		// Damage for the world convert position shown in GUI
		Vector2 pos2 = Camera.main.WorldToScreenPoint(pos);   
		pos2 = UICamera.mainCamera.ScreenToWorldPoint(pos2);

		if (randomPos == true)
		{
			pos2.x += Random.Range(-randomRange, randomRange);
			pos2.y += Random.Range(-randomRange, randomRange);
		}

		myTransform.position = pos2;

		Move(damage);		// Damage display
	}
	
	public void Move(Vector3 pos, MemoryPool memoryPool, int damage, bool critical)
	{
		Color color;

		color = new Color(1, 1, 1);
		// Critical hits are red and others white, and the label's current alpha is kept.
		if (critical == true)
		{
			color.r = 1.0f;
			color.g = 0.0f;
			color.b = 0.0f;
		}

		color.a = label.color.a;
		label.color = color;

		Move(pos, memoryPool, damage);
	}

	public void Move(Vector3 pos, MemoryPool memoryPool, int damage, Color color, bool randomPos)
	{
		// The flag stays set on this pooled instance and applies to later Move calls too.
		this.randomPos = randomPos;

		label.color = color;

		Move (pos, memoryPool, damage);
	}

	// Text displayed by overloading function
	public void Move(Vector3 pos, MemoryPool memoryPool, string value, Color color)
	{
		label.color = color;

		this.memoryPool = memoryPool;
		
		// Damage for the world convert position shown in GUI
		Vector2 pos2 = Camera.main.WorldToScreenPoint(pos);   
		pos2 = UICamera.mainCamera.ScreenToWorldPoint(pos2);

		myTransform.position = pos2;

		label.text = value;

		this.color = color;
		this.color.a = 1.0f;
		label.color = color;
		
		StartCoroutine("ShowDamage", 0.005f);		// Damage display
	}

	// Damage up and disappear it coroutine
	IEnumerator ShowDamage(float yPos)
	{                       
		Vector3 pos = myTransform.position;

		// Each step removes 0.03 alpha every 0.01 s, so from 1.0 the fade takes 34 steps. Each
		// step also lifts the label by yPos, for 0.034 units in total for numbers and 0.17 for
		// text. If alpha is already 0, the label goes back to the pool at once.
		while (color.a > 0.0f)
		{
			color.a -= decAlpha;
			label.color = color;

			pos.y  += yPos;
			myTransform.position = pos;

			yield return new WaitForSeconds(delayTime);
		}

		memoryPool.RemoveItem(gameObject);
	}
}
