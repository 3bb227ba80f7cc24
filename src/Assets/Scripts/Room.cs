using UnityEngine;

/// <summary>
/// Plain data for one room of the generated layout.
/// </summary>
public class Room {
    public int type;	//room type, check GameConst.ROOM_*
    public int distance;	//distance from start_room, start_room = 0
                            //door exists when | currDistance - 1 = nextDistance | or | currDistance + 1 = nextDistance |
    public bool fill;   //is this room already filled

    private bool isEvent;           //for event
    public bool IsEvent
    {
        get { return isEvent; }
        set { isEvent = value; }
    }

    /// <summary>
    /// A value of -1 marks type and distance as not yet assigned.
    /// </summary>
    public Room()
    {
        type = -1;
        distance = -1;
        fill = false;
    }
}
