/*
 * A component with an empty InitAwake hook and no state.
 */
using UnityEngine;

public class ShopInApp : MonoBehaviour {

	public void InitAwake() {
	}
}
