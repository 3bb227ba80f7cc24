/*
 * Writes the current scene's object layout to text files in a folder chosen by stage name and
 * number. SaveObjectsInfo builds the folder path and a timestamped file name, appends that file
 * name to room_list.txt, then appends one line for each GameObject that has an IObjectInfo
 * component, taken from its GetInfo string. strPath and roomObjectsFileName are set by
 * SaveObjectsInfo and read by both writers, so the writers only work after it has set them.
 */
using UnityEngine;
using System.IO;
using System.Text;

public class SaveRoomInfo : MonoBehaviour {
	private string strPath;
	private string roomListFileName = "room_list.txt";
	private string strPathBase = "Assets/Resources/RoomInfo/";
	private string roomObjectsFileName;
	public string stageName;
	public int stageNum;
	private GameObject[] roomObjects;

	// 각 방 배치 정보를 저장한 파일들의 리스트를 저장하는 파일을 씀
	private void SaveRoomListFile()
	{
		// Append mode means each save adds one more line to the list. The folder must already
		// exist, because FileStream does not create directories.
		FileStream fileStream = new FileStream(strPath + roomListFileName,
		       FileMode.Append,
		       FileAccess.Write);
		// Encoding.Unicode writes UTF-16, so anything that reads these files must use the same
		// encoding.
		StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.Unicode);
		streamWriter.WriteLine(roomObjectsFileName);
		streamWriter.Close();
	}

	// 각 방 배치 정보를 저장하는 파일 쓰기
	private void FileWrite(string strData)
	{
		FileStream fileStream = new FileStream(strPath + roomObjectsFileName,
		                                       FileMode.Append,
		                                       FileAccess.Write);
		StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.Unicode);
		streamWriter.WriteLine(strData);
		streamWriter.Close();
	}

	// 방 배치 정보를 저장하는 툴
	public void SaveStageInfo() {
		SaveObjectsInfo(this.stageName, this.stageNum);
	}

	// Object 정보 저장
	public void SaveObjectsInfo(string stageName, int stageNum)
	{
		strPath = strPathBase + stageName + "/" + stageNum.ToString() + "/";

		// FindObjectsOfType returns only the active objects in the scene, and the loop below
		// writes only those that carry IObjectInfo.
		roomObjects = (GameObject[])FindObjectsOfType(typeof(GameObject));
		IObjectInfo objectInfo;
		// The stamp is yyyyMMddHHmmss, fourteen digits with zero padding. Two saves within the
		// same second get the same file name, so their lines land in one file.
		string strSettingTime = System.DateTime.Now.Year.ToString() + System.DateTime.Now.Month.ToString("00")
						+ System.DateTime.Now.Day.ToString("00") + System.DateTime.Now.Hour.ToString("00")
						+ System.DateTime.Now.Minute.ToString("00") + System.DateTime.Now.Second.ToString("00");
		Debug.Log ( "Date : " + strSettingTime );
		roomObjectsFileName = "room_objects_" + strSettingTime + ".txt";
		SaveRoomListFile();

		foreach (var room in roomObjects)
		{
			objectInfo = room.GetComponent<IObjectInfo>();
			if (objectInfo != null)
			{
				FileWrite(objectInfo.GetInfo());
			}
		}
	}
}
