using UnityEngine;
using System.Collections;

// follows the player's moves and shakes; a position set from outside (RandomMap, DoorArrow: the view of a room)
// is kept as the new base, and a jump of the player (moved to another room) is not followed
public class CameraCtrl : MonoBehaviour
{
	public float jumpDistance = 3f;

	private Transform myTransform;
	private Transform playerTransform;
	private Vector3 lastPlayerPos;
	private Vector3 basePos;
	private Vector3 lastPos;
	private Vector3 shakeOffset;
	private bool shaking = false;

	void Start()
	{
		myTransform = transform;
		playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
		lastPlayerPos = playerTransform.position;
		basePos = myTransform.position;
		lastPos = basePos;
	}

	void LateUpdate()
	{
		if (myTransform.position != lastPos)
		{
			basePos = myTransform.position;
		}

		Vector3 delta = playerTransform.position - lastPlayerPos;
		if (delta.magnitude < jumpDistance)
		{
			basePos += delta;
		}
		lastPlayerPos = playerTransform.position;

		myTransform.position = basePos + shakeOffset;
		lastPos = myTransform.position;
	}

	// shake by amount for duration seconds, count times; ignored while shaking
	public void Vibrate(float amount, float duration, int count)
	{
		if (shaking)
		{
			return;
		}
		StartCoroutine(Shake(amount, duration, count));
	}

	public void BombVibration()
	{
		Vibrate(0.2f, 0.3f, 1);
	}

	public void DeadVibration()
	{
		Vibrate(0.1f, 0.15f, 1);
	}

	IEnumerator Shake(float amount, float duration, int count)
	{
		shaking = true;
		for (int i = 0; i < count; i++)
		{
			float endTime = Time.time + duration;
			while (Time.time < endTime)
			{
				shakeOffset = Random.insideUnitSphere * amount;
				yield return null;
			}
		}
		shakeOffset = Vector3.zero;
		shaking = false;
	}
}
