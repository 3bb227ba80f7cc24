/*
 * Portal to another stage. In its trigger it shows the Next prompt and registers with the
 * ActionController. Action hands StagePortalManager the stage to go to and shows its panel.
 * Leaving hides the prompt and unregisters.
 */
using UnityEngine;

public class StagePortal : MonoBehaviour, IActionControl {
    private StagePortalManager stagePortalManager;
    private ActionController actionController;
    private GameObject messageRoot;
    private GameObject goMessage;

    /// <summary>
    /// Stage number handed to StagePortalManager when the action fires.
    /// </summary>
    public int targetStage;

    void Awake()
    {
        actionController = GameObject.FindGameObjectWithTag("ActionController").GetComponent<ActionController>();
        messageRoot = GameObject.FindGameObjectWithTag("Message");
        if (messageRoot == null)
        {
            Debug.Log("DoorToNext] message is null");
        }
        goMessage = messageRoot.transform.Find("Next").gameObject;
        if (goMessage == null)
        {
            Debug.Log("DoorToNext] goMessage is null");
        }

        stagePortalManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<StagePortalManager>();
    }

	void Start () {
		
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            goMessage.SetActive(true);
            actionController.Register(gameObject);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            goMessage.SetActive(false);
            actionController.Unregister();
        }
    }

    public void Action()
    {
        // The target is written before ShowPanel, so the shared manager already holds this
        // portal's stage when the panel opens.
        stagePortalManager.TargetStage = targetStage;
        stagePortalManager.ShowPanel();
    }
}
