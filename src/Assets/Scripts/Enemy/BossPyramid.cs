/*
 * Runs a mobile boss as a chain of attacks that each end by calling SelectAttack, which picks the
 * next one from phase and the attackType counter. Timed attacks (walking with a rolling volley,
 * chest fire) schedule StopAndNext to call SelectAttack after a duration. The dash instead raises
 * the animator's attack flag and waits for AfterDashAttack, and the summon waits for
 * CreateEnemies; both are public and not called in this class. The AttackPhase coroutines set
 * phase, shorten shootDuration, speed up the dash and clear running attacks with ResetAllAttack
 * before restarting the chain.
 */
using UnityEngine;
using System.Collections;

public class BossPyramid : Boss {
    /// <summary>
    /// Public tuning values; dashSpeed gains 1 in each of phases 2 and 3, so from a default of 4 it
    /// reaches 6.
    /// </summary>
    public float walkSpeed = 1f;
    public float dashSpeed = 4f;
    public float attackDistance = 1f;
    public float rotateSpeed = 3f;
    public float muzzleRotateSpeed = 20f;
    public float damage = 100f;

    Transform muzzleBody;
    Transform muzzles;
    Transform targetMuzzles;
    Rigidbody myRigidbody;
    Animator animator;
    Transform roomTransform;
    Transform chestMuzzleBody;
    Transform chestMuzzle;
    Transform chestTargetMuzzle;

    /// <summary>
    /// Four quadrants built in Init; CreateEnemies picks one with Random.Range(0, 4), whose upper
    /// bound is exclusive, so indexes 0 to 3 each map to an entry.
    /// </summary>
    AreaPos[] targetArea;
    float shootDuration;
    int burstCount;
    /// <summary>
    /// Position in the current phase's attack rotation; each PhaseN_SelectAttack reads it, then
    /// advances it before starting the attack.
    /// </summary>
    int attackType;

    public override void Init() {
        muzzleBody = transform.FindChild("MuzzleBody");
        muzzles = muzzleBody.FindChild("Muzzles");
        targetMuzzles = muzzleBody.FindChild("TargetMuzzles");
        myRigidbody = gameObject.GetComponent<Rigidbody>();
        animator = gameObject.GetComponent<Animator>();
        chestMuzzleBody = transform.FindChild("ChestMuzzleBody");
        chestMuzzle = chestMuzzleBody.FindChild("ChestMuzzle");
        chestTargetMuzzle = chestMuzzleBody.FindChild("ChestTargetMuzzle");

        // The four areas are offsets from the room transform; their corners tile the square from x
        // 2.5 to 13.5 and z -2.5 to -13.5, split at 8 on both axes.
        targetArea = new AreaPos[4];
        targetArea[0] = new AreaPos(new Vector3 (2.5f, 0f, -2.5f), new Vector3 (8f, 0f, -8f));
        targetArea[1] = new AreaPos(new Vector3 (2.5f, 0f, -8f), new Vector3 (8f, 0f, -13.5f));
        targetArea[2] = new AreaPos(new Vector3 (8f, 0f, -2.5f), new Vector3 (13.5f, 0f, -8f));
        targetArea[3] = new AreaPos(new Vector3 (8f, 0f, -8f), new Vector3 (13.5f, 0f, -13.5f));
    }
    
    /// <summary>
    /// Chases the live player position at walkSpeed per second, e.g. 1 × 0.02 = 0.02 units per 0.02
    /// s physics step, keeping its own height and turning toward the player; the move goes through
    /// the rigidbody with MovePosition.
    /// </summary>
    IEnumerator Walk() {
        while (true) {
            Vector3 nextPos = Vector3.MoveTowards(myTransform.position, playerTransform.position, walkSpeed * Time.fixedDeltaTime);
            nextPos.y = myTransform.position.y;
            myRigidbody.MovePosition(nextPos);
            LookTarget(playerTransform.position);
            yield return new WaitForFixedUpdate();
        }
    }

