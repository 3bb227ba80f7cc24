/*
 * Resizes a RectTransform in Awake so that its height is sizeRatio of the screen height, scaling
 * its width by the same factor to keep its proportions.
 */
using UnityEngine;

public class UIScaler : MonoBehaviour {
	public float sizeRatio;
	public float posRatio;

	private RectTransform rawRect;

	void Awake(){
		rawRect = GetComponent<RectTransform> ();	
		SetSize ();
	}

	public void SetSize(){
		float height = Screen.height * sizeRatio;
		float scale = height / rawRect.rect.height;
		float width = rawRect.rect.width * scale;
		rawRect.sizeDelta = new Vector2 (width, height);
	}
}
