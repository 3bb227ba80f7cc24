/*
 * Runs a boss that alternates firing from left and right gun mounts with dashes to random spots in
 * the room. Each attack is a looping coroutine paired with StopAndDash, which stops it after a
 * duration and starts Dash. Dash ends by calling SelectAttack, which uses phase and attackType to
 * start the next attack, so the cycle runs attack, dash, attack. LookPlayer keeps the body facing
 * the player except during RollingAttack. AttackPhase1 starts the cycle; the later phases only
 * change speeds and shootDuration, which the cycle reads at its next selection.
 */
using UnityEngine;
using System.Collections;

public class BossSpaceship : Boss {
    public float walkSpeed = 1f;
    public float dashSpeed = 2f;
    public float attackDistance = 1f;
    public float rotateSpeed = 3f;
    public float muzzleRotateSpeed = 20f;
    /// <summary>
    /// Seconds between shots for LAttack and RAttack; BAttack uses its own fixed 0.15 s.
    /// </summary>
    public float leftAttackInterval = 0.2f;
    public float leftBulletSpeed = 10f;
    public float rightAttackInterval = 0.2f;
    public float rightBulletSpeed = 10f;
    
    private float startDelay = 1f;
    Transform leftMuzzleBody, leftMuzzle, leftTargetMuzzle;
    Transform rightMuzzleBody, rightMuzzle, rightTargetMuzzle;
    Rigidbody myRigidbody;
    Animator animator;
    Transform roomTransform;
    /// <summary>
    /// Set in AttackPhase1 to the room position plus (8, 0, -8), the corner shared by the four
    /// target areas, and used as the spin point of RollingAttack.
    /// </summary>
    Vector3 roomCenterPos;

    AreaPos[] targetArea;
    float shootDuration;
    int burstCount;
    int attackType;

    /// <summary>
    /// Shared by RAttack and BAttack to undo the random spread after each shot.
    /// </summary>
    Quaternion origRightRotation;

    public override void Init() {
        leftMuzzleBody = transform.FindChild("LeftMuzzleBody");
        leftMuzzle = leftMuzzleBody.FindChild("LeftMuzzle");
        leftTargetMuzzle = leftMuzzleBody.FindChild("LeftTargetMuzzle");

        rightMuzzleBody = transform.FindChild("RightMuzzleBody");
        rightMuzzle = rightMuzzleBody.FindChild("RightMuzzle");
        rightTargetMuzzle = rightMuzzleBody.FindChild("RightTargetMuzzle");

        myRigidbody = gameObject.GetComponent<Rigidbody>();
        animator = gameObject.GetComponent<Animator>();

        // Offsets from the room; the four areas tile the square from x 2.5 to 13.5 and z -2.5 to
        // -13.5, split at 8.
        targetArea = new AreaPos[4];
        targetArea[0] = new AreaPos(new Vector3 (2.5f, 0f, -2.5f), new Vector3 (8f, 0f, -8f));
        targetArea[1] = new AreaPos(new Vector3 (2.5f, 0f, -8f), new Vector3 (8f, 0f, -13.5f));
        targetArea[2] = new AreaPos(new Vector3 (8f, 0f, -2.5f), new Vector3 (13.5f, 0f, -8f));
        targetArea[3] = new AreaPos(new Vector3 (8f, 0f, -8f), new Vector3 (13.5f, 0f, -13.5f));
    }

    /// <summary>
    /// Horizontal-only turn toward target. Slerp's fraction is rotateSpeed × fixedDeltaTime: 3 ×
    /// 0.02 = 0.06 in phase 1 and 20 × 0.02 = 0.4 in phase 2; phase 3's 400 gives 8, which Slerp
    /// clamps to 1, so the boss snaps to face the player.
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

    IEnumerator LookPlayer() {
        while (true) {
            LookTarget(playerTransform.position);
            yield return new WaitForFixedUpdate();
        }
    }

    /// <summary>
    /// Picks one of the four areas and a point in it, moves there at dashSpeed per second on the
    /// physics step, and within 0.5 units calls SelectAttack; this is the only place the cycle
    /// continues after a dash.
    /// </summary>
    IEnumerator Dash () {
        int posIndex = Random.Range(0, 4);
        Vector3 targetPos = roomTransform.position + targetArea[posIndex].GetRandomPos();

        while (true) {
            Vector3 nextPos = Vector3.MoveTowards(myTransform.position, targetPos, dashSpeed * Time.fixedDeltaTime);
            nextPos.y = myTransform.position.y;
            myRigidbody.MovePosition(nextPos);
            float distance = Vector3.Distance(myTransform.position, targetPos); // 목표 위치에 닿으면 종료
            if (distance < 0.5f) {
                SelectAttack();
                yield break;
            }
            yield return new WaitForFixedUpdate();
        }
    }

