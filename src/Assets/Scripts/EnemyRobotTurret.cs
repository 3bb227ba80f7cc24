using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drives a stationary turret enemy whose head tracks the player and fires bursts of blue bullets.
/// Move resets the enemy, prepares a hidden energy bar and places the turret. It hides both meshes,
/// plays the spawn particle and starts DurationActive. After duration seconds the meshes appear and
/// two loops start: MoveUpdate turns the head toward the player each physics step, and FireTheGun
/// fires maxBurst shots burstShotInterval apart, then waits shotInterval.
/// </summary>
public class EnemyRobotTurret : Enemy
{
    public Transform muzzle;
    public Transform targetMuzzle;
    public Transform myHead;
    public MeshRenderer meshTop;
    public MeshRenderer meshBottom;
    public float bulletSpeed = 1f;
    public float shotInterval = 2f;
    public float burstShotInterval = 0.3f;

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

        myTransform.position = pos;
        if (newEnergyBar != null) energyBar.Move(myTransform.position);
        // Both meshes stay hidden while the spawn effect plays, until DurationActive shows them.
        meshTop.enabled = false;
        meshBottom.enabled = false;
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

        meshTop.enabled = true;
        meshBottom.enabled = true;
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

    IEnumerator MoveUpdate()
    {
        while(true)
        {
            // Only the head turns; the turret itself never moves.
            LookTarget(playerTransform.position);
            yield return new WaitForFixedUpdate();
        }      
    }

    void ShootTheBullet()
    {        
        GameObject circleBulletBlueObject = mpManager.circleBulletBluePool.NewItem();

        if(circleBulletBlueObject != null)
        {
            circleBulletBlueObject.transform.parent = myTransform.parent;
            CircleBullet circleBulletBlue = circleBulletBlueObject.GetComponent<CircleBullet>();
            circleBulletBlue.Move (targetMuzzle.position, muzzle.position, Quaternion.identity, mpManager.circleBulletBluePool);
            circleBulletBlue.Damage = damage;
            // The attack sound plays only when the pool actually returned a bullet.
            AudioManager.instance.PlayTurretAttack();
        }
    }

    IEnumerator FireTheGun()
    {
        while(true)
        {
            // With maxBurst 3, shots go out at 0, 0.3 and 0.6 s. The wait after the last shot (0.3
            // s) is followed by shotInterval (2 s), so the next burst begins at 2.9 s.
            for(int i = 0;i < maxBurst;i++)
            {
                ShootTheBullet();
                yield return new WaitForSeconds(burstShotInterval);
            }

            yield return new WaitForSeconds(shotInterval);
        }
    }

    void LookTarget(Vector3 target)
    {
        Quaternion newRotation;
        // The direction is measured from the head, not the base, because the head is what rotates.
        Vector3 targetDir = target - myHead.position;
        targetDir.y = 0f;

        if(targetDir != Vector3.zero)
        {
            newRotation = Quaternion.LookRotation(targetDir);

            if(invertForward)
            {
                newRotation *= Quaternion.Euler(Vector3.up * 180f);
            }

            myHead.rotation = Quaternion.Slerp(myHead.rotation, newRotation, rotateSpeed * Time.fixedDeltaTime);
        }
    }
}
