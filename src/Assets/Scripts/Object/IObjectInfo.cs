using UnityEngine;
using System.Collections.Generic;

// 방 배치 정보로 저장/로딩되는 오브젝트 (SaveRoomInfo, LoadRoomInfo)
public interface IObjectInfo
{
	string GetInfo();
	void SetInfo(Dictionary<string, object> dicInfo, Vector3 basePos);
	string GetName();
}