    /// <summary>
    /// Fires one orange bullet per muzzle child every 0.3 s for as long as it runs, pairing child i
    /// of muzzles with child i of targetMuzzles.
    /// </summary>
    IEnumerator RollingAttack() {
        float interval = 0.3f;

        while (true) {
            for (int i=0; i<muzzles.childCount; i++) {
                GameObject circleBulletOrangeObj = mpManager.circleBulletOrangePool.NewItem ();
                if (circleBulletOrangeObj != null) {
                    CircleBullet circleBulletOrange = circleBulletOrangeObj.GetComponent<CircleBullet>();
                    circleBulletOrange.Move(targetMuzzles.GetChild(i).position, muzzles.GetChild(i).position, 
                                            Quaternion.identity, mpManager.circleBulletOrangePool);
                    circleBulletOrange.Damage = OrangeBulletDamage;
                }
            }
            yield return new WaitForSeconds(interval);
        }
    }

    IEnumerator MuzzleRotation() {
        while (true) {
            muzzleBody.Rotate (Vector3.up, muzzleRotateSpeed * Time.deltaTime);
            yield return new WaitForFixedUpdate ();
        }
    }

    /// <summary>
    /// Captures the player position once, so the dash runs to where the player was. Within 1 unit
    /// it swaps the animator from dash to attack and ends; nothing here advances the chain, which
    /// waits for AfterDashAttack.
    /// </summary>
    IEnumerator DashAttack() {
        Vector3 targetPos = playerTransform.position;
        while (true) {
            Vector3 nextPos = Vector3.MoveTowards(myTransform.position, targetPos, dashSpeed * Time.fixedDeltaTime);
            nextPos.y = myTransform.position.y;
            myRigidbody.MovePosition(nextPos);
            float distance = Vector3.Distance(myTransform.position, targetPos); // 목표 위치에 닿으면 종료
            if (distance < 1f) {
                animator.SetBool("dash", false);
                animator.SetBool("attack", true);
                yield break;
            }
            yield return new WaitForFixedUpdate();
        }
    }

    /// <summary>
    /// Clears the attack flag and resumes the chain; this is the only path from a finished dash to
    /// the next attack.
    /// </summary>
    public void AfterDashAttack() {
        animator.SetBool("attack", false);
        SelectAttack();
    }
    
    IEnumerator ChestAttack() {
        float interval = 0.1f;

        while (true) {
            // Rotating the body carries the child muzzle and its target with it, so a random yaw
            // of -40 to 39 degrees spreads the shot; restoring afterwards keeps the offsets from
            // adding up.
            Quaternion origRotation = chestMuzzleBody.rotation; // 원래 rotation 기억
            int randomAngle = Random.Range(-40, 40);
            chestMuzzleBody.rotation *= Quaternion.Euler(0f, randomAngle, 0f);
            GameObject circleBulletObj = mpManager.circleBulletBluePool.NewItem ();
            if (circleBulletObj != null) {
                CircleBullet circleBullet = circleBulletObj.GetComponent<CircleBullet>();
                circleBullet.Move(chestTargetMuzzle.position, chestMuzzle.position, 
                                    Quaternion.identity, mpManager.circleBulletBluePool);
                circleBullet.Damage = BlueBulletDamage;
            }
            chestMuzzleBody.rotation = origRotation; // 원래의 rotation 복구
            yield return new WaitForSeconds(interval);
        }
    }

    /// <summary>
    /// Starts the walk, the rolling volley and a StopAndNext timer; the next SelectAttack step that
    /// leaves attackType 1 is what stops Walk and RollingAttack.
    /// </summary>
    void RunWalk(float duration) {
        animator.SetBool("walk", true);
        StartCoroutine("Walk");
        StartCoroutine("RollingAttack");
        StartCoroutine("StopAndNext", duration);
    }

