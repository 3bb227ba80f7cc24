using UnityEngine;

// 업그레이드 / 잠금 해제 상세 패널 (tag DetailPanel), 자식에 LvDetailPanelOKButton
public class LevelupSubPanel : MonoBehaviour {
	public LevelupPanelData panelData;

	public UISprite icon;
	public UILabel itemName;
	public UILabel description;
	public UILabel levelLabel;
	public UILabel cubeLabel;

	private LvDetailPanelOKButton okButton;
	private UIToggleObject[] messages;	// OK 버튼의 메시지 (1 : 최대, 2 : 큐브 부족, 3 : 완료)

	public void InitAwake()
	{
		okButton = GetComponentInChildren<LvDetailPanelOKButton>();
		okButton.InitAwake();
		messages = GetComponentsInChildren<UIToggleObject>(true);
		for (int i = 0; i < messages.Length; i++)
		{
			messages[i].InitAwake();
		}
	}

	public void InitStart()
	{
		okButton.InitStart();
		gameObject.SetActive(false);
	}

	public void SetPanelData(LevelupPanelData data)
	{
		panelData = data;
		icon.spriteName = data.spriteName;
		icon.color = data.color;
		itemName.text = data.item;
		description.text = data.description;
		for (int i = 0; i < messages.Length; i++)
		{
			messages[i].SelectObj(0);
		}
		UpdatePanel(data.currLevel, data.cube);
	}

	public void UpdatePanel(int currLevel, int cube)
	{
		if (panelData.enableType)
		{
			levelLabel.text = string.Empty;
		}
		else
		{
			levelLabel.text = currLevel + "/" + panelData.maxLevel;
		}

		if (cube < 0)
		{
			cubeLabel.text = "MAX";
		}
		else
		{
			cubeLabel.text = (panelData.cubeType == 0 ? "M." : "G.") + cube;
		}
	}
}
