using UnityEngine;

public class Anvil : MonoBehaviour, IActionControl {
	private GameObject upgradePanel;
    private GameObject actionArrow;
    private ActionController actionController;

    void Start()
    {
        actionController = GameObject.FindGameObjectWithTag("ActionController").GetComponent<ActionController>();
        upgradePanel = GameObject.FindGameObjectWithTag("UpgradePanel");
        actionArrow = GameObject.FindGameObjectWithTag("AnvilArrow");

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
        if (upgradePanel != null)
        {
            upgradePanel.SetActive(true);
        }
    }
}
