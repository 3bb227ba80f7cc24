/*
 * Drives a stationary boss whose three attack phases are endless coroutines. Each phase pairs the
 * i-th child of muzzles with the i-th child of targetMuzzles and takes one orange bullet per pair
 * from the pool, passing both positions to CircleBullet.Move. Phases 2 and 3 also start
 * RotateMuzzles by name, so the whole body keeps turning while it fires. Phase 3 adds ChestAttack,
 * which starts MuzzleLookPlayer to aim a separate chest muzzle at the player and fire blue
 * bullets. CustomDeadAction stops these named coroutines and reports boss index 0 as cleared.
 */
using UnityEngine;
using System.Collections;

public class BossDarkForest : Boss {
    /// <summary>
    /// Filled by Init from named children; every attack coroutine reads these, so Init has to run
    /// before any phase starts.
    /// </summary>
    private Transform myBody;
    private Transform muzzles;
    private Transform targetMuzzles;
    private Transform chestMuzzleBody;
    private Transform chestMuzzle;
    private Transform chestTargetMuzzle;

    /// <summary>
    /// The chest muzzle and its target are looked up under ChestMuzzleBody, so rotating that body
    /// carries both with it, which MuzzleLookTarget relies on to aim the chest shots.
    /// </summary>
    public override void Init() {
        myBody = transform.FindChild("Body");
        muzzles = transform.FindChild("Muzzles");
        targetMuzzles = transform.FindChild("TargetMuzzles");
        chestMuzzleBody = transform.FindChild("ChestMuzzleBody");
        chestMuzzle = chestMuzzleBody.FindChild("ChestMuzzle");
        chestTargetMuzzle = chestMuzzleBody.FindChild("ChestTargetMuzzle");
    }

    /// <summary>
    /// Fires three bursts from every muzzle 0.2 s apart, then turns the body 10 degrees and pauses
    /// 0.3 s, so each cycle of about 0.9 s rotates the fan of shots; the loop never ends by itself.
    /// </summary>
    public override IEnumerator AttackPhase1() {
        float intervalTime = 0.3f; // 버스트 여러발 쏘기
        int burst = 3;
        float burstIntervalTime = 0.2f;
        
        yield return new WaitForSeconds(1f); // 시작할 때 대기
        
        while (true) {
            for (int i=0;i<burst; i++) {
                // Index j addresses both muzzles and targetMuzzles, so targetMuzzles needs at
                // least as many children as muzzles; a null from the pool skips only that muzzle.
                for (int j=0; j<muzzles.childCount; j++) {
                    GameObject circleBulletOrangeObj = mpManager.circleBulletOrangePool.NewItem ();
                    if (circleBulletOrangeObj != null) {
                        CircleBullet circleBulletOrange = circleBulletOrangeObj.GetComponent<CircleBullet>();
                        circleBulletOrange.Move(targetMuzzles.GetChild(j).position, muzzles.GetChild(j).position,
                                                Quaternion.identity, mpManager.circleBulletOrangePool);
                        circleBulletOrange.Damage = OrangeBulletDamage;
                    }
                }
                yield return new WaitForSeconds(burstIntervalTime);
            }
            // Multiplying on the right turns about the body's own Y axis, and the turn accumulates
            // across cycles.
            myTransform.rotation *= Quaternion.Euler(0f, 10f, 0f);
            yield return new WaitForSeconds(intervalTime);
        }
    }

