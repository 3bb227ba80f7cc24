/*
 * A pooled coin that spins and homes in on the player, and adds gold MCube on contact. Move places
 * a reused instance and records its pool. Each frame the speed rises by addSpeed; for example, 1 +
 * 0.3 per frame reaches 4 after ten frames. On touching the player, the coin resets its speed and
 * goes back to the pool.
 */
using UnityEngine;

public class SilverCoin : MonoBehaviour {
	
	public float rotateSpeed = 2f;

	public int gold = 100;

	private Transform coinTransform;
	private MemoryPool memoryPool;

	private GameObject playerObject;
	private Transform playerTransform;

	public float startSpeed = 1.0f;
	float step;
	public float addSpeed = 0.3f;
	float currentSpeed;

	void Awake () {
		coinTransform = transform;
		playerObject = GameObject.FindGameObjectWithTag("Player");
		if (playerObject != null) {
			playerTransform = playerObject.transform;
		}
		currentSpeed = startSpeed;
	}

	void Start () {
	}

	public void Move (Vector3 pos, Quaternion rot, MemoryPool memoryPool) {
		this.memoryPool = memoryPool;
		coinTransform.position = pos;
		coinTransform.rotation = rot;
	}
	
	void Update () {
		coinTransform.Rotate(Vector3.up, rotateSpeed * CustomTimeManager.Instance.MainDeltaTime);

		currentSpeed += addSpeed;
		step = CustomTimeManager.Instance.MainDeltaTime * currentSpeed;
		coinTransform.position = Vector3.MoveTowards(coinTransform.position, playerTransform.position, step);
	}

	void OnTriggerEnter(Collider other) {
		if (other.CompareTag("Player")) { 
			GlobalGameData.instance.AddMCube(gold, false);
			currentSpeed = startSpeed;
			memoryPool.RemoveItem(gameObject);
		}
	}
}
