using UnityEngine;

// an area of a room between two corners (offsets from the room position)
public class AreaPos
{
	private Vector3 from;
	private Vector3 to;

	public AreaPos(Vector3 from, Vector3 to)
	{
		this.from = from;
		this.to = to;
	}

	public Vector3 GetRandomPos()
	{
		return new Vector3(Random.Range(from.x, to.x), from.y, Random.Range(from.z, to.z));
	}
}
