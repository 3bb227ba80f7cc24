using UnityEngine;

public class UIScaler : MonoBehaviour {
	public float sizeRatio;
	public float posRatio;

	private RectTransform rawRect;

	void Awake(){
		rawRect = GetComponent<RectTransform> ();	
		SetPos ();
	}

	public void SetPos(){
		float height = Screen.height * sizeRatio;
		float scale = height / rawRect.rect.height;
		float width = rawRect.rect.width * scale;
		rawRect.sizeDelta = new Vector2 (width, height);
	}
}
