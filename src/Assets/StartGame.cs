/*
 * Title-screen actions. They start a new game by resetting global data and loading the OpeningAni
 * scene asynchronously, load that scene directly, or wipe PlayerPrefs and reload the saved data.
 */
using UnityEngine;
using System.Collections;

public class StartGame : MonoBehaviour
{
public AudioSource startGameSound;	
	public void NextScene()	{
		StartCoroutine ("GameLoad");
	}

	public void GameStart()
	{
		// A new game resets global data, sets HP and Stage to 0, and saves to slot 0 before the
		// scene load starts.
		GlobalGameData.instance.Reset();
		GlobalGameData.instance.savedPlayerData.HP = 0;
		GlobalGameData.instance.Stage = 0;
		GlobalGameData.instance.TempGameSave(0);
		StartCoroutine ("GameLoad");
	}

	public void GameReset()
	{
		// DeleteAll removes every PlayerPrefs key before TempGameLoad reads the data back.
		PlayerPrefs.DeleteAll();
		GlobalGameData.instance.TempGameLoad();
	}
	
	IEnumerator PlaySound()
	{
		startGameSound.Play();
		yield return new WaitForSeconds(2);
		StartCoroutine("GameLoad");
	}

	IEnumerator GameLoad () {
		AsyncOperation async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("OpeningAni");
		while (!async.isDone) {
			yield return null;
		}
	}

}
