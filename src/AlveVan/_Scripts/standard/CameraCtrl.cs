using UnityEngine;
using System.Collections;

// shakes the camera around the position that RandomMap and DoorArrow set (the view of a room)
public class CameraCtrl : MonoBehaviour
{
	private bool shaking = false;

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
		Vector3 offset = Vector3.zero;
		for (int i = 0; i < count; i++)
		{
			float endTime = Time.time + duration;
			while (Time.time < endTime)
			{
				Vector3 next = Random.insideUnitSphere * amount;
				transform.position += next - offset;
				offset = next;
				yield return null;
			}
		}
		transform.position -= offset;
		shaking = false;
	}
}
