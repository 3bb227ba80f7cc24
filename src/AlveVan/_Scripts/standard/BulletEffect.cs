/*
 * Shows a short-lived NGUI hit sprite at the screen position of a world point. It picks one of
 * three sprite names at random and returns itself to the given pool after 0.08 seconds.
 */
using UnityEngine;

public class BulletEffect : MonoBehaviour
{
	private UISprite mySprite;
	private Transform myTransform;
	private MemoryPool myMemoryPool;

	private string[] bulletSpriteNames = {	"bullet-effect-32x32-01",
											"bullet-effect-32x32-02",
											"bullet-effect-32x32-03"
										 };

	
	void Awake()
	{
		myTransform = transform;
		mySprite = GetComponent<UISprite>();
		mySprite.spriteName = bulletSpriteNames[0];
	}
	
	public void Move(Vector3 pos, MemoryPool memoryPool)
	{
		Vector2 screenPos = Camera.main.WorldToScreenPoint(pos);
		// The point is converted from world to screen with the main camera, then from screen into
		// the UI camera's space, so the sprite appears over the world hit point.
		screenPos = UICamera.mainCamera.ScreenToWorldPoint(screenPos);
		
		// The int overload of Range excludes the upper bound, so the index is 0, 1 or 2.
		int index = Random.Range(0, bulletSpriteNames.Length);
		mySprite.spriteName = bulletSpriteNames[index];
		
		myTransform.position = screenPos;
		myMemoryPool = memoryPool;
		
		StartCoroutine("Run");
	}
	
	private System.Collections.IEnumerator Run()
	{
		yield return new WaitForSeconds(0.08f);
		myMemoryPool.RemoveItem(gameObject);			
	}	
	
}
