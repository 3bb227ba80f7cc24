/*
 * Advances the intro images and loads build scene 1 once ShowNextImage returns true.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NextImageButton : MonoBehaviour {

	public AniSceneManager aniSceneManager;

	public void ClickedButton(){
		if(aniSceneManager.ShowNextImage()) {
			Debug.Log("Go Main Menu");
			SceneManager.LoadScene(1);
		}
	}
}
