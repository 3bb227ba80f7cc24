/*
 * Shows the test object while a touch falls inside this RectTransform's rect and hides it
 * otherwise. Each touch overwrites the result, so the last touch in the array decides.
 */
using UnityEngine;

public class ScaleTest : MonoBehaviour {
	public GameObject test;
	private RectTransform rawRect;

	void Start () {
		rawRect = GetComponent<RectTransform>();
		test.SetActive(true);
	}
	
	void Update () {
		int touchCount = Input.touchCount;
		Touch [] touches = Input.touches;
		for (int i = 0; i < touchCount; i++) {
			if(rawRect.rect.Contains(touches[i].position))
			{
				test.SetActive(true);
			}
			else
			{
				test.SetActive(false);
			}
		}
	}
}