    void RunDashAttack() {
        animator.SetBool("dash", true);
        StartCoroutine("DashAttack");
    }

    /// <summary>
    /// Faces the player while firing from the chest; StopAndNext ends the turn, but the chest
    /// coroutines keep running until a later SelectAttack branch or ResetAllAttack stops them.
    /// </summary>
    void RunChestAttack(float duration) {
        animator.SetBool("chest", true);
        StartCoroutine("LookPlayer");
        StartCoroutine("ChestAttack");
        StartCoroutine("StopAndNext", duration);
    }

    void RunCallEnemy() {
        animator.SetBool("enemy", true);
    }

    // animator에서 호출됨
    public void CreateEnemies() {
        int ENEMY_COUNT = 3;
        GameObject enemyObj;
        string enemyName = "ArcherGray";
        MemoryPool pool = mpManager.GetEnemyMemoryPool(enemyName);

        animator.SetBool("enemy", false);
        for (int i=0; i<ENEMY_COUNT; i++) {
            int posIndex = Random.Range(0, 4);
            Vector3 targetPos = roomTransform.position + targetArea[posIndex].GetRandomPos();
            enemyObj = pool.NewItem ();
            if (enemyObj != null) {
                Enemy enemy = enemyObj.GetComponent<Enemy>();
                enemy.Move (targetPos, Quaternion.identity, pool, -1, null, null);
            }
        }
        SelectAttack();
    }

    /// <summary>
    /// Waits duration seconds, then moves to the next attack; it is started by name so
    /// ResetAllAttack can cancel a pending one.
    /// </summary>
    IEnumerator StopAndNext(float duration) {
        yield return new WaitForSeconds (duration);

        SelectAttack();
    }

    void SelectAttack() {
        // Once the boss is dead, any later StopAndNext, AfterDashAttack or CreateEnemies call
        // starts nothing.
        if (isDead()) return;
        if (phase == 0) {
            Phase1_SelectAttack();
        }
        else if (phase == 1) {
            Phase2_SelectAttack();
        }
        else if (phase == 2) {
            Phase3_SelectAttack();
        }
    }

    /// <summary>
    /// Two-step rotation: walk for 2 × shootDuration, then dash; with shootDuration 2 the walk
    /// lasts 4 s.
    /// </summary>
    void Phase1_SelectAttack() {
        if (attackType == 0) {
            attackType = 1;
            RunWalk(shootDuration * 2);
        }
        else if (attackType == 1) {
            attackType = 0;
            animator.SetBool("walk", false);
            StopCoroutine("Walk");
            StopCoroutine("RollingAttack");
            RunDashAttack(); // dash attack, 종료되면 SelectAttack() 실행됨
        }
    }

    /// <summary>
    /// Three steps: walk, dash, then chest fire for 3 × shootDuration (4.5 s at 1.5); the chest
    /// coroutines are stopped when the rotation wraps back to walking.
    /// </summary>
    void Phase2_SelectAttack() {
        if (attackType == 0) {
            attackType = 1;
            StopCoroutine("ChestAttack");
            StopCoroutine("LookPlayer");
            animator.SetBool("chest", false);
            RunWalk(shootDuration * 2);
        }
        else if (attackType == 1) {
            attackType = 2;
            animator.SetBool("walk", false);
            StopCoroutine("Walk");
            StopCoroutine("RollingAttack");
            RunDashAttack(); // dash attack, 종료되면 SelectAttack() 실행됨
        }
        else if (attackType == 2) {
            attackType = 0;
            RunChestAttack(shootDuration * 3);
        }
    }

