/*
 * Drives a robot enemy that chases the player, fires bursts of bullets, and can teleport when hit,
 * leaving a fading copy behind. EnemyInit builds four square areas and finds the muzzle child
 * objects. The Move overload that takes roomPos stores the room's origin before doing the normal
 * spawn setup. After duration seconds, MoveUpdate chases the player and FireTheGun sets the attack
 * animation every shotInterval. When ShootTheBullet is called, it runs Shooting, which fires
 * maxBurst volleys with one bullet per muzzle. On each hit, TakeHitAction may leave an
 * EnemyRobotCuberDummy at the current spot and move the robot to a random point in one of the four
 * areas.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyRobotCuber : Enemy
{
    AreaPos[] targetArea;
    Transform muzzles;
    Transform targetMuzzles;

    float nextShotTime;
    public float walkSpeed = 3f;
    public float targetDist = 1f;
    public float bulletSpeed = 1f;
    public int teleportRate = 50;
    public float shotInterval = 2f;
    public float burstInterval = 0.2f;
    Vector3 roomPos;

    protected override void EnemyInit()
    {
        // The four areas split x 2.5–13.5 and z -2.5 to -13.5 into quadrants at 8. The areas are
        // relative to the room, and roomPos is added when the robot teleports.
        targetArea = new AreaPos[4];
        targetArea[0] = new AreaPos(new Vector3(2.5f, 0f, -2.5f), new Vector3(8f, 0f, -8f));
        targetArea[1] = new AreaPos(new Vector3(2.5f, 0f, -8f), new Vector3(8f, 0f, -13.5f));
        targetArea[2] = new AreaPos(new Vector3(8f, 0f, -2.5f), new Vector3(13.5f, 0f, -8f));
        targetArea[3] = new AreaPos(new Vector3(8f, 0f, -8f), new Vector3(13.5f, 0f, -13.5f));
        // The child objects must be named exactly "muzzles" and "targetMuzzles", because Shooting
        // reads their children.
        muzzles = transform.FindChild("muzzles");
        targetMuzzles = transform.FindChild("targetMuzzles");
    }

    public override void Move(Vector3 pos, Vector3 roomPos, Quaternion rot, MemoryPool memoryPool, int index, EnemyRoomInfo[] enemyInfo, EnemyProvider enemyProvider)
    {
        // roomPos must be stored before delegating; calling only the six-argument Move leaves
        // roomPos at whatever value it already had.
        this.roomPos = roomPos;
        Move(pos, rot, memoryPool, index, enemyInfo, enemyProvider);
    }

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

        // originSpeed is set along with speed, so both start at walkSpeed.
        originSpeed = walkSpeed;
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

    void CreateParticle()
    {
        GameObject newObject = mpManager.robotCreateParticlePool.NewItem();

        if(newObject != null)
        {
            FogParticle newFogParticle = newObject.GetComponent<FogParticle>();
            newFogParticle.Move(myTransform.position, mpManager.robotCreateParticlePool);
        }
    }

    void MoveToRandomPos()
    {
        // The integer Random.Range excludes its upper bound, so the area index is 0 to 3.
        int areaIndex = Random.Range(0, 4);
        myTransform.position = roomPos + targetArea[areaIndex].GetRandomPos(); 

        // Moves the energy bar along with the teleport, since MoveUpdate is not what moved the
        // robot.
        if (newEnergyBar != null) energyBar.Move(myTransform.position);
    }

    void CreateDummyCuber()
    {
        GameObject newObject = mpManager.robotCuberDummyPool.NewItem();

        if(newObject != null)
        {
            newObject.transform.parent = myTransform.parent;
            EnemyRobotCuberDummy dummyCuber = newObject.GetComponent<EnemyRobotCuberDummy>();
            dummyCuber.Move(myTransform.position, myTransform.rotation, mpManager.robotCuberDummyPool);
        }
    }

    protected override void TakeHitAction()
    {
        // Check for teleport rate
        if(Random.Range(0,100) > teleportRate)
        {
            return;
        }
    
        // The dummy is created before the move, so it marks the spot the robot left.
        CreateDummyCuber();
        MoveToRandomPos();
    }

    IEnumerator MoveUpdate()
    {
        while(true)
        {
            // Move to the Player
            nextPos = Vector3.MoveTowards(myTransform.position, playerTransform.position, speed * Time.fixedDeltaTime);

            nextPos.y = myTransform.position.y;
            myRigidbody.MovePosition(nextPos);   
            if (newEnergyBar != null) energyBar.Move(myTransform.position);
            LookTarget(playerTransform.position);

            yield return new WaitForFixedUpdate();
        }      
    }

    public void ShootTheBullet()
    {
        StartCoroutine("Shooting");
    }

    IEnumerator Shooting()
    {
        // Each of the maxBurst volleys fires one bullet from every muzzle, and the volleys are
        // burstInterval seconds apart.
        for(int i = 0;i < maxBurst;i++)
        {
            // The j-th muzzle child aims at the j-th targetMuzzles child, so targetMuzzles needs
            // at least as many children as muzzles.
            for(int j = 0;j < muzzles.childCount;j++)
            {            
                GameObject circleBulletOrangeObj = mpManager.circleBulletOrangePool.NewItem();

                if(circleBulletOrangeObj != null)
                {
                    circleBulletOrangeObj.transform.parent = myTransform.parent;
                    CircleBullet circleBulletOrange = circleBulletOrangeObj.GetComponent<CircleBullet>();
                    circleBulletOrange.Move(targetMuzzles.GetChild(j).position, muzzles.GetChild(j).position, Quaternion.identity, mpManager.circleBulletOrangePool);
                    circleBulletOrange.Damage = damage;
                }
            }

            // The attack sound plays once per volley, even if the pool returned no bullets.
            AudioManager.instance.PlayCuberAttack();
            yield return new WaitForSeconds(burstInterval);
        }
    }

    IEnumerator FireTheGun()
    {
        while(true)
        {
            // Only sets the animation flag; bullets come from Shooting, which starts only when
            // ShootTheBullet is called.
            animator.SetBool("Attack", true);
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
        animator.SetBool("Attack", false);
    }
}
