/*
 * Runs the loading screen. It draws a throwaway Vectrosity line once, then runs two coroutines
 * side by side: one fades the loadCubes sprites in turn, and the other loads the "main" scene
 * asynchronously. The fade loop never ends by itself and stops only when this object goes away, as
 * a single-mode scene load unloads the current scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;

using Vectrosity;

using UnityEngine.SceneManagement;

public class GameLoading : MonoBehaviour
{
	public UISprite[] loadCubes;

	public float fadeTime = 1f;
	
	void Start()
    {
        LinePreLoad_workaround();
		StartGame();	
	}
	
	/// <summary>
	/// Builds a two-point line at the origin, draws it once while active and then deactivates it;
	/// the line is kept only in a local variable.
	/// </summary>
	void LinePreLoad_workaround()
	{
		VectorLine laserLine;
		
		List<Vector2> laserPoints = new List<Vector2>();
                                     
		laserPoints.Add (Vector2.zero);
		laserPoints.Add (Vector2.zero);
		laserLine = new VectorLine("laser", laserPoints, 5.0f);
		laserLine.color = Color.yellow;
		laserLine.points2[0] = Vector2.zero;
		laserLine.points2[1] = Vector2.zero;
		laserLine.active = true;
		laserLine.Draw();
		laserLine.active = false;
	}
	
	void StartGame()
	{
		// Both coroutines are started by name in the same frame and advance together each frame.
		StartCoroutine("LoadImage");	
		StartCoroutine("GameLoad");	
	}
	
	IEnumerator LoadImage()
	{
		float percent = 0f;
		float fadeSpeed = 1.0f / fadeTime;
		
		float alphaBase = 1.0f;
		float alphaMult = 1.0f;
		
		int index = 0;
		
		// Needs at least one entry in loadCubes, since index 0 is read at once. With fadeTime 1,
		// each cube fades over about one second. After the last cube the direction flips: one
		// cycle runs alpha from 1 to 0, and the next runs it from 0 to 1 (base 0, multiplier -1).
		while(true)
		{
			while(percent < 1.0f)
			{
				percent += Time.deltaTime * fadeSpeed;
				loadCubes[index].alpha = alphaBase - (alphaMult * percent);
				yield return null;
			}
			
			index = (index + 1) % loadCubes.Length;
			percent = 0f;
			
			// 한 사이클을 돌았다
			if (index == 0)
			{
				if( alphaBase == 0f)
				{
					alphaBase = 1.0f;	
				}
				else
				{
					alphaBase = 0.0f;	
				}
				
				// 사이클을 돌면 Up / Down 교체 
				alphaMult *=  -1;
			}
		}
	}
	
	IEnumerator GameLoad()
	{
		AsyncOperation async = SceneManager.LoadSceneAsync("main");
		
		while(!async.isDone)
		{
			yield return null;
		}
	}
}
