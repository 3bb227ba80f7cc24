/*
 * Drives a robot boxer that chases the player, switching between walking and running, and slows
 * down to punch once it is close. DurationActive waits for the spawn effect, then starts two
 * loops. CheckForRunState switches speed between runSpeed and walkSpeed after each random wait,
 * and MoveUpdate moves toward the player. When MoveUpdate gets within targetDist, it starts the
 * attack animation and drops speed to attackSpeed. CheckForRunState sees that speed on its next
 * wake and ends. WalkAgain restores walking, clears the attack state and restarts the switching
 * loop. AfterAttackTarget only clears the attack flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyRobotBoxer : Enemy
{
    public float minWaitTime = 2f;
    public float maxWaitTime = 4f;
    public float walkSpeed = 3f;
    public float runSpeed = 7f;
    public float attackSpeed = 1f;
    public float targetDist = 1f;
    /// <summary>
    /// Stays set from the moment an attack starts, so the attack is not started again on every step
    /// while the boxer stays close.
    /// </summary>
    bool attack;

    public override void Move(Vector3 pos, Quaternion rot, MemoryPool memoryPool, int index, EnemyRoomInfo[] enemyInfo, EnemyProvider enemyProvider)
    {
        myMemoryPool = memoryPool;
        this.enemyProvider = enemyProvider;
        this.index = index;
        this.enemyInfo = enemyInfo;
        enemyInfo[index].dead = false;

        Reset();

        newEnergyBar = mpManager.EnemyEnergyBarPool.NewItem();
        if(newEnergyBar != null)
        {
            energyBar = newEnergyBar.GetComponent<EnemyEnergyBar>();
            energyBar.Move(myTransform.position, mpManager.EnemyEnergyBarPool, (float)health);
            newEnergyBar.SetActive(false);
        }

        speed = walkSpeed;
        myTransform.position = pos;
        if (newEnergyBar != null) energyBar.Move(myTransform.position);
        meshRenderer.enabled = false;
        active = false;
        CreateParticle();
        StartCoroutine("DurationActive");
    }

    protected override void EnemyUpdate()
    {
        return;
    }

    IEnumerator DurationActive()
    {     
        yield return new WaitForSeconds(duration);

        meshRenderer.enabled = true;
        active = true;
        StartCoroutine("CheckForRunState");
        StartCoroutine("MoveUpdate");
    }

    void CreateParticle()
    {
        GameObject newObject = mpManager.robotCreateParticlePool.NewItem();

        if(newObject != null)
        {
            FogParticle newFogParticle = newObject.GetComponent<FogParticle>();
            newFogParticle.Move(myTransform.position, mpManager.robotCreateParticlePool);
        }
    }

    IEnumerator CheckForRunState()
    {
        // Starting at true makes the first switch go to running.
        bool toggle = true;

        while(true)
        {
            // The wait is a random float between minWaitTime and maxWaitTime, 2 to 4 seconds by
            // default.
            float runTime = Random.Range(minWaitTime, maxWaitTime);
            yield return new WaitForSeconds(runTime);

            // Check for attac state
            if(speed == attackSpeed)
            {
                // speed is compared by exact value, so this also ends the loop if walkSpeed or
                // runSpeed equals attackSpeed.
                yield break;
            }

            // The Run flag is set before toggle flips, so it is true exactly when speed becomes
            // runSpeed.
            animator.SetBool("Run", toggle);

            if(toggle == true)
            {
                speed = runSpeed;
                toggle = false;
            }
            else
            {
                speed = walkSpeed;
                toggle = true;
            }
        }
    }

    IEnumerator MoveUpdate()
    {
        while(true)
        {
            // Move to the player
            nextPos = Vector3.MoveTowards(myTransform.position, playerTransform.position, speed * Time.fixedDeltaTime);
            nextPos.y = myTransform.position.y;
            myRigidbody.MovePosition(nextPos);
            if (newEnergyBar != null) energyBar.Move(myTransform.position);
            LookTarget(playerTransform.position);

            if(attack == false)
            {
                // Check for target distance to player
                float distance = Vector3.Distance(myTransform.position, playerTransform.position);

                if(distance < targetDist)
                {
                    animator.SetBool("Attack", true);
                    // The boxer keeps moving toward the player during the attack, only more
                    // slowly.
                    speed = attackSpeed;
                    attack = true;
                }
            }

            yield return new WaitForFixedUpdate();
        }
    }

    void LookTarget(Vector3 target)
    {
        Quaternion newRotation;
        Vector3 targetDir = target - myTransform.position;

        targetDir.y = 0f;

        if(targetDir != Vector3.zero)
        {
            newRotation = Quaternion.LookRotation(targetDir);

            if(invertForward)
            {
                newRotation *= Quaternion.Euler(Vector3.up * 180f);
            }

            myTransform.rotation = Quaternion.Slerp(myTransform.rotation, newRotation, rotateSpeed * Time.fixedDeltaTime);
        }
    }

    public override void AfterAttackTarget ()
    {
        // Only the flag is cleared; speed stays at attackSpeed. If the player is still within
        // targetDist, the next step starts another attack.
        attack = false;
    }

    public void WalkAgain()
    {
        speed = walkSpeed;
        animator.SetBool("Attack", false);
        attack = false;
        // Stopping and restarting resets toggle to true and draws a new random wait, so the next
        // switch goes to running.
        StopCoroutine("CheckForRunState");
        StartCoroutine("CheckForRunState");
    }
}
