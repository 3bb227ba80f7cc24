/*
 * A saw hazard that spins and slides back and forth along X or Z between two offsets from its
 * start position, and hurts the player on contact. Its settings go through ObjectInfo's GetInfo
 * and SetInfo as JSON. Update does nothing until active is set, either by StartObject or by
 * SetInfo.
 */
using UnityEngine;
using System.Collections.Generic;


public class SawBlade : ObjectInfo, IObjectControl {
	public float posFrom;
	public float posTo;
	public bool direction;
	public float rotateSpeed = 5f;
	public float moveSpeed = 2f;
	public float damage = 20f;
	public bool active;

	private Vector3 startPos;
	private Transform myTransform;

	void Awake ()	{
		myTransform = transform;	
	}

	void Start () {
		startPos = myTransform.position;
		// The configured spin sign is flipped once here. After that it flips again at every
		// bounce, so the spin reverses whenever the travel direction does.
		rotateSpeed *= -1;
	}

	void Update () {
		if (!active) {	return;	}

		myTransform.Rotate(Vector3.forward, Time.deltaTime * rotateSpeed);
		if (direction) {
			MoveX();
		} else {
			MoveZ();
		}
	}

	void MoveX() {
		Vector3 nextPos = myTransform.position;
		nextPos.x += moveSpeed * Time.deltaTime;
		myTransform.position = nextPos;

		// Both speeds flip once the blade passes either bound. Example: start x 0, posFrom -2,
		// posTo 2, moveSpeed 2: it moves up to x 2, then runs at -2 down to x -2. The start must
		// lie strictly between the offsets (posFrom < 0 < posTo). Otherwise the condition holds on
		// every frame and the blade keeps reversing in place.
		if (myTransform.position.x <= startPos.x + posFrom || myTransform.position.x >= startPos.x + posTo) {
			moveSpeed *= -1;
			rotateSpeed *= -1;
		}
	}

	void MoveZ() {
		Vector3 nextPos = myTransform.position;
		nextPos.z += moveSpeed * Time.deltaTime;
		myTransform.position = nextPos;
		
		if (myTransform.position.z <= startPos.z + posFrom || myTransform.position.z >= startPos.z + posTo) {
			moveSpeed *= -1;
			rotateSpeed *= -1;
		}
	}

	void OnTriggerEnter(Collider other) {
		if (other.CompareTag ("Player")) {
			var player = other.GetComponent<IDamagable> ();
			if (player != null) {
				// The hit point and hit direction are passed as zero vectors.
				player.TakeHit (damage, Vector3.zero, Vector3.zero);
			}
		}
	}

	public override string GetInfo()
	{
		// The live transform is copied into the base fields first, so base.GetInfo serializes
		// where the blade is now.
		objectPosition = myTransform.position;
		objectRotation = myTransform.rotation;
		string infoString = base.GetInfo();
		Dictionary<string, object> infoDic = Json.Read(infoString);
		// Each value is stored as a string with a type letter on the end ("f" for float, "b" for
		// bool). SetInfo removes that last character before parsing. For example, a bool is saved
		// as "Trueb" and parsed back from "True".
		infoDic.Add("rotateSpeed", rotateSpeed + "f");
		infoDic.Add("moveSpeed", moveSpeed + "f");
		infoDic.Add("damage", damage + "f");
		infoDic.Add("posFrom", posFrom + "f");
		infoDic.Add("posTo", posTo + "f");
		infoDic.Add("direction", direction + "b");
		return Json.Write(infoDic);
	}

	public override void SetInfo(Dictionary<string, object> dicInfo, Vector3 basePos)
	{
		base.SetInfo(dicInfo, basePos);
		string rotValue = dicInfo["rotateSpeed"].ToString();
		rotateSpeed = float.Parse(rotValue.Substring(0, rotValue.Length - 1));
		
		string moveValue = dicInfo["moveSpeed"].ToString();
		moveSpeed = float.Parse(moveValue.Substring(0, moveValue.Length - 1));

		string damageValue = dicInfo["damage"].ToString();
		damage = float.Parse(damageValue.Substring(0, damageValue.Length - 1));

		string posFValue = dicInfo["posFrom"].ToString();
		posFrom = float.Parse(posFValue.Substring(0, posFValue.Length - 1));

		string posTValue = dicInfo["posTo"].ToString();
		posTo = float.Parse(posTValue.Substring(0, posTValue.Length - 1));

		string directionValue = dicInfo["direction"].ToString();
		direction = bool.Parse(directionValue.Substring(0, directionValue.Length - 1));

		myTransform.position = this.objectPosition;
		myTransform.rotation = this.objectRotation;
		// Loaded blades start moving right away, without waiting for StartObject.
		active = true;
	}

	#region IObjectControl implementation
	public void StartObject ()
	{
		active = true;
	}
	
	public void StopObject ()
	{
		active = false;
	}
	#endregion
}
