/*
 * Saves and restores a scene object's transform as text. GetInfo turns the world position and
 * rotation into strings ending in "f" and writes them, with objectName, through Json.Write.
 * SetInfo reads the same shape back and offsets the position by a base point.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ObjectInfo : MonoBehaviour, IObjectInfo
{
	public string objectName;

	protected Vector3 objectPosition;
	protected Quaternion objectRotation;
	protected ArrayList posArray;
	protected ArrayList rotateArray;
	
	public virtual string GetInfo() 
	{
		Dictionary<string, object> dic = new Dictionary<string, object>();
		
		objectPosition = transform.position;
		objectRotation = transform.rotation;
		
		posArray = new ArrayList();
		// Each component is stored as text such as "1.5f"; SetInfo drops the last character to
		// parse it back.
		posArray.Add(objectPosition.x + "f");
		posArray.Add(objectPosition.y + "f");
		posArray.Add(objectPosition.z + "f");
		
		dic.Add("position", posArray);
		
		rotateArray = new ArrayList();               
		rotateArray.Add(objectRotation.x + "f");
		rotateArray.Add(objectRotation.y + "f");
		rotateArray.Add(objectRotation.z + "f");
		rotateArray.Add(objectRotation.w + "f");
		
		dic.Add("rotation", rotateArray);
		
		dic.Add("objectName", objectName);
		
		return Json.Write(dic);
	}
	
	public virtual void SetInfo(Dictionary<string, object> dicInfo, Vector3 basePos) 
	{
		// Expects string arrays under "position" and "rotation", each entry ending in one suffix
		// character; any other value type fails the cast. Only the position gets basePos added: a
		// stored (1,0,2) with basePos (10,0,0) lands at (11,0,2).
		string[] position = (string[])dicInfo["position"];
		objectPosition = new Vector3(float.Parse(position[0].Substring(0, position[0].Length - 1)),
									 float.Parse(position[1].Substring(0, position[1].Length - 1)),
									 float.Parse(position[2].Substring(0, position[2].Length - 1)));
		objectPosition += basePos;
		
		string[] rotation = (string[])dicInfo["rotation"];
		objectRotation = new Quaternion(float.Parse(rotation[0].Substring(0, rotation[0].Length - 1)),
										float.Parse(rotation[1].Substring(0, rotation[1].Length - 1)),
										float.Parse(rotation[2].Substring(0, rotation[2].Length - 1)),
										float.Parse(rotation[3].Substring(0, rotation[3].Length - 1)));
		
		transform.position = objectPosition;
		transform.rotation = objectRotation;
	}
	
	public string GetName()
	{
		return objectName;
	}
}
