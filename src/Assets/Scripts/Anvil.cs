/*
 * Lets the player open the upgrade window from an anvil. Entering the trigger shows the arrow
 * marker and registers this object with the ActionController. Leaving hides the marker and
 * unregisters. Action forwards to the HUD upgrade button's ClickButton.
 */
using UnityEngine;

public class Anvil : MonoBehaviour, IActionControl {
	private GameObject upgradePanel;
	public UpgradePanelButton upgradePanelButton;	// 액션은 HUD 의 업그레이드 버튼처럼 창을 연다 (일시 정지, HUD 끔, ShowPanel)
    private GameObject actionArrow;
    private ActionController actionController;

    void Start()
    {
        actionController = GameObject.FindGameObjectWithTag("ActionController").GetComponent<ActionController>();
        upgradePanel = GameObject.FindGameObjectWithTag("UpgradePanel");
        actionArrow = GameObject.FindGameObjectWithTag("AnvilArrow");

        // Both objects are found by tag and may be absent. They start hidden, so the arrow appears
        // only when the player enters the trigger.
        if (actionArrow != null)
        {
            actionArrow.SetActive(false);
        }
        if (upgradePanel != null)
        {
            upgradePanel.SetActive(false);
        }
    }

	void OnTriggerEnter(Collider other)
	{
        if (other.CompareTag("Player"))
        {
            if (actionArrow != null)
            {
                actionArrow.SetActive(true);
            }

            actionController.Register(gameObject);
        }
	}

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            if (actionArrow != null)
            {
                actionArrow.SetActive(false);
            }

            actionController.Unregister();
        }
    }

    public void Action()
    {
        if (upgradePanelButton != null)
        {
            upgradePanelButton.ClickButton();
        }
    }
}
