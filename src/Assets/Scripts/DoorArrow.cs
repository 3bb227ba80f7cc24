/*
 * Moves the player between rooms through a door, with a fade to black. Action checks the boss-door
 * key and computes camera and player positions for the room behind currDoor. It then starts a
 * chain of coroutines: CloseTheCurtain fades the curtain in, OpenTheCurtain moves the camera and
 * starts the next room before fading out, and AfterOpenTheCurtain places the player and restores
 * normal status. SetCurrDoor must be called before Action, and OtherObject must hold the player's
 * collider, or the move is cancelled. The interaction button stays disabled until the move ends or
 * is cancelled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DoorArrow : MonoBehaviour, IActionControl {
    public UISprite curtain;
    public SkinnedMeshRenderer meshRenderer;
    private Transform mainCameraTransform;

    private GameObject player;
    private Transform playerTransform;
    private Player playerScript;
    private PlayerStat playerStat;
    private GameObject messageRoot;
    private GameObject findMessage;

    private GameObject gameManagerObj;
    private MinimapManager minimapManager;
    private GameManager gameManager;
    private TutorialManager tutoManager;

    /// <summary>
    /// When true, Action needs at least one obtained key and turns the minimap off before moving.
    /// </summary>
    public bool isBossDoor;

    private Vector3 offset;
    public Vector3 Offset
    {
        get { return offset; }
        set { offset = value; }
    }

    private Collider otherObject;
    public Collider OtherObject
    {
        get { return otherObject; }
        set { otherObject = value; }
    }

    private DoorCtrl currDoor;      // current door!

    private GameObject roomManagerObject;
    private RoomManager roomManager;

    private float curtainFadeTime = 0.5f;
    private float curtainWaitTime = 0.2f;

    private Vector3[] nextDoorPos;
    private Vector3 nextPlayerPos;
    private Vector3 nextCameraPos;

    /// <summary>
    /// Camera placement relative to a room's position, added to the next room's GetRoomPos result.
    /// </summary>
    private Vector3 cameraPosOffset = new Vector3(7f, 3f, -9f);
    

    void Awake()
    {
        gameManagerObj = GameObject.FindGameObjectWithTag("GameManager");
        minimapManager = gameManagerObj.GetComponent<MinimapManager>();
        gameManager = gameManagerObj.GetComponent<GameManager>();
        tutoManager = GameObject.FindGameObjectWithTag("TutorialManager").GetComponent<TutorialManager>();
    }

    void Start()
    {
        mainCameraTransform = Camera.main.transform;
        player = GameObject.FindGameObjectWithTag("Player");
        if (player != null)
        {
            playerTransform = player.transform;
            playerScript = player.GetComponent<Player>();
            playerStat = player.GetComponent<PlayerStat>();
        }

        roomManagerObject = GameObject.FindGameObjectWithTag("GameManager");
        if (roomManagerObject != null)
        {
            roomManager = roomManagerObject.GetComponent<RoomManager>();
        }

        messageRoot = GameObject.FindGameObjectWithTag("Message");
        if (messageRoot == null)
        {
            Debug.Log("DoorToNext] message is null");
        }

        findMessage = messageRoot.transform.Find("Find").gameObject;
        if (findMessage == null)
        {
            Debug.Log("DoorToNext] findMessage is null");
        }

        curtain.alpha = 0f;
        curtain.gameObject.SetActive(true);

        currDoor = null;

        // Player landing offsets inside a room, indexed by currDoor.Type, so Type must be 0 to 3;
        // for example, Type 1 puts the player at the room position plus (1.9, 0, -8.1).
        nextDoorPos = new Vector3[4];
        nextDoorPos[0] = new Vector3(8.1f, 0f, -14.1f);
        nextDoorPos[1] = new Vector3(1.9f, 0f, -8.1f);
        nextDoorPos[2] = new Vector3(8.1f, 0f, -1.9f);
        nextDoorPos[3] = new Vector3(14.1f, 0f, -8.1f);
    }

    public void Action()
    {
        gameManager.EnableInteractionButton(false);

        if (tutoManager.IsEnabledTutorial && tutoManager.IsPlaying)
        {
            tutoManager.EndTutorial();
        }

        // The player enters room-change status before the checks, so each early return below
        // restores PlayerNormalStatus.
        playerScript.PlayerChangeRoomStatus();

        if (isBossDoor)
        {
            if (playerStat.GetObtainedKey() <= 0)
            {
                Debug.Log("DoorToNext] you have no key!");

                findMessage.SetActive(true);

                playerScript.PlayerNormalStatus();
                gameManager.EnableInteractionButton(true);

                return;
            }

            minimapManager.OffMap();
        }

        if (otherObject && otherObject.CompareTag("Player"))
        {
            //global position = current room position + next door offset
            Vector3 nextRoomPos = roomManager.GetRoomPos(currDoor.NextRoom);

            // For example, a next room at (20, 0, 0) puts the camera at (27, 3, -9).
            nextCameraPos = nextRoomPos + cameraPosOffset;
            nextPlayerPos = nextRoomPos + nextDoorPos[currDoor.Type];
        }
        else
        {
            Debug.Log("otherObject is null");
            playerScript.PlayerNormalStatus();
            gameManager.EnableInteractionButton(true);
            return;
        }

        // The current room stops before the fade begins, while the next room starts only in
        // OpenTheCurtain, once the screen is black.
        playerScript.StopCurrRoom();
        StartCoroutine("CloseTheCurtain");
    }

    IEnumerator CloseTheCurtain()
    {
        float alpha = 0f;
        // fadeSpeed turns the 0.5 second fade time into 2 alpha per second, so full opacity takes
        // about curtainFadeTime.
        float fadeSpeed = 1f / curtainFadeTime;

        while (alpha < 1f)
        {
            alpha += Time.deltaTime * fadeSpeed;
            curtain.alpha = alpha;
            
            yield return new WaitForFixedUpdate();
        }

        // Alpha is pinned to exactly 1 because the last step usually overshoots.
        curtain.alpha = 1f;

        StartCoroutine("OpenTheCurtain");
    }

    IEnumerator OpenTheCurtain()
    {
        float alpha = 0f;
        float fadeSpeed = 1f / curtainFadeTime;

        // The screen stays black for curtainWaitTime before the camera jumps.
        yield return new WaitForSeconds(curtainWaitTime);

        mainCameraTransform.position = nextCameraPos;
        // Uses the same currDoor.NextRoom that Action used to compute the positions.
        playerScript.StartNextRoom(currDoor.NextRoom);

        yield return new WaitForFixedUpdate();

        alpha = 0f;

        while (alpha < 1f)
        {
            alpha += Time.deltaTime * fadeSpeed;
            // The rising value is inverted, so the curtain goes from 1 to 0 over the same
            // duration.
            curtain.alpha = 1 - alpha;

            yield return new WaitForFixedUpdate();
        }

        curtain.alpha = 0f;

        StartCoroutine("AfterOpenTheCurtain");
    }

    //player move can't occur when
    //camera is off sync with player position
    IEnumerator AfterOpenTheCurtain()
    {
        yield return new WaitForFixedUpdate();

        // The player is placed only after the curtain has fully opened and one more fixed step has
        // passed; control and the interaction button come back after that.
        playerTransform.position = nextPlayerPos;

        playerScript.PlayerNormalStatus();
        gameManager.EnableInteractionButton(true);
    }

    /// <summary>
    /// Selects the door whose NextRoom and Type drive the next Action; changing it during a
    /// transition changes where OpenTheCurtain sends the player.
    /// </summary>
    public void SetCurrDoor(DoorCtrl door)
    {
        currDoor = door;
    }

    /// <summary>
    /// Hides or shows only the arrow mesh; the object and this script stay active.
    /// </summary>
    public void ShowArrow(bool enable)
    {
        meshRenderer.enabled = enable;
    }
}
