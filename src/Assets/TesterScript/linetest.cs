using UnityEngine;

public class linetest : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Green diagonal from the bottom-left pixel to the top-right pixel of the screen.
		Vectrosity.VectorLine.SetLine(Color.green, new Vector2[] {new Vector2(0,0), new Vector2(Screen.width-1,Screen.height-1)});
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