    /// <summary>
    /// Four steps: walk, dash, chest fire, then summon; the chest coroutines stop when moving on to
    /// the summon, and the next walk starts only after CreateEnemies calls SelectAttack.
    /// </summary>
    void Phase3_SelectAttack() {
        if (attackType == 0) {
            attackType = 1;
            RunWalk(shootDuration * 2);
        }
        else if (attackType == 1) {
            attackType = 2;
            animator.SetBool("walk", false);
            StopCoroutine("Walk");
            StopCoroutine("RollingAttack");
            RunDashAttack();
        }
        else if (attackType == 2) {
            attackType = 3;
            RunChestAttack(shootDuration * 3);
        }
        else if (attackType == 3) {
            attackType = 0;
            StopCoroutine("ChestAttack");
            StopCoroutine("LookPlayer");
            animator.SetBool("chest", false);
            RunCallEnemy();
        }
    }

    /// <summary>
    /// Stops every coroutine this class starts by name, including a pending StopAndNext, and
    /// rewinds attackType so the new phase begins with its walk.
    /// </summary>
    void ResetAllAttack() {
        animator.SetBool("walk", false);
        animator.SetBool("chest", false);
        animator.SetBool("attack", false);
        
        StopCoroutine("Walk");
        StopCoroutine("RollingAttack");
        StopCoroutine("ChestAttack");
        StopCoroutine("LookPlayer");
        StopCoroutine("MuzzleRotation");
        StopCoroutine("DashAttack");
        StopCoroutine("StopAndNext");

        attackType = 0;
    }

    IEnumerator LookPlayer() {
        while (true) {
            LookTarget(playerTransform.position);
            yield return new WaitForFixedUpdate();
        }
    }

    /// <summary>
    /// Turns the whole boss toward target on the horizontal plane only; with rotateSpeed 3 and a
    /// 0.02 s step, Slerp covers 0.06 of the remaining angle per call.
    /// </summary>
    void LookTarget(Vector3 target) {
        Vector3 pos = target - myTransform.position;
        pos.y = 0;
        
        if (pos != Vector3.zero) { // 방향을 정해주지 않으면
            Quaternion rotation = Quaternion.LookRotation (pos);
            myTransform.rotation = Quaternion.Slerp (myTransform.rotation, rotation, 
                                                     rotateSpeed * Time.fixedDeltaTime);
        }
    }

    /// <summary>
    /// Stores the parent as the room that the spawn areas are measured from and sets the phase-1
    /// duration before the first SelectAttack.
    /// </summary>
    public override IEnumerator AttackPhase1() {
        float interval = 1f;
        roomTransform = transform.parent;
        shootDuration = 2f;    
        phase = 0;
        yield return new WaitForSeconds (interval);
        // 첫번째 공격 시작
        SelectAttack();
    }

    /// <summary>
    /// Lowers shootDuration to 1.5 and adds 1 to dashSpeed, then resets, so the phase-2 rotation
    /// starts from its first step after 0.5 s.
    /// </summary>
    public override IEnumerator AttackPhase2() {
        float interval = 0.5f;
        shootDuration = 1.5f;
        dashSpeed += 1f;
        phase = 1;
        ResetAllAttack();
        yield return new WaitForSeconds (interval);
        SelectAttack();
    }

    public override IEnumerator AttackPhase3() {
        float interval = 0.5f;
        shootDuration = 1f;
        dashSpeed += 1f;
        phase = 2;
        ResetAllAttack();
        yield return new WaitForSeconds (interval);
        SelectAttack();
    }

    public override void CustomDeadAction() {
        ResetAllAttack();
        stagePortalManager.ClearBoss(1);
    }

    /// <summary>
    /// Deals damage only if the player is closer than attackDistance at the moment of the call; it
    /// is public and not called in this class.
    /// </summary>
    public void AttackTarget() {
        float distance = Vector3.Distance(myTransform.position, playerTransform.position);
        if (distance < attackDistance) {
            IDamagable damagable = playerTransform.GetComponent<IDamagable>();
            if (damagable != null) {
                damagable.TakeHit(damage, Vector3.zero, Vector3.zero);
            }
        }
    }
}
