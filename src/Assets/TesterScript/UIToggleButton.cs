/*
 * Toggles a UI object on each click. When stop is set it also alternates pausing: the first click
 * stops the player and pauses the game, and the next click resumes both. isStop tracks the pause
 * separately from show.
 */
using UnityEngine;

public class UIToggleButton : MonoBehaviour {
	public GameObject ui;
	public bool show;
	public bool stop;
	private bool isStop;
	private Player player;
	private GameManager gameManager;
	// Use this for initialization
	void Start () {
		ui.SetActive(show);
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
	}
	
	public void ClickButton()
	{
		if(stop)
		{
			if(!isStop)
			{
				isStop = true;
				player.Stop();
				gameManager.Pause();
			}
			else
			{
				isStop = false;
				gameManager.Resume();
				player.PlayerNormalStatus();
			}
		}
		if(!show)
		{
			ui.SetActive(true);
			show = true;
		}
		else
		{
			ui.SetActive(false);
			show = false;
		}
	}
}
