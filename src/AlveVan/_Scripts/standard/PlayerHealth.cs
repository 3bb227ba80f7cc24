/*
 * Manages player health, damage, the shield and death. TakeHit lowers incoming damage by a defence
 * percentage from the shield level data while the shield is up, or from the player skill data
 * otherwise. With the shield up, damage goes to the shield; without it, damage goes to health
 * through the base class, and the bar, the number, a fading red overlay, camera shake and a
 * floating label are updated. On death the player either drops out of Rampage with the death flag
 * cleared, or the game-over path runs. That path resets saved data, hides the player and UI, and
 * after 5 seconds shows an interstitial ad or goes straight to the resurrection panel. Maximum
 * health is stored under "PlayerHP" and grows by 20 on each level-up.
 */
using UnityEngine;

public class PlayerHealth : LivingEntity
{
	const int LevelupHealth = 20;

	public UISprite energyBar;
	public UILabel energyValue;
	public GameObject gameOverImage;

	public UISprite bloodImage;
	public UISprite shieldBloodImage;
	/// <summary>
	/// Seconds each damage overlay takes to fade out after its 0.2-second full-strength hold.
	/// </summary>
	public float bloodFadeTime;
	
	public GameObject playerMesh;
	
	/// <summary>
	/// The bar width at full health, read from the bar in Start; every later width is a fraction of
	/// this value.
	/// </summary>
	private float startEnergyBarWidth;

    [HideInInspector]
    public bool enableShield;
	public SubShield shield;
	
	private GameUIManager gameUIManager;
	private MemoryPoolManager mpManager;
	private GameManager gameManager;
	private CameraCtrl cameraCtrl;
	
	private Transform myTransform;
	public Player player;
	private Rigidbody playerRBody;
	private GunController gunController;
	
	private RampageRoomManager rampageManager;

	private PlayerSkillInfoManager playerSkillInfoManager;
	private PlayerSkillData playerSkillData;
	private PlayerSkillLevel playerSkillLevel;
	private SubWeaponInfoManager subWeaponInfoManager;
	private SubWeaponData subWeaponData;
	private SubWeaponLevel subWeaponLevel;

    /// <summary>
    /// False while the short post-hit invulnerability from DamageDelay is running.
    /// </summary>
    private bool takeDamage = true;

	protected override void Start()
	{
		base.Start();
		gameOverImage.SetActive(false);
		bloodImage.gameObject.SetActive(false);
		shieldBloodImage.gameObject.SetActive(false);
		
		startingHealth = PlayerPrefs.GetInt("PlayerHP");
		// A stored 0 means no saved maximum yet, so the default is 100.
		if (startingHealth == 0)
		{
			startingHealth = 100;	
		}

		startEnergyBarWidth = energyBar.width;
		energyValue.text = startingHealth.ToString();
		
		int HP = GlobalGameData.instance.savedPlayerData.HP;
		// A carried-over HP of 0 or less means there is nothing usable to restore, so the player
		// starts at full health.
		if (HP <= 0)
		{
			HP = startingHealth;	
		}
		SetHealth(HP);
		
		shield.Init();
		
		// An active shield carries over with its saved energy; otherwise the shield is switched
		// off.
		if (GlobalGameData.instance.savedPlayerData.shieldOn)
			PreviousShieldInfo();
		else
			DisableShield();
			
		gameUIManager = GameObject.FindGameObjectWithTag("GameUIManager").GetComponent<GameUIManager>();
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
		mpManager = GameObject.FindGameObjectWithTag("MemoryPoolManager").GetComponent<MemoryPoolManager>();
		if (mpManager == null)
		{
			Debug.Log("PlayerHealth : mpManager is null");
		}
		cameraCtrl = Camera.main.GetComponent<CameraCtrl>();
		if (cameraCtrl == null)
		{
			print("PlayerHealth] can't find main camera");
		}
		myTransform = transform;
		playerRBody = player.gameObject.GetComponent<Rigidbody>();
		gunController = player.gameObject.GetComponent<GunController>();
		playerSkillInfoManager = GameObject.FindGameObjectWithTag("GameDataManager").GetComponent<PlayerSkillInfoManager>();
		if (playerSkillInfoManager)
		{
			playerSkillData = playerSkillInfoManager.GetData(0);
			playerSkillLevel = playerSkillInfoManager.GetLevel(0);
		}
		subWeaponInfoManager = GameObject.FindGameObjectWithTag("GameDataManager").GetComponent<SubWeaponInfoManager>();
		if (subWeaponInfoManager)
		{
			subWeaponData = subWeaponInfoManager.GetData("shield");
			subWeaponLevel = subWeaponInfoManager.GetLevel("shield");
		}
		rampageManager = GameObject.FindGameObjectWithTag("Rampage").GetComponent<RampageRoomManager>();
	}

