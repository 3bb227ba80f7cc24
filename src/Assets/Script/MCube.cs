using UnityEngine;

// the M.Cube an enemy drops: a SilverCoin tinted with the enemy's colour
public class MCube : SilverCoin
{
	public void Move(Vector3 pos, Quaternion rot, MemoryPool memoryPool, Color color)
	{
		Move(pos, rot, memoryPool);
		GetComponent<Renderer>().material.color = color;
	}
}
