/*
 * Base class for pooled enemies that chase the player. Move places the enemy, resets health,
 * spawns a particle and a hidden energy bar, then keeps the enemy hidden and inactive for duration
 * seconds. While active, FixedUpdate runs EnemyUpdate, which moves and turns the enemy toward the
 * player and starts the Attack animation within attackDistance for near-attack enemies.
 * AttackTarget damages the player within targetDistance and counts attacks and bursts to end the
 * attack. A lethal TakeHit marks the room slot dead, spawns a bonus item and returns the enemy and
 * its bar to their pools.
 */
using UnityEngine;
using System.Collections;

public class Enemy : LivingEntity, IObjectControl
{
    public float rotateSpeed = 10f;
    public int exp = 100;
    public float damage = 10f;
    public bool nearAttackEnemy = true;
    public int cubeNum = 10;
    public int cubeValue = 1;
    public float attackDistance = 10f;
    public float duration = 1f;

    GameObject player;
    protected Transform playerTransform;
    PlayerStat playerStat;
    protected Rigidbody myRigidbody;
    protected Transform myTransform;
    protected Animator animator;

    public float speed;
    public Color color;

    bool haveAttackEffect;
    public ParticleSystem attackEffect;

    public bool invertForward;

    /// <summary>
    /// targetDistance and speedWhenAttack left at 0 take attackDistance and speed in Awake.
    /// </summary>
    public float targetDistance;    // apply damage target distance
    public float speedWhenAttack;
    protected float originSpeed;

    /// <summary>
    /// An attack ends after attackCount times maxBurst calls to AttackTarget. Example: attackCount
    /// 2 and maxBurst 3 end it on the sixth call. An attackCount of -1 skips this counting.
    /// </summary>
    public int maxBurst = 1;
    
    /// <summary>
    /// A negative index means the enemy has no slot in enemyInfo, so enemyInfo is neither stored
    /// nor read.
    /// </summary>
    public int index;
    protected EnemyRoomInfo[] enemyInfo;

    public SkinnedMeshRenderer meshRenderer;

    protected Vector3 nextPos;
    Quaternion rotate;

    protected bool active;

    GameObject mpManagerObject;
    protected MemoryPoolManager mpManager;
    protected MemoryPool myMemoryPool;
    CameraCtrl cameraCtrl;

    protected GameObject newEnergyBar;
    protected EnemyEnergyBar energyBar;
    /// <summary>
    /// The energy bar stays hidden until the first hit. StartObject shows it again only if the
    /// enemy had already been hit.
    /// </summary>
    bool startGetDamage;

    public bool imrobot;
    public bool imbat;
    public bool imDummy;
    
    public bool robotTeleport;
    public bool magicianTeleport;

    GameManager gameManager;

    bool startAttack;
    int burstCount;
    public int attackCount;
    int currAttackCount;

    protected EnemyProvider enemyProvider;

	// Use this for initialization
    protected void Awake()
    {
        base.Start();
        player = GameObject.FindGameObjectWithTag("Player");
        if (player)
        {
            playerTransform = player.transform;
            playerStat = player.GetComponent<PlayerStat>();
        }
        else
        {
            print("no player");
        }
        
        myRigidbody = gameObject.GetComponent<Rigidbody>();
        myTransform = transform;

        mpManagerObject = GameObject.FindGameObjectWithTag("MemoryPoolManager");
        mpManager = mpManagerObject.GetComponent<MemoryPoolManager>();

        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();

        cameraCtrl = Camera.main.GetComponent<CameraCtrl>();

        if(cameraCtrl == null)
        {
            print("Enemy : can't find main camera");
        }

        animator = GetComponent<Animator>();
        
        attackEffect = GetComponent<ParticleSystem>();

        if(attackEffect == null)
        {
            haveAttackEffect = false;
        }
        else
        {
            haveAttackEffect = true;
        }

        // EnemyInit runs after every reference is cached. The zero defaults below are applied
        // after it, so a subclass value of 0 there still falls back to attackDistance or speed.
        EnemyInit();

        active = false;

        if (targetDistance == 0) 
        {
            targetDistance = attackDistance;
        }                 

        if (speedWhenAttack == 0)
        {
            speedWhenAttack = speed;
        }

        // Saved after the defaults are applied. AttackTarget restores it when a burst ends.
        originSpeed = speed;
    }

	// Update is called once per frame
	void FixedUpdate()
    {
        if(!active)
        {
            return;
        }

        EnemyUpdate();
	}

    protected virtual void EnemyInit()
    {
       
    }

    protected virtual void EnemyUpdate()
    {
        // Dummies only follow and turn and never start an attack.
        if (imDummy)
        {            
            MoveEnemy();
                        
            RotateEnemy();

            return;
        }

        if(nearAttackEnemy && !startAttack)
        {
            float distance = Vector3.Distance(myTransform.position, playerTransform.position);
            if(distance < attackDistance)
            {
                startAttack = true;
                speed = speedWhenAttack;
                animator.SetBool("Attack", true);
            }
        }

        MoveEnemy();

        RotateEnemy();
    }

