using UnityEngine;

// 인트로 만화 : 한 장씩 보여줌
public class AniSceneManager : MonoBehaviour {
	public GameObject[] images;

	private int current;

	void Start() {
		current = 0;
		for (int i = 0; i < images.Length; i++) {
			images[i].SetActive(i == current);
		}
	}

	// 다음 그림을 보여줌, 마지막 그림 이후면 true
	public bool ShowNextImage() {
		if (current + 1 >= images.Length) {
			return true;
		}

		images[current].SetActive(false);
		current++;
		images[current].SetActive(true);
		return false;
	}
}
