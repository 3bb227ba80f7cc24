/*
 * Plays the ending as a timed sequence. Start queues UI labels and sprites as DiagNode entries in
 * a linked list, and ShowDiag runs each entry as a coroutine that fades it in, holds it, fades it
 * out, then starts the coroutine for the next node. After the last node a short wait opens the
 * game clear panel, from which GoToMain loads the opening scene and resets the shared game data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class EndSceneManager : MonoBehaviour {
	public UILabel[] dadDiag;
	public UILabel[] enemyDiag;

	public UISprite sonSprite;
	public UISprite redBgSprite;
	public UILabel gameTitle;
	public UILabel companyName;

	public GameClearPanel gameClearPanel;

	LinkedList<DiagNode> diagList;

	void Awake () {
	
	}

	/// <summary>
	/// dadDiag and enemyDiag need at least two entries each. The last argument sets the Type bits:
	/// 1 fades in only, 2 fades out only and 3 does both, so an element shown by one node can be
	/// hidden by a later node.
	/// </summary>
	void Start () {
		diagList = new LinkedList<DiagNode>();

		diagList.AddLast(new DiagNode(dadDiag[0], 2.0f, 0.0f, 0.0f, 1));
		diagList.AddLast(new DiagNode(dadDiag[1], 2.0f, 2.0f, 0.0f, 1));

		diagList.AddLast(new DiagNode(dadDiag[0], 0f, 0.0f, 0.0f, 2));
		diagList.AddLast(new DiagNode(dadDiag[1], 0.0f, 0.0f, 0.0f, 2));

		// 아들 나옴
		diagList.AddLast(new DiagNode(sonSprite, 5f, 3f, 2f, 3));
			
		diagList.AddLast(new DiagNode(enemyDiag[0], 0.2f, 3.0f, 0f, 1));
		diagList.AddLast(new DiagNode(enemyDiag[1], 3.0f, 3.0f, 0f, 1));

		diagList.AddLast(new DiagNode(enemyDiag[0], 0f, 0.0f, 0.0f, 2));
		
		diagList.AddLast(new DiagNode(enemyDiag[1], 0f, 0.0f, 0.0f, 2));
		
		diagList.AddLast(new DiagNode(redBgSprite, 0.2f, 3f, 3f, 3));

		diagList.AddLast(new DiagNode(gameTitle, 1f, 2f, 1f, 3));

		diagList.AddLast(new DiagNode(companyName, 1f, 5f, 1f, 3));

		StartEndScene();
	}

	/// <summary>
	/// Fade speed is the reciprocal of the fade time: an IncTime of 2 adds about 0.5 alpha per
	/// second, so the fade takes about two seconds. A zero time sets alpha at once, and only a zero
	/// fade-out also deactivates the object.
	/// </summary>
	IEnumerator ShowDiag(LinkedListNode<DiagNode> listNode) {
		DiagNode diagNode = listNode.Value;

		float percent = 0.0f;
		Color color;
		float fadeSpeed;
		
		if ((diagNode.Type & 1) != 0) {
			percent = 0.0f;
			diagNode.Diag.gameObject.SetActive(true);
			
			if (diagNode.IncTime == 0f) {
				color = diagNode.Diag.color;
				color.a = 1.0f;
				diagNode.Diag.color = color;
			} else {
				fadeSpeed = 1 / diagNode.IncTime;

				while (percent < 1.0f) {
					percent += fadeSpeed * Time.deltaTime;
					color = diagNode.Diag.color;
					color.a = percent;
					diagNode.Diag.color = color;
					
					yield return null;
				}
			}
		}
		
		yield return new WaitForSeconds(diagNode.Interval);
		
		if ((diagNode.Type & 2) != 0) {
			percent = 0.0f;

			if (diagNode.DecTime == 0f) {
				color = diagNode.Diag.color;
				color.a = 0.0f;
				diagNode.Diag.color = color;
				diagNode.Diag.gameObject.SetActive(false);
			} else {
				fadeSpeed = 1 / diagNode.DecTime;

				while (percent < 1.0f) {
					percent += fadeSpeed * Time.deltaTime;
					color = diagNode.Diag.color;
					color.a = 1f - percent;
					diagNode.Diag.color = color;			
				
					yield return null;
				}
			}
		}
		
		// Starting the next node from the end of this one keeps the nodes strictly in sequence;
		// the final node hands over to ShowFinalScore.
		if (listNode.Next != null) {
			StartCoroutine(ShowDiag(listNode.Next));
		} else {
			StartCoroutine(ShowFinalScore());
		}
	}

	IEnumerator ShowFinalScore() {		
		yield return new WaitForSeconds(1f);
		gameClearPanel.ShowPanel();
	}

	public void StartEndScene() {
		StartCoroutine(ShowDiag(diagList.First));
	}

	public void GoToMain() {
		StartCoroutine("GameLoad");
	}
	
	/// <summary>
	/// Stage and the other shared data are reset while the scene loads in the background.
	/// </summary>
	IEnumerator GameLoad() {
		AsyncOperation async = SceneManager.LoadSceneAsync("opening");
		GlobalGameData.instance.Stage = 0;
		GlobalGameData.instance.Reset();
		
		while (!async.isDone) {
			yield return null;
		}
	}
}