    /// <summary>
    /// After each hit that does not kill, the player ignores further hits for 1.5 seconds.
    /// </summary>
    private System.Collections.IEnumerator DamageDelay()
    {
        SetTakeDamage(false);
        yield return new WaitForSeconds(1.5f);
        SetTakeDamage(true);
    }
	
	public override void TakeHit(float damage, Vector3 hitPoint, Vector3 hitDirection)
	{
		//if already dead, ignore damage
		if (isDead())
		{
			return;
		}

        if (!takeDamage)
        {
            return;
        }
		
		if (enableShield)
		{
			int level = subWeaponLevel.GetLevel("defence");
			int value = subWeaponData.GetValue("defence",level);
			// The defence level value is a percentage taken off damage; for example, defence 30
			// turns 50 damage into 35.
			damage *= (1.0f - value / 100.0f);
			shield.TakeHit(damage);	
			// The fade is stopped and started again so a new hit restarts it at full alpha instead
			// of running a second fade beside the first.
			StopCoroutine("ShowShieldBlood");
			StartCoroutine("ShowShieldBlood");
			if (shield.isDead)
			{
				DisableShield();	
			}	
		}
		else
		{
			int level = playerSkillLevel.GetLevel("defence");
			int value = playerSkillData.GetValue("defence",level);
			damage *= ( 1.0f - value / 100.0f);
			
			// A lethal hit hides the bar and starts no invulnerability window; any other hit
			// starts DamageDelay.
			if (damage >= health)
			{
				energyBar.gameObject.SetActive(false);
			}
			else
			{
                StartCoroutine("DamageDelay");
			} 
			base.TakeHit(damage, hitPoint, hitDirection);
			GetDamage();
			StopCoroutine ("ShowBlood");
			StartCoroutine("ShowBlood");
			cameraCtrl.Vibrate(0.05f, 0.1f, 1);
			
			GameObject damageLabel = mpManager.EnemyDamageLabelPool.NewItem();
			if (damageLabel != null)
			{
				EnemyDamageLabel enemyDamageLabel = damageLabel.GetComponent<EnemyDamageLabel>();
				// The label shows the reduced damage cut to an int.
				enemyDamageLabel.Move(myTransform.position, mpManager.EnemyDamageLabelPool, (int)damage, new Color (1.0f, 0.4f, 0.4f), false);
			}
			
			if (isDead())
			{
				// In Rampage mode death is not final: the rampage stops, the base death flag is
				// cleared and the bar is shown again.
				if (GlobalGameData.instance.Rampage)
				{
					rampageManager.StopRampage(false);
					base.dead = false;
					energyBar.gameObject.SetActive(true);
				}
				else
				{
					GameIsOver();	
				}
			}		
		}
	}
	
	private void CreateParticle()
	{
		GameObject obj = mpManager.playerDeadParticlePool.NewItem();
		if (obj != null)
		{
			FogParticle fogEffect = obj.GetComponent<FogParticle>();
			fogEffect.Move(myTransform.position, mpManager.playerDeadParticlePool);
		}
	}
	
	private void GameIsOver()
	{
		// Resets the carried-over data so the next run starts with full health and no shield.
		GlobalGameData.instance.savedPlayerData.HP = startingHealth;
		GlobalGameData.instance.savedPlayerData.shieldEnergy = 0f;
		GlobalGameData.instance.savedPlayerData.shieldOn = false;
		
		mpManager.EnemyEnergyBarPool.ClearItem();
		
		gameOverImage.SetActive(true);
		CreateParticle();
		playerMesh.SetActive(false);
		player.PlayerIsDead();
		player.HideGuns();
		playerRBody.isKinematic = true;
		
		gameManager.MinimapOFF();
		gameUIManager.SetActiveAllUI(false);
		gunController.Reset();
		
		gameUIManager.CloseTheCurtain(0.01f);
		StartCoroutine(CheckResurrection(5.0f));
	}
	
	private System.Collections.IEnumerator GoMainMenu(float delay)
	{
		yield return new WaitForSeconds(delay);

		AudioManager.instance.StopStageBGM();
        GlobalGameData.instance.StartGame = true;
		
		UnityEngine.SceneManagement.SceneManager.LoadScene("opening");
	}
	
