/*
 * Base for an icon that unlocks an item in the upgrade screen. On click, SetPanelData copies the
 * inspector fields into a LevelupPanelData component and lets subclasses add cost and enabled
 * state through SetCustomData. It also selects id on every toggle group under the grandparent. The
 * detail panel is filled and shown only when it is closed and the item is not yet enabled.
 * InitAwake must precede InitStart, which calls the subclass Init.
 */
using UnityEngine;

public class LvPanelIconButton : MonoBehaviour {
	protected UIToggleObject[] toggleObjs;
	public int id;
	public Color color;
	protected UISprite icon;
	public string item;
	public string type;
	protected int currLevel;
	protected int maxLevel;
	protected int cube;
	public int cubeType;
	public string description;
	public string panelType;
	public bool enableType;
	public string parent;
	public UISprite panelBg;

	public UILocalize locale_item;
	public UILocalize locale_desc;
	
	protected LevelupPanelData panelData;
	private GameObject levelupSubPanelObj;
	private LevelupSubPanel levelupSubPanel;
	private PlayerUpgradePanel playerUpgradePanel;
	
	protected bool enable;
	
	public void InitAwake()
	{
		levelupSubPanelObj = GameObject.FindGameObjectWithTag("DetailPanel");
		levelupSubPanel = levelupSubPanelObj.GetComponent<LevelupSubPanel>();
		playerUpgradePanel = GameObject.FindGameObjectWithTag("UpPanel").GetComponent<PlayerUpgradePanel>();
	}

	public void InitStart()
	{
		// The first UISprite among the children, inactive ones included, is used as the icon.
		icon = GetComponentsInChildren<UISprite>(true)[0];
		toggleObjs = transform.parent.parent.gameObject.GetComponentsInChildren<UIToggleObject>(true);
		Init();
	}

	public virtual void Init()
	{
		
	}

	void SetCommonData()
	{
		// The component is added once and reused, so every field is overwritten on each click.
		if (panelData == null)
		{
			panelData = gameObject.AddComponent<LevelupPanelData>();
		}
		panelData.color = color;
		panelData.spriteName = icon.spriteName;
		panelData.item = Localization.Get(locale_item.key);
		panelData.type = type;
		panelData.cubeType = cubeType;
		panelData.description = Localization.Get(locale_desc.key);
		panelData.currLevel = 0;
		panelData.maxLevel = 0;
		panelData.panelType = panelType;
		panelData.enableType = enableType;
		panelData.parent = parent;
		panelData.id = id;
	}

	public virtual void SetCustomData()
	{

	}

	public void ClickButton()
	{
		if (levelupSubPanelObj.activeSelf)
		{
			return;
		}
		SetPanelData(id);
		if (!enable)
		{
			levelupSubPanel.SetPanelData(panelData);
			levelupSubPanelObj.SetActive(true);
		}
	}

	public void SetPanelData(int id)
	{
		panelBg.color = color;
		SetCommonData ();
		SetCustomData ();
		for (int i=0; i<toggleObjs.Length; i++)
		{
			toggleObjs[i].SelectObj(id);
		}
	}

	public void EnableIcon()
	{
		icon.color = Color.yellow;
	}
}
