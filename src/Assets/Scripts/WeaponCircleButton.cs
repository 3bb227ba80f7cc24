/*
 * Weapon-wheel button. Start caches the game, UI and player references, then calls Init, which
 * hides the panel. A click stops the player, pauses the game and hides the game UI before
 * CustomSetting runs.
 */
using UnityEngine;

public class WeaponCircleButton : MonoBehaviour {
	public GameObject weaponCirclePanel;
	private GameManager gameManager;
	private GameUIManager gameUIManager;
	private Player player;
	private GunController gunController;
	
	private WeaponCirclePanel circlePanel;
	
	// Use this for initialization
	private void Start () {
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
		gameUIManager = GameObject.FindGameObjectWithTag("GameUIManager").GetComponent<GameUIManager>();
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
		gunController = player.GetComponent<GunController>();
		
		circlePanel = weaponCirclePanel.GetComponent<WeaponCirclePanel>();
		
		Init();
	}
	
	public virtual void Init() {
		weaponCirclePanel.SetActive(false);
	}
	
	public virtual void CustomSetting(){
		// The equipped gun's index selects the matching gun button.
		circlePanel.SelectGun(gunController.GetEquippedGun());
		weaponCirclePanel.SetActive(true);
	}
	
	public void ClickButton(){
		player.Stop();
		gameManager.Pause();
		gameUIManager.SetActiveAllUI(false);
		
		CustomSetting();
	}
}