    /// <summary>
    /// Alternates two patterns forever: five bursts switching between odd and even muzzles, then a
    /// steady stream from the even muzzles for about five seconds, while RotateMuzzles spins the
    /// body at 20 degrees per second.
    /// </summary>
    public override IEnumerator AttackPhase2() {
        int burst = 5;
        float burstIntervalTime = 0.3f;
        int startIndex = 0;
        float rotateSpeed = 20f;
        float phase2Interval = 5f;
        float phase2AttackInterval = 0.3f;
        
        yield return new WaitForSeconds(1f); // 시작할 때 대기

        // Stopping by name first leaves only one RotateMuzzles running when a later phase starts
        // it again.
        StopCoroutine("RotateMuzzles");
        StartCoroutine("RotateMuzzles", rotateSpeed);

        while (true) {
            for (int i=0;i<burst; i++) {
                // The toggle runs before firing, so with startIndex starting at 0 the first burst
                // uses muzzles 1, 3, 5 and so on; burst is odd (5), so the next cycle opens on the
                // even muzzles.
                if (startIndex == 1)
                    startIndex = 0;
                else
                    startIndex = 1;
                for (int j=startIndex; j<muzzles.childCount; j+=2) {
                    GameObject circleBulletOrangeObj = mpManager.circleBulletOrangePool.NewItem ();
                    if (circleBulletOrangeObj != null) {
                        CircleBullet circleBulletOrange = circleBulletOrangeObj.GetComponent<CircleBullet>();
                        circleBulletOrange.Move(targetMuzzles.GetChild(j).position, muzzles.GetChild(j).position,
                                                Quaternion.identity, mpManager.circleBulletOrangePool);
                    }
                }
                yield return new WaitForSeconds(burstIntervalTime);
            }

            float percent = 0;
            // phaseSpeed is the share of the stream covered per second: 1 / 5 = 0.2, so each 0.3 s
            // volley adds 0.06 and the loop runs 17 times (17 × 0.06 = 1.02), about 5.1 s.
            float phaseSpeed = 1 / phase2Interval;
            while (percent < 1) {
                percent += phaseSpeed * phase2AttackInterval;
                // Only even-indexed muzzles fire in the stream.
                for (int i=0; i<muzzles.childCount; i+=2) {
                    GameObject circleBulletOrangeObj = mpManager.circleBulletOrangePool.NewItem ();
                    if (circleBulletOrangeObj != null) {
                        CircleBullet circleBulletOrange = circleBulletOrangeObj.GetComponent<CircleBullet>();
                        circleBulletOrange.Move(targetMuzzles.GetChild(i).position, muzzles.GetChild(i).position, 
                                                Quaternion.identity, mpManager.circleBulletOrangePool);
                    }
                }
                yield return new WaitForSeconds(phase2AttackInterval);
            }
        }
    }

    /// <summary>
    /// Same two-pattern loop as phase 2, with ChestAttack running alongside it.
    /// </summary>
    public override IEnumerator AttackPhase3() {
        int burst = 5;
        float burstIntervalTime = 0.3f;
        int startIndex = 0;
        float rotateSpeed = 20f;
        float phase3Interval = 5f;
        float phase3AttackInterval = 0.3f;
        
        yield return new WaitForSeconds(1f); // 시작할 때 대기

        StopCoroutine("RotateMuzzles");
        StartCoroutine("RotateMuzzles", rotateSpeed);

        StartCoroutine("ChestAttack");

        while (true) {
            for (int i=0;i<burst; i++) {
                if (startIndex == 1)
                    startIndex = 0;
                else
                    startIndex = 1;
                for (int j=startIndex; j<muzzles.childCount; j+=2) {
                    GameObject circleBulletOrangeObj = mpManager.circleBulletOrangePool.NewItem ();
                    if (circleBulletOrangeObj != null) {
                        CircleBullet circleBulletOrange = circleBulletOrangeObj.GetComponent<CircleBullet>();
                        circleBulletOrange.Move(targetMuzzles.GetChild(j).position, muzzles.GetChild(j).position,
                            Quaternion.identity, mpManager.circleBulletOrangePool);
                    }
                }
                yield return new WaitForSeconds(burstIntervalTime);
            }
            
            float percent = 0;
            float phaseSpeed = 1 / phase3Interval;
            while (percent < 1) {
                percent += phaseSpeed * phase3AttackInterval;
                for (int i=0; i<muzzles.childCount; i+=2) {
                    GameObject circleBulletOrangeObj = mpManager.circleBulletOrangePool.NewItem ();
                    if (circleBulletOrangeObj != null) {
                        CircleBullet circleBulletOrange = circleBulletOrangeObj.GetComponent<CircleBullet>();
                        circleBulletOrange.Move(targetMuzzles.GetChild(i).position, muzzles.GetChild(i).position, 
                                                Quaternion.identity, mpManager.circleBulletOrangePool);
                    }
                }
                yield return new WaitForSeconds(phase3AttackInterval);
            }
        }
    }