    // attackType에 따라 왼쪽, 오른쪽, 양쪽 공격
    void SelectAttack() {
        // After death the guard ends the cycle, so a dash that finishes later starts nothing.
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

    // 순서 : 오른 - 왼
    void Phase1_SelectAttack() {
        // AttackPhase1 opens with a right attack while attackType is still 0, so the first
        // selection here is the left attack, and the two then alternate.
        if (attackType == 0) {
            attackType = 1;
            RunLeftAttack(shootDuration);
        } else if (attackType == 1) {
            attackType = 0;
            RunRightAttack(shootDuration);
        }
    }

    // 순서 : 왼, 오, 양
    void Phase2_SelectAttack() {
        if (attackType == 0) {
            attackType = 1;
            RunLeftAttack(shootDuration);
        } else if (attackType == 1) {
            attackType = 2;
            RunRightAttack(shootDuration);
        } else if (attackType == 2) {
            attackType = 0;
            // Both-side fire lasts twice shootDuration, e.g. 3 s at phase 2's 1.5.
            RunBothAttack(shootDuration * 2f);
        }
    }

    // 순서 : 왼, 오, 양, 회전공격
    void Phase3_SelectAttack() {
        if (attackType == 0) {
            attackType = 1;
            RunLeftAttack(shootDuration);
        } else if (attackType == 1) {
            attackType = 2;
            RunRightAttack(shootDuration);
        } else if (attackType == 2) {
            attackType = 3;
            RunBothAttack(shootDuration * 2f);
        } else if (attackType == 3) {
            attackType = 0;
            // The spin step lasts 4 × shootDuration, 4 s at phase 3's 1, and part of that time
            // goes to reaching the room centre before BAttack starts.
            RunRollingAttack(shootDuration * 4f);
        }
    }

    /// <summary>
    /// Each Run method sets its animator flag, starts the attack by name so it can be stopped by
    /// name, and schedules StopAndDash with that same name.
    /// </summary>
    void RunLeftAttack (float duration) {
        animator.SetBool("LAttack", true);
        StartCoroutine("LAttack");
        StartCoroutine(StopAndDash(duration, "LAttack"));
    }

    void RunRightAttack (float duration) {
        animator.SetBool("RAttack", true);
        StartCoroutine("RAttack");
        StartCoroutine(StopAndDash(duration, "RAttack"));
    }

    void RunBothAttack (float duration) {
        animator.SetBool("BAttack", true);
        StartCoroutine("BAttack");
        StartCoroutine(StopAndDash(duration, "BAttack"));
    }

    void RunRollingAttack (float duration) {
        // The spin reuses the BAttack animator flag.
        animator.SetBool("BAttack", true);
        StartCoroutine("RollingAttack");
        StartCoroutine(StopAndDash(duration, "RollingAttack"));
    }

    // duration만큼 대기하다가 Dash() 실행
    IEnumerator StopAndDash(float duration, string coroutine) {
        // The isDead check after waiting keeps a timer that outlives the boss from starting a
        // dash. For RollingAttack it also stops the BAttack that RollingAttack started and
        // restarts LookPlayer, which RollingAttack stopped; other attacks only clear their own
        // flag.
        yield return new WaitForSeconds (duration);
        if (isDead()) yield break;
        if (coroutine.Equals ("RollingAttack")) {
            animator.SetBool("BAttack", false);
            StopCoroutine("BAttack");
            StartCoroutine("LookPlayer");
        } else {
            animator.SetBool(coroutine, false);
        }

        StopCoroutine(coroutine);
        
        StartCoroutine("Dash");
    }


    /// <summary>
    /// Fires one orange bullet from the left muzzle toward its target every leftAttackInterval
    /// seconds.
    /// </summary>
    IEnumerator LAttack() {
        while (true) {
            GameObject circleBulletOrangeObj = mpManager.circleBulletOrangePool.NewItem ();
            if (circleBulletOrangeObj != null) {
                CircleBullet circleBulletOrange = circleBulletOrangeObj.GetComponent<CircleBullet>();
                circleBulletOrange.Move(leftTargetMuzzle.position, leftMuzzle.position, 
                                        Quaternion.identity, mpManager.circleBulletOrangePool);
                circleBulletOrange.Damage = OrangeBulletDamage;
            }
            yield return new WaitForSeconds(leftAttackInterval);
        }
    }

    /// <summary>
    /// Turns the right mount by a random -30 to 29 degrees (integer Range excludes the max) for one
    /// blue shot, then restores it, so the shots scatter around the current aim instead of
    /// drifting.
    /// </summary>
    IEnumerator RAttack() {
        while (true) {
            origRightRotation = rightMuzzleBody.rotation;
            int randomAngle = Random.Range(-30, 30);
            rightMuzzleBody.rotation *= Quaternion.Euler(0f, randomAngle, 0f);
            GameObject circleBulletObj = mpManager.circleBulletBluePool.NewItem ();
            if (circleBulletObj != null) {
                CircleBullet circleBullet = circleBulletObj.GetComponent<CircleBullet>();
                circleBullet.Move(rightTargetMuzzle.position, rightMuzzle.position, 
                                    Quaternion.identity, mpManager.circleBulletBluePool);
                circleBullet.Damage = BlueBulletDamage;
            }
            rightMuzzleBody.rotation = origRightRotation;
            yield return new WaitForSeconds(rightAttackInterval);
        }
    }

    /// <summary>
    /// Fires one blue shot with the same random spread as RAttack plus one orange shot from the
    /// left every 0.15 s.
    /// </summary>
    IEnumerator BAttack() {
        while (true) {
            origRightRotation = rightMuzzleBody.rotation;
            int randomAngle = Random.Range(-30, 30);
            rightMuzzleBody.rotation *= Quaternion.Euler(0f, randomAngle, 0f);
            GameObject circleBulletBlueObj = mpManager.circleBulletBluePool.NewItem (); // 오른쪽
            if (circleBulletBlueObj != null) {
                CircleBullet circleBulletBlue = circleBulletBlueObj.GetComponent<CircleBullet>();
                circleBulletBlue.Move(rightTargetMuzzle.position, rightMuzzle.position, 
                                      Quaternion.identity, mpManager.circleBulletBluePool);
                circleBulletBlue.Damage = BlueBulletDamage;
            }
            rightMuzzleBody.rotation = origRightRotation;

            GameObject circleBulletOrangeObj = mpManager.circleBulletOrangePool.NewItem (); // 왼쪽
            if (circleBulletOrangeObj != null) {
                CircleBullet circleBulletOrange = circleBulletOrangeObj.GetComponent<CircleBullet>();
                circleBulletOrange.Move(leftTargetMuzzle.position, leftMuzzle.position, 
                                        Quaternion.identity, mpManager.circleBulletOrangePool);
                circleBulletOrange.Damage = OrangeBulletDamage;
            }
            
            yield return new WaitForSeconds (0.15f);
        }
    }

    /// <summary>
    /// Stops LookPlayer so facing does not fight the spin, drives to roomCenterPos at dashSpeed,
    /// then starts BAttack and turns the body at rotateSpeed degrees per second (400 in phase 3),
    /// sweeping both mounts around the room.
    /// </summary>
    IEnumerator RollingAttack() {
        StopCoroutine("LookPlayer");

        while (true) {
            Vector3 nextPos = Vector3.MoveTowards(myTransform.position, roomCenterPos, dashSpeed * Time.fixedDeltaTime);
            nextPos.y = myTransform.position.y;
            myRigidbody.MovePosition(nextPos);
            float distance = Vector3.Distance(myTransform.position, roomCenterPos); // 목표 위치에 닿으면 종료
            if (distance < 0.5f) {
                StartCoroutine("BAttack");
                break;
            }
            yield return new WaitForFixedUpdate();
        }
        // This loop never ends by itself; StopAndDash stops the coroutine by name.
        while(true) {
            myTransform.Rotate (Vector3.up, rotateSpeed * Time.deltaTime);
            yield return new WaitForFixedUpdate ();
        }
    }

    /// <summary>
    /// Stores the room and its centre before the first attack, since Dash and RollingAttack read
    /// them.
    /// </summary>
    public override IEnumerator AttackPhase1 () {
        roomTransform = transform.parent;
        roomCenterPos = roomTransform.position + new Vector3 (8f, 0f, -8f);
        shootDuration = 2f;
        yield return new WaitForSeconds (startDelay); // startDelay 초만큼 대기 후 실행
        StartCoroutine("LookPlayer");
        RunRightAttack(shootDuration);
    }

    /// <summary>
    /// Changes only tuning values; the running cycle picks up the new shootDuration and speeds at
    /// its next selection.
    /// </summary>
    public override IEnumerator AttackPhase2 () {
        dashSpeed += 1f;
        rotateSpeed = 20f;
        shootDuration = 1.5f;
        yield return new WaitForSeconds (0.5f);
    }

    public override IEnumerator AttackPhase3 () {
        dashSpeed += 1f;
        rotateSpeed = 400f;
        shootDuration = 1f;
        yield return new WaitForSeconds (0.5f);
    }

    /// <summary>
    /// Stops the attack, movement and facing coroutines by name when the boss dies.
    /// </summary>
    public override void CustomDeadAction () {
        StopCoroutine ("RollingAttack");
        StopCoroutine ("LookPlayer");
        StopCoroutine ("StopAndDash");
        StopCoroutine ("Dash");
        StopCoroutine ("LAttack");
        StopCoroutine ("RAttack");
        StopCoroutine ("BAttack");
    }

}
