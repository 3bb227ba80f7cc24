using UnityEngine;

public class MuzzleFlash : MonoBehaviour
{
	public GameObject flashHolder;
	public float flashTime = 0.05f;

	void Start()
	{
		Deactivate();
	}

	public void Activate()
	{
		flashHolder.SetActive(true);
		Invoke("Deactivate", flashTime);
	}

	void Deactivate()
	{
		flashHolder.SetActive(false);
	}
}
