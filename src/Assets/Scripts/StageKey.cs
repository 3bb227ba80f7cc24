using UnityEngine;

// 스테이지 열쇠 (MemoryPoolManager.StageKeyPool). 주우면 다음 스테이지 문을 열 수 있음
public class StageKey : MonoBehaviour {
	private PlayerStat playerStat;
	private Transform myTransform;
	private MemoryPool myMemoryPool;

	void Awake()
	{
		playerStat = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerStat>();
		myTransform = transform;
		myMemoryPool = GameObject.FindGameObjectWithTag("MemoryPoolManager").GetComponent<MemoryPoolManager>().StageKeyPool;
	}

	public void Move(Vector3 pos)
	{
		myTransform.position = pos;
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Player"))
		{
			playerStat.ObtainKey();
			AudioManager.instance.PlayGetItem();
			myMemoryPool.RemoveItem(gameObject);
		}
	}
}
