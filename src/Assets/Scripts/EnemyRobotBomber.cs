/*
 * Drives a robot enemy that walks toward the player and keeps launching homing mini bombs at it.
 * Move resets the enemy, prepares a hidden energy bar and sets the walking speed. It places the
 * robot, plays the spawn particle and starts DurationActive. After duration seconds the robot
 * becomes visible, and two loops start: MoveUpdate chases the player each physics step, and
 * FireTheGun sets the attack animation and spawns one bomb every shotInterval. BackToNormal only
 * clears the attack animation flag, and FireTheGun sets it again on its next cycle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyRobotBomber : Enemy
{
    public float walkSpeed = 3f;
    public int bombType;
    public float bulletSpeed = 5f;
    public float shotInterval = 2f;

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

        // speed is written here so that MoveUpdate uses the walking speed.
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
    StartCoroutine("MoveUpdate");
    StartCoroutine("FireTheGun");
    }

    /// <summary>
    /// Copies the bomber's bulletSpeed and damage into the bomb before calling its Move, so the
    /// bomb's coroutines use them from their first step.
    /// </summary>
    void _CreateMiniBomb(MemoryPool memoryPool)
    {            
        GameObject newObject = memoryPool.NewItem();

        if(newObject != null)
        {
            // The bomb shares the bomber's parent, so it belongs to the same room hierarchy.
            newObject.transform.parent = myTransform.parent;
            EnemyMiniBomb newMiniBomb = newObject.GetComponent<EnemyMiniBomb>();
            newMiniBomb.speed = bulletSpeed;
            newMiniBomb.damage = damage;
            // The bomb starts at the bomber's position and takes its rotation.
            newMiniBomb.Move(myTransform.position, myTransform.rotation, memoryPool);
        }
    }

    void CreateMiniBomb(int type)
    {
        // Types 0, 1 and 2 choose the orange, blue or gray bomb pool; any other bombType spawns
        // nothing.
        switch(type)
        {
            case 0:                
                _CreateMiniBomb(mpManager.robotMiniBombPool);      
                break;

            case 1:               
                _CreateMiniBomb(mpManager.robotMiniBombBluePool);
                break;

            case 2:              
                _CreateMiniBomb(mpManager.robotMiniBombGrayPool);                
                break;

            default:                
                return;
        }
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

    IEnumerator MoveUpdate()
    {
        while(true)
        {
            // The target is the player's live position, so the robot follows the player closely
            // every physics step.
            nextPos = Vector3.MoveTowards(myTransform.position, playerTransform.position, speed * Time.fixedDeltaTime);

            nextPos.y = myTransform.position.y;

            myRigidbody.MovePosition(nextPos);
            if (newEnergyBar != null) energyBar.Move(myTransform.position);
            LookTarget(playerTransform.position);
            yield return new WaitForFixedUpdate();
        }
    }

    IEnumerator FireTheGun()
    {
        while(true)
        {
            animator.SetBool("Attack", true);
            // The first bomb is launched as soon as the robot becomes active, and then one every
            // shotInterval seconds.
            CreateMiniBomb(bombType);
            yield return new WaitForSeconds(shotInterval);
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

    public void BackToNormal()
    {        
        // Exit atack mode
        animator.SetBool("Attack", false);
    }
}