    /// <summary>
    /// Turns myTransform, the whole boss, by rotateSpeed degrees per second around world up;
    /// scaling by Time.deltaTime and yielding every frame keeps the rate independent of frame rate.
    /// </summary>
    IEnumerator RotateMuzzles(float rotateSpeed) {
        while (true) {
            myTransform.Rotate(Vector3.up, rotateSpeed * Time.deltaTime);
            yield return null;
        }
    }

    /// <summary>
    /// Re-aims once per physics step, which matches the Time.fixedDeltaTime used in
    /// MuzzleLookTarget.
    /// </summary>
    IEnumerator MuzzleLookPlayer() {
        while (true) {
            MuzzleLookTarget(playerTransform.position);
            yield return new WaitForFixedUpdate();
        }
    }

    /// <summary>
    /// Yaw-only turn of ChestMuzzleBody: y is zeroed so it never tilts. Slerp moves rotateSpeed ×
    /// fixedDeltaTime of the way per call, e.g. 20 × 0.02 = 0.4 with a 0.02 s step, an eased but
    /// quick turn.
    /// </summary>
    void MuzzleLookTarget(Vector3 target) {
        Vector3 pos = target - chestMuzzleBody.position;
        float rotateSpeed = 20f;
        pos.y = 0;
        
        // A zero vector occurs when the target is directly above or below the body; LookRotation
        // has no direction to use then.
        if (pos != Vector3.zero) { // 방향을 정해주지 않으면
            Quaternion rotation = Quaternion.LookRotation (pos);
            chestMuzzleBody.rotation = Quaternion.Slerp (chestMuzzleBody.rotation, rotation, 
                                                         rotateSpeed * Time.fixedDeltaTime);
        }
    }

    /// <summary>
    /// Fires a blue bullet every 0.1 s; after the 31st shot count exceeds 30, so it waits 1 s and
    /// resets, giving bursts of 31 shots separated by a one-second pause.
    /// </summary>
    IEnumerator ChestAttack() {
        float interval = 0.1f;
        int count = 0;

        StartCoroutine("MuzzleLookPlayer");
        while (true) {
            GameObject circleBulletObj = mpManager.circleBulletBluePool.NewItem ();
            if (circleBulletObj != null) {
                CircleBullet circleBullet = circleBulletObj.GetComponent<CircleBullet>();
                circleBullet.Move(chestTargetMuzzle.position, chestMuzzle.position, 
                                    Quaternion.identity, mpManager.circleBulletBluePool);
                circleBullet.Damage = BlueBulletDamage;
            }
            count++;
            if (count>30) {
                interval = 1f;
                count = 0;
            } else {
                interval = 0.1f;
            }
            yield return new WaitForSeconds(interval);
        }
    }

    /// <summary>
    /// StopCoroutine with a string halts only coroutines started with that same string, which is
    /// how ChestAttack, MuzzleLookPlayer and RotateMuzzles are started in this class.
    /// </summary>
    public override void CustomDeadAction() {
        StopCoroutine("MuzzleLookPlayer");
        StopCoroutine("ChestAttack");
        StopCoroutine("RotateMuzzles");
        StopCoroutine("AttackPhase3");
        stagePortalManager.ClearBoss(0);
    }

}
