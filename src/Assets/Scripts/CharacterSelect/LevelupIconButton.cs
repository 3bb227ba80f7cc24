using UnityEngine;

// 스탯 아이콘 버튼 (LvMainIconButton, LvSkillIconButton, LvSubIconButton 의 기반)
// 누르면 상세 패널(LevelupSubPanel)에 레벨과 비용을 보여줌
public class LevelupIconButton : MonoBehaviour {
	public int id;
	public Color color;
	public string item;			// 데이터 키 ("handgun", "turret", ...)
	public string type;			// 스탯 ("power", "speed", ...)
	public int cubeType;		// 0 : M.Cube, 1 : G.Cube
	public string panelType;	// "skill", "main", "sub"
	public bool enableType;

	public UILocalize locale_item;
	public UILocalize locale_desc;
	public UILabel levelLabel;
	public UILabel cubeLabel;

	protected UISprite icon;
	protected LevelupPanelData panelData;
	private GameObject levelupSubPanelObj;
	private LevelupSubPanel levelupSubPanel;
	private int itemNum;
	private int typeNum;

	public void InitAwake()
	{
		levelupSubPanelObj = GameObject.FindGameObjectWithTag("DetailPanel");
		levelupSubPanel = levelupSubPanelObj.GetComponent<LevelupSubPanel>();

		// 탭(LvSubPanel 의 부모) 안의 LvSubPanel 순서, LvSubPanel 의 Grid-skill 안의 아이콘 순서 (탭 패널, LvSubPanel 과 같은 순서)
		LvSubPanel subPanel = NGUITools.FindInParents<LvSubPanel>(gameObject);
		itemNum = System.Array.IndexOf(subPanel.transform.parent.GetComponentsInChildren<LvSubPanel>(true), subPanel);
		typeNum = System.Array.IndexOf(subPanel.transform.FindChild("Grid-skill").GetComponentsInChildren<LevelupIconButton>(true), this);
	}

	public void InitStart()
	{
		icon = GetComponentsInChildren<UISprite>(true)[0];
		Init();
		UpdateIconLabels();
	}

	public virtual void Init()
	{
	}

	public virtual void SetCustomData()
	{
	}

	public virtual void UpdateCustomIconLabels()
	{
	}

	void SetCommonData()
	{
		if (panelData == null)
		{
			panelData = gameObject.AddComponent<LevelupPanelData>();
		}
		panelData.id = id;
		panelData.color = color;
		panelData.spriteName = icon.spriteName;
		panelData.item = Localization.Get(locale_item.key);
		panelData.description = Localization.Get(locale_desc.key);
		panelData.type = type;
		panelData.cubeType = cubeType;
		panelData.panelType = panelType;
		panelData.enableType = enableType;
		panelData.parent = item;
		panelData.item_num = itemNum;
		panelData.type_num = typeNum;
	}

	public void ClickButton()
	{
		if (levelupSubPanelObj.activeSelf)
		{
			return;
		}
		SetCommonData();
		SetCustomData();
		levelupSubPanel.SetPanelData(panelData);
		levelupSubPanelObj.SetActive(true);
	}

	public void ChangeIconColor(Color color)
	{
		icon.color = color;
	}

	public void UpdateIconLabels()
	{
		UpdateCustomIconLabels();
	}
}
