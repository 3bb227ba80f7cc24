/*
 * Ends a stage at the exit door. Standing in its trigger shows the Go prompt and registers with
 * the ActionController. With at least one key, Action refreshes the stage-clear data, saves the
 * player's gun, health and shield to GlobalGameData, advances the level and shows the stage-clear
 * screen. Without a key it only shows the Find warning. Leaving the trigger hides the Go, Find and
 * End prompts and unregisters.
 */
using UnityEngine;

public class DoorToNext : MonoBehaviour, IActionControl {
    private GameObject actionArrow;

    private GameObject actionControllerObj;
    private ActionController actionController;
    private Player player;
    private PlayerHealth playerHealth;
    private PlayerStat playerStat;

    private GunController gunController;

    private GameObject message;
    private GameObject goMessage;
    private GameObject findMessage;
    private GameObject endMessage;

    private StageClearManager stageClearManager;
    private RoomManager roomManager;

    void Awake()
    {
        stageClearManager = GameObject.FindGameObjectWithTag("StageClear").GetComponent<StageClearManager>();
        roomManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<RoomManager>();
    }

    void Start()
    {
        // Uses the same AnvilArrow tag as Anvil, so both toggle the marker found under that tag.
        actionArrow = GameObject.FindGameObjectWithTag("AnvilArrow");
        actionControllerObj = GameObject.FindGameObjectWithTag("ActionController");

        if (actionControllerObj != null)
        {
            actionController = actionControllerObj.GetComponent<ActionController>();
        }

        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        playerHealth = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerHealth>();
        playerStat = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerStat>();
        gunController = player.GetComponent<GunController>();
        if (gunController == null)
        {
            Debug.Log("DoorToNext : gunController is null");
        }

        message = GameObject.FindGameObjectWithTag("Message");
        if (message == null)
        {
            Debug.Log("DoorToNext] message is null");
        }

        // Go, Find and End are children of the Message object, looked up by name.
        goMessage = message.transform.Find("Go").gameObject;
        if (goMessage == null)
        {
            Debug.Log("DoorToNext] goMessage is null");
        }

        findMessage = message.transform.Find("Find").gameObject;
        if (findMessage == null)
        {
            Debug.Log("DoorToNext] findMessage is null");
        }

        endMessage = message.transform.Find("End").gameObject;
        if (endMessage == null)
        {
            Debug.Log("DoorToNext] endMessage is null");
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
            
            goMessage.SetActive(true);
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

            goMessage.SetActive(false);
            findMessage.SetActive(false);
            endMessage.SetActive(false);
            actionController.Unregister();
        }
    }

    void SetGameDataBeforeTheNext()
    {
        //UI
        goMessage.SetActive(false);
        // Clearing the prompts here keeps them off behind the stage-clear screen.
        findMessage.SetActive(false);

        //player key
        playerStat.ResetKey();

        GlobalGameData.instance.ToNextLevel();

        //player status data
        GlobalGameData.instance.savedPlayerData.EquippedGun = gunController.GetEquippedGun();
        // Health and shield values are written to savedPlayerData next to the equipped gun.
        GlobalGameData.instance.savedPlayerData.HP = playerHealth.GetHealth();
        GlobalGameData.instance.savedPlayerData.shieldOn = playerHealth.enableShield;
        GlobalGameData.instance.savedPlayerData.shieldEnergy = playerHealth.GetShieldHealth();

        // Per-stage counters are zeroed for the stage that follows.
        GlobalGameData.instance.TotalEnemyNum = 0;
        GlobalGameData.instance.MaxEnemyNum = 0;
        GlobalGameData.instance.StagePlayTime = 0;
    }

    //go to the next room
    public void Action()
    {
        // A key count of zero or less blocks the exit; the door stays registered, so the player
        // can try again.
        if (playerStat.GetObtainedKey() <= 0)
        {
            Debug.Log("DoorToNext] you have no key!");

            //show warning message
            findMessage.SetActive(true);

            return;
        }

        // UpdateData runs before SetGameDataBeforeTheNext zeroes TotalEnemyNum, MaxEnemyNum and
        // StagePlayTime, so anything it reads from them still holds this stage's values.
        stageClearManager.UpdateData();
        SetGameDataBeforeTheNext();
        
        stageClearManager.Show();
    }
}