    void MoveEnemy()
    {
        // MoveTowards caps the step at speed times the fixed step. Example: speed 5 with a 0.02 s
        // step moves 0.1 units. The enemy's own y is kept, so it chases only in the horizontal
        // plane.
        nextPos = Vector3.MoveTowards(myTransform.position, playerTransform.position, speed * Time.fixedDeltaTime);
        nextPos.y = myTransform.position.y;

        myRigidbody.MovePosition(nextPos);        

        if (newEnergyBar != null) energyBar.Move(myTransform.position);
    }

    void RotateEnemy()
    {
        Vector3 dir = playerTransform.position - myTransform.position;
        dir.y = 0;

        // Skipped when the player is straight above or at the same spot, where there is no
        // horizontal direction to face.
        if (dir != Vector3.zero)
        {
            rotate = Quaternion.LookRotation(dir);
            if (invertForward)
            {
                rotate *= Quaternion.Euler(Vector3.up * 180);
            }

            // Each step turns a fraction of the remaining angle. Example: rotateSpeed 10 and a
            // 0.02 s step close 20 percent of it.
            myTransform.rotation = Quaternion.Slerp(myTransform.rotation, rotate, rotateSpeed * Time.fixedDeltaTime);
        }
    }

    protected virtual void TakeHitAction()
    {

    }

    protected float CalculateDamage(float damage, int critRate)
    {
        float resultDamage;
        float critMin = 1.5f;
        float critMax = 2.5f;

        resultDamage = Random.Range(damage, damage + 5);
        critical = false;

        if (Random.Range(0, 100) < critRate)
        {
            resultDamage = resultDamage * Random.Range(critMin, critMax);
            critical = true;
        }

        return resultDamage;
    }

    public override void TakeHit(float damage, int critRate, Vector3 hitPoint, Vector3 hitDirection)
    {
        // Hits are ignored during the spawn delay and after StopObject.
        if(!active)
        {
            return;
        }

        if(!startGetDamage)
        {
            startGetDamage = true;
            if (newEnergyBar != null) newEnergyBar.SetActive(true);
        }

        damage = CalculateDamage(damage, critRate);

        // The kill is detected before base.TakeHit applies the damage. That hit plays the death
        // sound, spreads cubeNum cubes and shakes the camera.
        if (damage >= health)
        {
            AudioManager.instance.EnemyDeath();
            for (int i = 0; i < cubeNum; i++)
            {
                SpreadMCube();
            }

            cameraCtrl.DeadVibration();
        }

        base.TakeHit(damage, hitPoint, hitDirection);
        
        if (newEnergyBar != null) energyBar.GetDamage(health);

        TakeHitAction();
                
        GameObject damageLabel = mpManager.EnemyDamageLabelPool.NewItem();

        if(damageLabel != null)
        {
            EnemyDamageLabel label = damageLabel.GetComponent<EnemyDamageLabel>();
            label.Move(myTransform.position, mpManager.EnemyDamageLabelPool, (int)damage, critical);
        }

        // Bats and dummies neither count toward the stage's dead enemies nor give experience.
        if (isDead())
        {
            Dead();

            if(!imbat && !imDummy)
            {    
                gameManager.EnemyIsDead();
                playerStat.Exp += exp;
            }            
        }
    }

    public void StartObject()
    {
        active = true;
        if(startGetDamage && newEnergyBar != null)
        {
            newEnergyBar.SetActive(true);
        }
    }

    public void StopObject()
    {
        active = false;
        Reset();
        StopEnemy();
    }

    public void AttackTarget()
    {
        if (haveAttackEffect)
        {
            attackEffect.Play();
        }
        
        float distance = Vector3.Distance(myTransform.position, playerTransform.position);

        if (distance < targetDistance)
        {
            // Damage goes to the player's IDamagable with the enemy's own damage field, not a
            // rolled value.
            IDamagable target = playerTransform.GetComponent<IDamagable>();

            if (target != null)
            {
                target.TakeHit(this.damage, Vector3.zero, Vector3.zero);
            }
        }

        if (attackCount == -1)
        {
            return;
        }

        currAttackCount++;

        if (currAttackCount >= attackCount)
        {
            currAttackCount = 0;

            burstCount++;

            if(burstCount >= maxBurst)
            {
                // After the last burst the enemy leaves attack mode. EnemyUpdate can then start a
                // new attack once the player is within attackDistance again.
                animator.SetBool("Attack", false);
                speed = originSpeed;

                burstCount = 0;
                startAttack = false;

                AfterAttackTarget();
            }
        }
    }

    public virtual void AfterAttackTarget()
    {
       
    }

