/*
 * Minimap built from room sprites. MakeMinimap adds one copy of the room template per grid cell,
 * and SetPlayerPos moves a single player icon on the same grid. ToggleMap shows or hides the panel
 * and the icon together.
 */
using UnityEngine;

public class UIMiniMap : MonoBehaviour {

	public GameObject miniMapPanel;
	private UIRoot root;

	public GameObject miniPlayer;
	public GameObject miniAnvil;
	private GameObject playerIcon; 

	private Transform myTransform;

	public UISprite room;

	const int mapWidth = 10;
	const int mapHeight = 10;

	private bool drawMap;

	private float cx;
	private float cy;

	private float spacing;

	private Quaternion originRotate;

	void Awake () {
		myTransform = transform;
		cx = myTransform.position.x;
		cy = myTransform.position.y;

		miniMapPanel.SetActive (false);
		drawMap = false;
		playerIcon = NGUITools.AddChild(miniMapPanel, miniPlayer);
		playerIcon.SetActive (false);
		root = NGUITools.FindInParents<UIRoot>(gameObject);
		originRotate = miniMapPanel.transform.localRotation;
		// Spacing is 6% of the screen height scaled by the root's pixel adjustment, e.g. 1080 ×
		// 0.06 × 1 = 64.8, so cell (2, -1) lands at (cx + 129.6, cy - 64.8).
		spacing = Screen.height * 0.06f * root.pixelSizeAdjustment;
	}

	public void MakeMinimap(float x, float y, int type){
		GameObject mySprite = NGUITools.AddChild (miniMapPanel, room.gameObject);
		mySprite.transform.localPosition = new Vector2 (cx + (x * spacing), cy +  (y * spacing));
		
	}

	public void ToggleMap (){
		if (!drawMap) {
			miniMapPanel.SetActive(true);
			playerIcon.SetActive (true);

			drawMap = true;			
		}
		else {
			miniMapPanel.SetActive(false);
			playerIcon.SetActive (false);
			drawMap = false;
		}
	}

	public void SetMinimapPos(){
		miniMapPanel.transform.localRotation = Quaternion.Euler (new Vector3 (60, 0, 45));
	}

	public void OriginMinimapPos(){
		miniMapPanel.transform.localRotation = originRotate;
	}

	public void SetPlayerPos(Vector2 roomPos){
		// The panel is set back to its saved rotation while the icon moves, then tilted to 60, 0,
		// 45 again.
		OriginMinimapPos ();

		playerIcon.transform.localPosition = new Vector3(cx + (roomPos.x * spacing), cy + (roomPos.y * spacing), 0);

		SetMinimapPos ();
	}
}
