/*
 * A test button that adds addMoney to the GCube or MCube balance depending on gcube, passing false
 * as the second argument.
 */
using UnityEngine;

public class MoneyTestButton : MonoBehaviour {

	public int addMoney;
	public bool gcube;

	public void ClickedButton()
	{
		if(gcube)
			GlobalGameData.instance.AddGCube(addMoney, false);
		else
			GlobalGameData.instance.AddMCube(addMoney, false);
	}

}
