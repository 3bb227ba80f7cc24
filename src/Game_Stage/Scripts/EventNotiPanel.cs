using UnityEngine;
using System.Collections;

// 이벤트 알림 패널 (0 : 레벨 클리어, 1 : 레벨업), 보상 G.Cube 지급
public class EventNotiPanel : MonoBehaviour {
	public GameObject[] notiTitles;		// type 별 제목
	public UILabel valueLabel;			// 보상 G.Cube
	public float showTime = 2.0f;

	void Start() {
		gameObject.SetActive(false);
	}

	public void ShowNotiPanel(int value, int type = 0) {
		GlobalGameData.instance.AddGCube(value, false);

		for (int i = 0; i < notiTitles.Length; i++) {
			notiTitles[i].SetActive(i == type);
		}
		valueLabel.text = "+" + value;

		gameObject.SetActive(true);
		StopCoroutine("HidePanel");
		StartCoroutine("HidePanel");
	}

	IEnumerator HidePanel() {
		yield return new WaitForSeconds(showTime);
		gameObject.SetActive(false);
	}
}