	private System.Collections.IEnumerator CheckResurrection(float delay)
	{
		yield return new WaitForSeconds (delay);
		
		// The resurrection panel appears either after the ad closes, through AfterAds, or at once
		// when ads are turned off.
		if (!GlobalGameData.instance.NoInterstitialAds)
		{
			AdmobManager.instance.ShowInterstitialAds(AfterAds);
		}
		else
		{
			Debug.Log("you purchased NoAds in-app");
			gameManager.ShowResurrectionPanel();
		}
	}
	
	private void AfterAds(bool forceClosed)
	{
		gameManager.ShowResurrectionPanel();
	}
	
	private System.Collections.IEnumerator ShowBlood()
	{
		bloodImage.alpha = 1.0f;
		bloodImage.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.2f);	
		float percent = 0.0f;
		float fadeSpeed = (1.0f / bloodFadeTime);
		// The alpha falls from 1 to 0 over bloodFadeTime seconds; for example, with a value of 0.5
		// each frame lowers it by twice deltaTime.
		while (percent < 1.0f)
		{
			percent += Time.deltaTime * fadeSpeed;
			bloodImage.alpha = 1.0f - percent;	
			yield return null;
		}	
		bloodImage.gameObject.SetActive(false);
	}
	
	private System.Collections.IEnumerator ShowShieldBlood()
	{
		shieldBloodImage.alpha = 1.0f;
		shieldBloodImage.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.2f);	
		float percent = 0.0f;
		float fadeSpeed = (1.0f / bloodFadeTime);
		while (percent < 1.0f)
		{
			percent += Time.deltaTime * fadeSpeed;
			shieldBloodImage.alpha = 1.0f- percent;	
			yield return null;
		}	
		shieldBloodImage.gameObject.SetActive(false);
	}
	
	private void GetDamage()
	{
		// The cast to float avoids integer division; for example, a width of 200 with 30 of 100
		// health gives 60.
		energyBar.width = (int) (startEnergyBarWidth * ((float) health / (float) startingHealth));
		
		if (health <= 0)
		{
			// Health can drop below zero, so the label is clamped to "0".
			energyValue.text = "0";
		}
		else
		{
			energyValue.text = health.ToString();
		}
	}
	
	public void DisableShield()
	{
		shieldBloodImage.alpha = 0.0f;
		shield.Reset();
		shield.gameObject.SetActive(false);
		enableShield = false;
	}
	
	public void StartShield()
	{
		// A fresh shield gets its health from the "power" value of the shield level;
		// PreviousShieldInfo uses the saved energy instead.
		int level = subWeaponLevel.GetLevel("power");
		int value = subWeaponData.GetValue("power",level);
		shield.SetHealth(value);
		shield.gameObject.SetActive(true);
		enableShield = true;
	}
	
	public void PreviousShieldInfo()
	{
		shield.SetHealth(GlobalGameData.instance.savedPlayerData.shieldEnergy);
		shield.gameObject.SetActive(true);
		enableShield = true;	
	}
	
	public int GetHealth()
	{
		return health;
	}
	
	public void SetHealth(float health)
	{
		// The field keeps the truncated int, while the bar width is computed from the float
		// argument.
		this.health = (int)health;
		energyBar.width = (int) (startEnergyBarWidth * (health / startingHealth));
		energyValue.text = health.ToString();
	}
	
	public void AddBonusHealth(float health)
	{
		// At full health the bonus is ignored; otherwise it is capped at startingHealth.
		if (this.health == startingHealth)
		{
			return;
		}
			
		float newHealth = this.health + health;
		if (newHealth > startingHealth)
		{
			newHealth = startingHealth;	
		}

		SetHealth(newHealth);
	}
	
	public void RestoreAllHealth()
	{
		SetHealth(startingHealth);
	}
	
	public void RestoreHealth(float health)
	{
		SetHealth(Mathf.Min(this.health + health, startingHealth));
	}
	
	public float GetShieldHealth()
	{
		return shield.GetHealth();
	}
	
	public void SetShieldHealth(float health)
	{
		shield.SetHealth(health);	
	}
	
	public void Levelup()
	{
		// Each level adds 20 to maximum health and fully heals. The new maximum is saved so Start
		// loads it in later scenes.
		startingHealth += LevelupHealth;
		health = startingHealth;
		energyBar.width = (int)startEnergyBarWidth;
		energyValue.text = health.ToString();
		PlayerPrefs.SetInt ("PlayerHP", startingHealth);
		AudioManager.instance.PlayLevelup();	
	}

    public void SetTakeDamage(bool active)
    {
        takeDamage = active;
    }
}
