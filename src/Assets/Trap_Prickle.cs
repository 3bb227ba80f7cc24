/*
 * A spike trap. When the player enters the trigger, it waits upDelay and then raises the first
 * child tagged Trap_Prickle by upDiff. After the player leaves, it waits downDelay and lowers the
 * spikes again, unless the player has come back in. Saving and loading cover only the base
 * position and rotation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Trap_Prickle : ObjectInfo {

	/// Prickle Object Transform
	private Transform prickle;

	// Prickle original position value
	private Vector3 origPos;
	
	private Transform myTransform;
	
	// Blade up delay time
	public float upDelay = 0.5f;
	
	// Blade back down delay time
	public float downDelay = 2.0f;
	
	// Distance from originPos
	public float upDiff = 1.0f;
	
	// Blade is going up?
	private bool prickleIsUp;
	
	// Player is in the trap?
	private bool playerIsInTrap;

	void Awake ()
	{
		myTransform = transform;
	}

	void Start () {
		prickleIsUp = false;
		playerIsInTrap = false;
		// Iterating a Transform visits only its direct children, and the first match is the one
		// used.
		foreach (Transform child in myTransform)
		{
			if (child.CompareTag("Trap_Prickle"))
			{
				prickle = child;
				break;
			}
		}
		
		if (prickle != null)
		{
			origPos = prickle.position;
		}
	}

	private IEnumerator PrickleDown()
	{
		yield return new WaitForSeconds(downDelay);
		// The check runs once the delay ends, so a player who came back in during the wait keeps
		// the spikes up.
		if (prickleIsUp && !playerIsInTrap)
		{
			prickle.position = origPos;
			prickleIsUp = false;
		}
	}
	
	private IEnumerator PrickleUp()
	{
		yield return new WaitForSeconds(upDelay);
		// Repeated enters start several coroutines; the flag keeps the spikes from being raised
		// more than once.
		if (!prickleIsUp)		{
			prickleIsUp = true;
			Vector3 movePos = this.origPos;
			// Example: origPos.y 0 and upDiff 1 put the spikes at y 1.
			movePos.y = origPos.y + upDiff;
			prickle.position = movePos;		
		}
	}
	
	void OnTriggerEnter(Collider other) {
		if (other.CompareTag("Player")) {
			playerIsInTrap = true;
			StartCoroutine(PrickleUp());
		}
	}
	
	void OnTriggerExit(Collider other) {
		if (other.CompareTag("Player")) {
			playerIsInTrap = false;
			StartCoroutine(PrickleDown());
		}
	}
	
	public override string GetInfo()
	{
		objectPosition = myTransform.position;
		objectRotation = myTransform.rotation;
		string infoString = base.GetInfo();
		// The data goes through JSON without any fields of its own being added.
		Dictionary<string, object> infoDic = Json.Read(infoString);
		
		return Json.Write(infoDic);
	}
	
	public override void SetInfo(Dictionary<string, object> dicInfo, Vector3 basePos)
	{
		base.SetInfo(dicInfo, basePos);
		
		myTransform.position = this.objectPosition;
		myTransform.rotation = this.objectRotation;
	}
}