    /// <summary>
    /// Does nothing in this class, and no code here calls it with roomPos.
    /// </summary>
    public virtual void Move(Vector3 pos, Vector3 roomPos, Quaternion rot, MemoryPool memoryPool, int index, EnemyRoomInfo[] enemyInfo, EnemyProvider enemyProvider)
    {
        
    }    

    void CreateParticle(Vector3 pos)
    {
        // The pool is chosen by type, and imbat is checked first: bats use the one-shot fog pool,
        // robots the robot spawn pool and all others the fog pool.
        if (imbat)
        {
            GameObject particle = mpManager.oneshotFogParticlePool.NewItem();

            if (particle != null)
            {
                FogParticle p = particle.GetComponent<FogParticle>();
                p.Move(pos, mpManager.oneshotFogParticlePool);
            }

            return;
        }

        if (imrobot)
        {
            GameObject particle = mpManager.robotCreateParticlePool.NewItem();

            if (particle != null)
            {
                FogParticle p = particle.GetComponent<FogParticle>();
                p.Move(pos, mpManager.robotCreateParticlePool);
            }
        }
        else
        {
            GameObject particle = mpManager.FogParticlePool.NewItem();

            if (particle != null)
            {
                FogParticle p = particle.GetComponent<FogParticle>();
                p.Move(pos, mpManager.FogParticlePool);
            }
        }
    }

    public virtual void Move(Vector3 pos, Quaternion rot, MemoryPool memoryPool, int index, EnemyRoomInfo[] enemyInfo, EnemyProvider enemyProvider)
    {        
        this.index = index;

        // With a negative index, enemyInfo is not stored and may be null.
        if(index >= 0)
        {        
            this.enemyInfo = enemyInfo;
            enemyInfo[index].dead = false;
        }

        this.enemyProvider = enemyProvider;

        // Only x and z come from pos; the enemy keeps its current height.
        Vector3 enemyPos = Vector3.zero;
        enemyPos.x = pos.x;
        enemyPos.y = myTransform.position.y;
        enemyPos.z = pos.z;

        myTransform.position = enemyPos;        
        myTransform.rotation = rot;

        myMemoryPool = memoryPool;

        Reset();

        CreateParticle(pos);       

        newEnergyBar = mpManager.EnemyEnergyBarPool.NewItem();

        // NewItem can return null, so every later use of the bar checks newEnergyBar first.
        if (newEnergyBar != null)
        {
            energyBar = newEnergyBar.GetComponent<EnemyEnergyBar>();
            energyBar.Move(myTransform.position, mpManager.EnemyEnergyBarPool, startingHealth);
            newEnergyBar.SetActive(false);
        }
        
        // Stays hidden and inactive until DurationActive runs. Example: with duration 1 the enemy
        // appears and starts chasing after one second.
        meshRenderer.enabled = false;

        active = false;

        StartCoroutine("DurationActive");
    }    

    IEnumerator DurationActive()
    {
        yield return new WaitForSeconds(duration);
        meshRenderer.enabled = true;
        startAttack = false;
        active = true;
    }

    protected void Reset()
    {
        dead = false;        
        startGetDamage = false;
        health = startingHealth;
    }
    
    /// <summary>
    /// Marks the slot and notifies the provider, drops a bonus item unless the enemy is a bat or
    /// dummy, runs CustomDead, and then returns the bar and the enemy to their pools.
    /// </summary>
    void Dead()
    {
        if (index >= 0)
        {
            enemyInfo[index].dead = true;
            if(enemyProvider)
            {
                enemyProvider.EnemyIsDead();
            }            
        }

        startGetDamage = false;

        if (!imbat && !imDummy)
        {
            gameManager.SpawnBonusItem(myTransform.position, myTransform.parent);
        }       

        CustomDead();
        mpManager.EnemyEnergyBarPool.RemoveItem(newEnergyBar); 
        myMemoryPool.RemoveItem(gameObject);
    }

    protected virtual void CustomDead()
    { 
    
    }

    /// <summary>
    /// Returns the bar and the enemy to their pools without marking the room slot dead.
    /// </summary>
    void StopEnemy()
    {
        mpManager.EnemyEnergyBarPool.RemoveItem(newEnergyBar); 
        myMemoryPool.RemoveItem(gameObject);
    }

    void SpreadMCube()
    {
        GameObject mCube = mpManager.MCubePool.NewItem();

        if (mCube != null)
        {
            // Each cube carries cubeValue. Example: cubeNum 10 and cubeValue 1 drop 10 cubes worth
            // 1 each at the enemy's x and z at height 0.272.
            MCube m = mCube.GetComponent<MCube>();
            m.gold = cubeValue;
            m.Move(new Vector3(myTransform.position.x, 0.272f, myTransform.position.z), myTransform.rotation, mpManager.MCubePool, color);
        }
    }
}
