/*
 * A door trigger that reacts when the player enters. It shows the shared door arrow and the "Next"
 * message, places the arrow at this door's side of the current room or at a fixed spot for a boss
 * door, gives the arrow this door and the player's collider, and registers the arrow with the
 * ActionController. Leaving undoes this and unregisters. Start looks up the arrow, room manager,
 * action controller and message objects by tag, then calls the virtual Init. Subclasses add
 * behaviour through Init, AdditionalTriggerEnter and AdditionalTriggerExit.
 */
using UnityEngine;

public class DoorCtrl : MonoBehaviour {

    public string cardinalPoint;    // 동서남북
    public bool isBossDoor;

    GameObject actionControllerObject;
    ActionController actionController;

    GameObject messageRoot;
    GameObject goMessage;
    GameObject findMessage;

    int nextRoom;   // 이동하는 방
    int currRoom;   // 현재 있는 방
    /// <summary>
    /// Indexes doorArrowPos and turns the arrow by 90 degrees per step, so it must be 0 to 3.
    /// </summary>
    int type;       // 북0, 북동쪽1, 남동쪽2, 남서쪽3
    public bool transparent;

    Vector3[] doorMove;
    Vector3[] doorArrowPos;

    public float alpha = 0.5f;

    GameObject doorArrow;
    DoorArrow doorArrowScript;
    Transform doorArrowTransform;

    GameObject roomManagerObject;
    RoomManager roomManager;

    #region Property for nextRoom, currRoom, type

    public int NextRoom
    {
        get
        {
            return nextRoom;
        }
        
        set
        {
            nextRoom = value;
        }
    }

    public int CurrRoom
    {
        get
        {
            return currRoom;
        }

        set
        {
            currRoom = value;
        }
    }

    public int Type
    {
        get
        {
            return type;
        }

        set
        {
            type = value;
        }
    }

    #endregion

    #region Unity function

    // Use this for initialization
    void Awake()
    {
        doorMove = new Vector3[4];
        // One unit direction per type, in the order +z, +x, -z, -x.
        doorMove[0] = new Vector3(0, 0, 1);
        doorMove[1] = new Vector3(1, 0, 0);
        doorMove[2] = new Vector3(0, 0, -1);
        doorMove[3] = new Vector3(-1, 0, 0);

        doorArrowPos = new Vector3[4];

        // Arrow offsets for each type, added to the position RoomManager.GetRoomPos returns for
        // the current room.
        doorArrowPos[0] = new Vector3(8f, 0.5f, -1.2f);
        doorArrowPos[1] = new Vector3(15.2f, 0.5f, -8);
        doorArrowPos[2] = new Vector3(8f, 0.5f, -16.5f);
        doorArrowPos[3] = new Vector3(-0.5f, 0.5f, -8);
    }
	// Use this for initialization
	void Start () {

        doorArrow = GameObject.FindGameObjectWithTag("DoorArrow");
        if(doorArrow != null)
        {
            doorArrowScript = doorArrow.GetComponent<DoorArrow>();
            doorArrowTransform = doorArrow.transform;
        }

        roomManagerObject = GameObject.FindGameObjectWithTag("GameManager");
        if(roomManagerObject != null)
        {
            roomManager = roomManagerObject.GetComponent<RoomManager>();
        }

        if(transparent)
        {
            // Only the alpha of the material color changes. Reading renderer.material gives this
            // renderer its own material instance, so other doors sharing the material are not
            // affected.
            SetTransparent(alpha);
        }
        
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

        findMessage = messageRoot.transform.Find("Find").gameObject;
        if (findMessage == null)
        {
            Debug.Log("DoorToNext] findMessage is null");
        }

        Init();

    }

    void SetTransparent(float alpha)
    {
        Renderer renderer = this.gameObject.GetComponent<Renderer>();

        renderer.material.color = new Color(renderer.material.color.r,
                                        renderer.material.color.g,
                                        renderer.material.color.b,
                                        alpha);
    }

    #endregion

    #region Virtual function

    public virtual void AdditionalTriggerEnter()
    { }

    public virtual void AdditionalTriggerExit()
    { }

    public virtual void Init()
    {

    }

    #endregion

    #region about Trigger

    void OnTriggerEnter(Collider other)
    {   
        // While GlobalGameData is in Rampage, entering a door shows nothing and registers nothing.
        if(GlobalGameData.instance.Rampage)
        {
            return;
        }

        if (doorArrow != null && other.CompareTag("Player"))
        {
            doorArrowScript.ShowArrow(true);
           
            goMessage.SetActive(true);
            doorArrowScript.isBossDoor = isBossDoor;

            Vector3 roomPos = roomManager.GetRoomPos(currRoom);

            // Example: type 1 in a room at (32, 0, 0) puts the arrow at (47.2, 0.5, -8) turned 90
            // degrees about y. A boss door instead moves it to (-256, 0, -256) and leaves its
            // rotation unchanged.
            if (isBossDoor)
            {
                doorArrowTransform.position = new Vector3(-256f, 0, -256f);
            }
            else
            {
                doorArrowTransform.position = doorArrowPos[type] + roomPos;
                doorArrowTransform.rotation = Quaternion.AngleAxis(90 * type, Vector3.up);
            }

            // The arrow gets this door and the player's collider before it is registered with the
            // action controller.
            SetDoorArrow(other, this);
            actionController.Register(doorArrow);

            AdditionalTriggerEnter();
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (doorArrow != null && other.CompareTag("Player"))
        {
            // Only a boss door hides the "Find" message when the player leaves.
            if(isBossDoor)
            {
                findMessage.SetActive(false);
            }
            
            doorArrowScript.ShowArrow(false);
            // Clearing OtherObject undoes what SetDoorArrow set on entry.
            doorArrowScript.OtherObject = null;

            goMessage.SetActive(false);
            actionController.Unregister();

            AdditionalTriggerExit();
        }
    }

    public void SetDoorArrow(Collider other, DoorCtrl door)
    {
        doorArrowScript.SetCurrDoor(door);
        doorArrowScript.OtherObject = other;
    }

    #endregion
}
