using UnityEngine;

/// <summary>
/// A plain data holder, not a MonoBehaviour. Fields stay zero or false until assigned.
/// </summary>
public class PlayerStatistics 
{
	/* 플레이어 정보 */
	public int HP;             //체력
	public float EXP;

	public int Level;

	public int Gold;
	
	public int EquippedGun;

	// 쉴드 끄고 켤 여부. true 일시 쉴드 켜짐. 
	public bool shieldOn;

	// 쉴드 에너지
	public float shieldEnergy;
}
