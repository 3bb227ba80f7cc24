/*
 * Abstract base for bosses. Awake finds the player, pools, energy bar and stage managers by tag,
 * sets phase thresholds from startingHealth and then calls the subclass Init. StartObject shows
 * the energy bar and starts AttackPhase1. A hit on a living boss rolls damage, updates the bar,
 * switches to AttackPhase2 and then AttackPhase3 as lost health passes one and two thirds, and
 * pops a damage label. A lethal hit runs DeadAction. ClearResult then waits two seconds, saves
 * player data for the next level and shows the clear menu.
 */
using System.Collections;
using UnityEngine;


public abstract class Boss : LivingEntity, IObjectControl
{
    BossEnergyBar energyBar;
    public int exp;
    public int type;
    public int clearBonus;

    public float OrangeBulletDamage = 10f;
    public float BlueBulletDamage = 20f;
    protected int phase;
    /// <summary>
    /// Thresholds of lost health: the first ends phase 0 and the second ends phase 1.
    /// </summary>
    int[] phaseHealth = new int[2];

    protected MemoryPoolManager mpManager;
    protected Transform playerTransform;
    protected Transform myTransform;
    protected PlayerStat playerStat;
    GunController gunController;
    PlayerHealth playerHealth;
    StageClearManager stageClearManager;
    protected StagePortalManager stagePortalManager;

    void Awake()
    {
        mpManager = GameObject.FindGameObjectWithTag("MemoryPoolManager").GetComponent<MemoryPoolManager>();
        playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
        playerStat = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerStat>();
        energyBar = GameObject.FindGameObjectWithTag("BossEnergy").GetComponent<BossEnergyBar>();
        gunController = playerTransform.GetComponent<GunController>();
        playerHealth = playerTransform.GetComponent<PlayerHealth>();
        stageClearManager = GameObject.FindGameObjectWithTag("StageClear").GetComponent<StageClearManager>();
        stagePortalManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<StagePortalManager>();

        // Example: startingHealth 300 gives 100 and 200. The int cast truncates, so startingHealth
        // 100 gives 33 and 66.
        phaseHealth[0] = (int)(startingHealth / 3.0f);
        phaseHealth[1] = phaseHealth[0] * 2;
        myTransform = transform;

        Init();
    }  

    protected override void Start()
    {
        dead = false;
        health = startingHealth;
        energyBar.InitStart();
    }

    /// <summary>
    /// Rolls a base between damage and damage + 5. With a critRate percent chance it multiplies
    /// that by 1.5 to 2.5 and sets critical, which the damage label reads. Example: damage 10,
    /// critRate 20, roll 12 and multiplier 2 give 24.
    /// </summary>
    float CalculateDamage(float damage, int critRate)
    {
        float resultDamage;
        float critMin = 1.5f;
        float critMax = 2.5f;

        resultDamage = Random.Range(damage, damage + 5);
        critical = false;

        if(Random.Range(0,100) < critRate)
        {
            resultDamage = resultDamage * Random.Range(critMin, critMax);
            critical = true;
        }

        return resultDamage;
    }

    void DeadAction()
    {        
        CreateParticle();      

        // 에너지바 비활성화
        energyBar.Disable();

        // 플레이어 데미지 입지 않도록 설정
        playerHealth.SetTakeDamage(false);

        // 가지고 있는 체력과 쉴드 채우기
        playerHealth.RestoreAllHealth();

        // 보스 클리어 - 이 보스를 클리어 했다는 표시
        stageClearManager.clearBoss = true;
        stageClearManager.bossBonus = clearBonus;

        CustomDeadAction();
    }

    public virtual void CustomDeadAction()
    {
   
    }

    /// <summary>
    /// Stops only the third phase coroutine, since a boss can only die after reaching phase 2 or by
    /// a single large hit.
    /// </summary>
    IEnumerator ClearResult()
    {
        // 공격 행동 코루틴 중단
        StopCoroutine("AttackPhase3");

        yield return new WaitForSeconds(2f);
       
        // 게임 데이터 업데이트 및 다음 스테이지로 가기 전 준비
        stageClearManager.UpdateData();
        SetGameDataBeforeTheNext();        
       
        // 클리어 보상 메뉴 on        
        stageClearManager.Show();

        gameObject.SetActive(false);
    }

