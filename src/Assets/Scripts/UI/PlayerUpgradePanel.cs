/*
 * Hosts the upgrade screen. It wires up a ShopPanel, a LevelupSubPanel and the "UpgradePanel"
 * child found under it, and forwards InitAwake and InitStart to each. ShowPanel refreshes the M
 * and G cube counts from GlobalGameData, restores the background to defaultColor and selects menu
 * 0. Other code can retint the background through SetBgColor until the next ShowPanel.
 */
using UnityEngine;

public class PlayerUpgradePanel : MonoBehaviour {

    public Color defaultColor;

    public UILabel mCubeValue;
    public UILabel gCubeValue;

    ShopPanel shopPanel;
    LevelupSubPanel detailPanel;
    UISprite panelBg;
    UpgradePanel upgradePanel;

    Vector3 origBarPos;

    public void InitAwake()
    {
        shopPanel = GetComponentInChildren<ShopPanel>();
        detailPanel = GetComponentInChildren<LevelupSubPanel>();
        Transform upgradePanelTransform = transform.FindChild("UpgradePanel");
        panelBg = upgradePanelTransform.FindChild("Background").GetComponent<UISprite>();
        upgradePanel = upgradePanelTransform.GetComponent<UpgradePanel>();

        shopPanel.InitAwake();
        detailPanel.InitAwake();
        upgradePanel.InitAwake();
    }

    public void InitStart()
    {
        shopPanel.InitStart();
        detailPanel.InitStart();
        upgradePanel.InitStart();

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Leaves the GameObject's active state unchanged.
    /// </summary>
    public void ShowPanel()
    {
        UpdateCubeValue();
        panelBg.color = defaultColor;
        upgradePanel.SelectMenu(0);
    }

    public void SetBgColor(Color color)
    {
        panelBg.color = color;
    }

    public UpgradePanel GetUpgradePanel()
    {
        return upgradePanel;
    }

    public void UpdateCubeValue()
    {
        // Concatenating with "" turns the counts into label text, e.g. 250 becomes "250".
        mCubeValue.text = "" + GlobalGameData.instance.MCube;
        gCubeValue.text = "" + GlobalGameData.instance.GCube;
    }

    public void ClosePanel()
    {
        if (gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
    }
}
