// objects in a room: started when the room becomes active, stopped when it is left (RoomManager.SetRoomActive)
public interface IObjectControl
{
	void StartObject();
	void StopObject();
}
