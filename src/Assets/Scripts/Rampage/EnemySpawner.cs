/*
 * Holds a fixed number of EnemyProviderData entries for rampage spawning. Init must run first to
 * size and fill the array; after that, SetInfo fills entries by index and GetEnemyData reads them.
 */
using UnityEngine;

public class RampageEnemyInfo
{
	private EnemyProviderData[] enemyData;
	private int totalNum;

	public int TotalNum
	{
		get { return totalNum; }
	}
	
	public void Init(int totalNum)
	{
		this.totalNum = totalNum;
		
		enemyData = new EnemyProviderData[totalNum];
		
		for(int i = 0; i < totalNum; ++i)
		{
			enemyData[i] = new EnemyProviderData();
		}
	}
	
	public void SetInfo(int index, string name, int number, float duration, float nextEnemyTime)
	{
		// Indexes past the end are ignored, but a negative index still reaches the array and
		// throws.
		if (index >= totalNum)
		{
			return;
		}
		
		enemyData[index].SetData(name, number, duration, nextEnemyTime);
	}
	
	public EnemyProviderData GetEnemyData(int index)
	{
		return enemyData[index];
	}
}
