/*
 * Drives a priest enemy that appears in fog, wanders to random nearby points and shoots bullets on
 * a fixed timer. Move resets the enemy and sets up a hidden energy bar. It places the priest,
 * hides its mesh and starts DurationActive. After duration seconds the priest becomes visible and
 * active, and it starts the endless Attack loop. FindDirection then sends it toward a random
 * point. When MoveUpdate has covered that distance, AttackPlayer keeps it turning toward the
 * player until WalkAgain stops it and picks a new point. MakeBats spawns totalBatNum bats around
 * the priest from the bat pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyPriest : Enemy
{
    Vector3 targetPos;

    public Transform[] muzzle;
    public Transform[] targetMuzzle;
    public int totalBatNum = 3;
    public float shotInterval = 2f;
    public float bulletSpeed = 10f;
    public int bulletType;

    public override void Move(Vector3 pos, Quaternion rot, MemoryPool memoryPool, int index, EnemyRoomInfo[] enemyInfo, EnemyProvider enemyProvider)
    {
        myMemoryPool = memoryPool;
        this.enemyProvider = enemyProvider;
        this.index = index;
        this.enemyInfo = enemyInfo;
        // Marks this enemy's slot in the room's info array as alive, so index must be a valid slot
        // in enemyInfo.
        enemyInfo[index].dead = false;

        Reset();

        // The pool can return null, so every later use of the bar is guarded by a null check.
        newEnergyBar = mpManager.EnemyEnergyBarPool.NewItem();

        if(newEnergyBar != null)
        {
            energyBar = newEnergyBar.GetComponent<EnemyEnergyBar>();
            // The bar is set up with the current health before the priest is moved, so the next
            // energyBar.Move call puts it at the spawn point.
            energyBar.Move(myTransform.position, mpManager.EnemyEnergyBarPool, (float)health);
            newEnergyBar.SetActive(false);
        }

        myTransform.position = pos;
        if (newEnergyBar != null) energyBar.Move(myTransform.position);
        // This target is replaced by FindDirection before MoveUpdate first runs.
        targetPos = playerTransform.position;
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
        StartCoroutine("Attack");
        FindDirection();
    }

    void CreateParticle()
    {
        GameObject newObject = mpManager.FogParticlePool.NewItem();

        if(newObject != null)
        {
            FogParticle fogParticle = newObject.GetComponent<FogParticle>();
            fogParticle.Move(myTransform.position, mpManager.FogParticlePool);
        }
    }

    IEnumerator MoveUpdate()
    {
        // The distance is measured once, and the walk ends when the summed step lengths pass it,
        // even if the priest was blocked on the way. At speed 5 with a 0.02 s step, each step is
        // 0.1, so a distance of 3 ends after about 31 steps.
        float distance = Vector3.Distance(targetPos, myTransform.position);
        float accuDist = 0f;

        // Clears the attack animation while walking; AttackPlayer sets it again on arrival.
        animator.SetBool("Attack", false);
        while(true)
        {
            nextPos = Vector3.MoveTowards(myTransform.position, targetPos, speed * Time.fixedDeltaTime);

            nextPos.y = myTransform.position.y;
            myRigidbody.MovePosition(nextPos);
            if (newEnergyBar != null) energyBar.Move(myTransform.position);

            LookTarget(targetPos);
            accuDist += speed * Time.fixedDeltaTime;

            if(accuDist > distance)
            {
                StartCoroutine("AttackPlayer");
                yield break;
            }

            yield return new WaitForFixedUpdate();                      
        }
    }

    IEnumerator AttackPlayer()
    {
        animator.SetBool("Attack", true);

        while(true)
        {
            // Only turns toward the player and never moves; this runs until WalkAgain stops it.
            LookTarget(playerTransform.position);
            yield return new WaitForFixedUpdate();
        }
    }

    void FindDirection()
    {
        // Each offset is between -5 and 5, so the new point lies inside a 10 by 10 square centred
        // on the priest.
        float directionX = Random.Range(-5f, 5f);
        float directionZ = Random.Range(-5f, 5f);

        targetPos.x = myTransform.position.x + directionX;
        targetPos.z = myTransform.position.z + directionZ;
        // MoveUpdate keeps the priest's current height regardless of this y value.
        targetPos.y = 0f;

        StartCoroutine("MoveUpdate");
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
                // Turns the result by 180 degrees for models whose forward axis points backward.
                newRotation *= Quaternion.Euler(Vector3.up * 180f);
            }

            // Each physics step closes the fraction rotateSpeed times the step time of the
            // remaining angle, so the turn is gradual.
            myTransform.rotation = Quaternion.Slerp(myTransform.rotation, newRotation, rotateSpeed * Time.fixedDeltaTime);
        }
    }

    public void WalkAgain()
    {
        StopCoroutine("AttackPlayer");
        FindDirection();
    }

    public void MakeBats()
    {
        for(int i = 0;i < totalBatNum; i++)
        {
            GameObject newBat = mpManager.enemyBatPool.NewItem();

            if(newBat != null)
            {
                // Bats share the priest's parent, so they belong to the same room hierarchy.
                newBat.transform.parent = myTransform.parent;

                Enemy newEnemyBat = newBat.GetComponent<Enemy>();

                // Each bat lands within 1 unit of the priest on x and z, at height 0.
                float xDir = Random.Range(-1f, 1f);
                float zDir = Random.Range(-1f, 1f);
                Vector3 newPos = new Vector3(myTransform.position.x + xDir, 0, myTransform.position.z + zDir);

                // Bats are started with index -1 and with no room info or provider.
                newEnemyBat.Move(newPos, Quaternion.identity, mpManager.enemyBatPool, -1, null, null);
            }
        }
    }

    IEnumerator Attack()

    {       while(true)

        {

        Shoot();

        // The first shot is fired as soon as the priest becomes active, and each later shot comes
        // shotInterval seconds after the one before.
        yield return new WaitForSeconds(shotInterval);               

        }

    }

    void Shoot()

    {

        MemoryPool bulletMP;



        // Select the bullet type

        if(bulletType == 0)

        {

            // bulletType 0 gives orange bullets; any other value gives blue.
            bulletMP = mpManager.circleBulletOrangePool;

        }

        else

        {

            bulletMP = mpManager.circleBulletBluePool;                   

        }



        // Shoot

        for(int i = 0;i < muzzle.Length;i++)

        {

            GameObject newObject = bulletMP.NewItem();



            if(newObject != null)

            {

                newObject.transform.parent = myTransform.parent;

                CircleBullet newCircleBullet = newObject.GetComponent<CircleBullet>();

                newCircleBullet.Damage = damage;
                newCircleBullet.speed = bulletSpeed;

                // targetMuzzle[i] is paired with muzzle[i], so targetMuzzle needs at least as many
                // entries as muzzle.
                newCircleBullet.Move (targetMuzzle[i].position, muzzle[i].position, Quaternion.identity, bulletMP);

            }

        }

    }

}