    public override void TakeHit(float damage, int critRate, Vector3 hitPoint, Vector3 hitDirection)
    {
        if (isDead())
        {
            return;
        }

        damage = CalculateDamage(damage, critRate);

        // The rolled damage is compared with health before base.TakeHit applies it, so the death
        // effects and player healing run within this same hit.
        if (damage >= health)
        {
            DeadAction();
        }

        base.TakeHit(damage, hitPoint, hitDirection);

        energyBar.GetDamage(health);

        // Example with thresholds 100 and 200: in phase 0, losing more than 100 health moves to
        // phase 1 and swaps AttackPhase1 for AttackPhase2. Losing more than 200 moves to phase 2
        // with AttackPhase3. The phase <= 1 check keeps the index inside the two-element array.
        if (phase <= 1 && startingHealth - health > phaseHealth[phase])
        {
            phase++;
                       
            if (phase == 1)
            {
                StopCoroutine("AttackPhase1");
                StartCoroutine("AttackPhase2");
            }
            else if (phase == 2)
            {
                StopCoroutine("AttackPhase2");
                StartCoroutine("AttackPhase3");
            }

        }

        GameObject damageLabel = mpManager.EnemyDamageLabelPool.NewItem();

        if (damageLabel != null)
        {
            EnemyDamageLabel label = damageLabel.GetComponent<EnemyDamageLabel>();
            label.Move(myTransform.position, mpManager.EnemyDamageLabelPool, (int)damage, critical);
        }

        // Checked after base.TakeHit, so health now includes this hit. The experience reward and
        // the clear sequence start once here, because later hits return early at the top.
        if (isDead())
        {
            playerStat.Exp += exp;
            StartCoroutine("ClearResult");
        }
    }   

	/// <summary>
	/// Subclasses supply Init, which is called at the end of Awake, and the three phase coroutines.
	/// Those coroutines are started and stopped by their string names, so the names must stay as
	/// they are.
	/// </summary>
	public abstract void Init();	

	public abstract IEnumerator AttackPhase1();

	public abstract IEnumerator AttackPhase2();

	public abstract IEnumerator AttackPhase3();

	//-------------
	// object control
	//-------------
	public void StartObject()
	{
		// Sets the bar's maximum to startingHealth and shows it styled by type before the first
		// attack phase starts.
		energyBar.SetStartEnergy(startingHealth);
		energyBar.Enable(type);
        dead = false;
		StartCoroutine ("AttackPhase1");
	}

	public void StopObject()
	{
	}

    /// <summary>
    /// Clears keys and advances the level, then copies the equipped gun, HP and shield state into
    /// saved player data. The per-stage enemy counts and play time go back to zero.
    /// </summary>
    void SetGameDataBeforeTheNext()
    {
        // 열쇠 0개로 초기화
        playerStat.ResetKey();

        // 다음 스테이지로 게임 데이터 정보 업데이트
        GlobalGameData.instance.ToNextLevel();
        GlobalGameData.instance.savedPlayerData.EquippedGun = gunController.GetEquippedGun();
        GlobalGameData.instance.savedPlayerData.HP = playerHealth.GetHealth();
        GlobalGameData.instance.savedPlayerData.shieldOn = playerHealth.enableShield;
        GlobalGameData.instance.savedPlayerData.shieldEnergy = playerHealth.GetShieldHealth();

        GlobalGameData.instance.TotalEnemyNum = 0;
        GlobalGameData.instance.MaxEnemyNum = 0;
        GlobalGameData.instance.StagePlayTime = 0;
    }   

    void CreateParticle()
    {
        GameObject particle = mpManager.bossDeadParticlePool.NewItem();

        if (particle != null)
        {
            FogParticle p = particle.GetComponent<FogParticle>();
            p.Move(myTransform.position, mpManager.bossDeadParticlePool);
        }
    }
}
