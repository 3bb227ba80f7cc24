using UnityEngine;

// 업그레이드 상세 패널에 넘겨주는 아이템 정보
public class LevelupPanelData : MonoBehaviour {
	public int id;
	public Color color;
	public string spriteName;
	public string item;			// 아이템 이름 (Localization)
	public string description;	// 설명 (Localization)
	public string type;			// 스탯 ("power", "speed", ...)
	public int cubeType;		// 0 : M.Cube, 1 : G.Cube
	public int currLevel;
	public int maxLevel;
	public int cube;			// 다음 레벨 비용, -1 : 최대 레벨
	public string panelType;	// "skill", "main", "sub"
	public bool enableType;		// true : 잠금 해제
	public string parent;		// 데이터 키 ("handgun", "turret", ...)
	public int item_num;		// 탭 안의 LvSubPanel 순서
	public int type_num;		// LvSubPanel 안의 아이콘 순서
}
