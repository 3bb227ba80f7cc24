/*
 * Holds the game's object pools. For each pooled kind there is a prefab and a count set in the
 * inspector, plus a MemoryPool built by a field initialiser. Awake hands every prefab and count to
 * its pool's Create, gives a parent object to three of those calls, and then runs Preload. Other
 * scripts reach the pools in three ways: read-only properties for the private pools, the public
 * pool fields directly, or GetEnemyMemoryPool, which maps an enemy name string to its pool;
 * GetEnemyCount returns the matching count. The class keeps no state beyond these fields, so pools
 * should be taken only after this component's Awake has run.
 */
using UnityEngine;
using System.Collections.Generic;

//------------------------------------------
//외부 참조할일이는 오브젝트풀은 이곳에 넣기
public class MemoryPoolManager : MonoBehaviour
{
    //ngui parent만드는 용도
    public GameObject NGUIParent;
    /// <summary>
    /// Passed as the third argument of Create only for enemyEnergyBarPool. NGUIParent plays the
    /// same role for enemyDamageLabelPool and bulletEffectPool. Every other pool is created with
    /// the two-argument Create, so leaving either parent unassigned affects only those three pools.
    /// </summary>
    public GameObject EnergyBarParent;
    //유니티 PREFAB에디터창에서 연결해주자
    public GameObject fireball;
    /// <summary>
    /// The count fields are plain serialized ints, so an unset one is 0. Awake passes each
    /// unchanged to its pool's Create. For the enemy kinds, GetEnemyCount returns this inspector
    /// value as it stands: a count of 20 reads back as 20 however many objects are in use.
    /// </summary>
    public int fireballCount;   //몇개 미리 만들어둘것인가
    /// <summary>
    /// Pools are constructed with the component, so the field is never null. Until Awake calls
    /// Create, though, the pool has not been given its prefab or count. Private pools like this one
    /// are exposed only through the read-only properties further down, so other scripts can use
    /// them but not replace them.
    /// </summary>
    MemoryPool fireballPool = new MemoryPool();

    /// <summary>
    /// Every pooled kind follows the same three-field pattern of prefab, count and pool. A new kind
    /// needs all three, a Create call in Awake, and a way out for callers: a property, a public
    /// field, or a branch in both GetEnemyMemoryPool and GetEnemyCount.
    /// </summary>
    public GameObject shell;
    public int shellCount;
    MemoryPool shellPool = new MemoryPool();

    public GameObject bullet;
    public int bulletCount;
    MemoryPool bulletPool = new MemoryPool();

    public GameObject machineBullet;
    public int machineBulletCount;
    MemoryPool machineBulletPool = new MemoryPool();


    /// <summary>
    /// Created in Awake with NGUIParent as its parent argument, as is bulletEffectPool. This is
    /// unlike the plain projectile and particle pools around it.
    /// </summary>
    public GameObject enemyDamageLabel;
    public int enemyDamageLabelCount;
    MemoryPool enemyDamageLabelPool = new MemoryPool();

    public GameObject normalBomb;
    public int normalBombCount;
    MemoryPool normalBombPool = new MemoryPool();

    public GameObject enemyEnergyBar;
    public int enemyEnergyBarCount;
    MemoryPool enemyEnergyBarPool = new MemoryPool();

    public GameObject bulletEffect;
    public int bulletEffectCount;
    MemoryPool bulletEffectPool = new MemoryPool();

    public GameObject mCube;
    public int mCubeCount;
    MemoryPool mCubePool = new MemoryPool();

    public GameObject fogParticle;
    public int fogParticleCount;
    MemoryPool fogParticlePool = new MemoryPool();

    public GameObject rocketBullet;
    public int rocketBulletCount;
    MemoryPool rocketBulletPool = new MemoryPool();

    public GameObject rocketBulletRing;
    public int rocketBulletRingCount;
    MemoryPool rocketBulletRingPool = new MemoryPool();

    public GameObject rocketBackParticle;
    public int rocketBackParticleCount;
    MemoryPool rocketBackParticlePool = new MemoryPool();

    public GameObject autoTurret;
    public int autoTurretCount;
    MemoryPool autoTurretPool = new MemoryPool();

    public GameObject miniHelper;
    public int miniHelperCount;
    MemoryPool miniHelperPool = new MemoryPool();

    public GameObject stageKey;
    public int stageKeyCount;
    MemoryPool stageKeyPool = new MemoryPool();

    public GameObject circleBulletOrange;
    public int circleBulletOrangeCount;
    /// <summary>
    /// From here on most pools are public fields rather than private fields behind properties, so
    /// any script holding this manager can read or reassign them directly. The circle bullet and
    /// particle pools below are reachable only this way, because neither lookup method has a branch
    /// for them.
    /// </summary>
    public MemoryPool circleBulletOrangePool = new MemoryPool();

    public GameObject circleBulletBlue;
    public int circleBulletBlueCount;
    public MemoryPool circleBulletBluePool = new MemoryPool();

    public GameObject robotCreateParticle;
    public int robotCreateParticleCount;
    public MemoryPool robotCreateParticlePool = new MemoryPool();

    public GameObject oneshotFogParticle;
    public int oneshotFogParticleCount;
    public MemoryPool oneshotFogParticlePool = new MemoryPool();

    public GameObject oneshotFogBigParticle;
    public int oneshotFogBigParticleCount;
    public MemoryPool oneshotFogBigParticlePool = new MemoryPool();

    public GameObject playerDeadParticle;
    public int playerDeadParticleCount;
    public MemoryPool playerDeadParticlePool = new MemoryPool();

    public GameObject subDeadParticle;
    public int subDeadParticleCount;
    public MemoryPool subDeadParticlePool = new MemoryPool();

    public GameObject subCreateParticle;
    public int subCreateParticleCount;
    public MemoryPool subCreateParticlePool = new MemoryPool();

    public GameObject bossDeadParticle;
    public int bossDeadParticleCount;
    public MemoryPool bossDeadParticlePool = new MemoryPool();

    //enemy clone object
    //좀비 블루
    public GameObject enemyZombieBlue;
    /// <summary>
    /// The enemy pools from here to enemyBatPool, together with the Cuber, Boxer, TwinBlade, Turret
    /// and Bomber robot pools in Orange, Blue and Gray, are the ones GetEnemyMemoryPool and
    /// GetEnemyCount can return. Their lookup strings drop the enemy prefix, so this pool answers
    /// to "ZombieBlue". The robot strings keep it, as in "RobotCuberOrange".
    /// </summary>
    public int enemyZombieBlueCount;
    public MemoryPool enemyZombieBluePool = new MemoryPool();

    //좀비 레드
    public GameObject enemyZombieRed;
    public int enemyZombieRedCount;
    public MemoryPool enemyZombieRedPool = new MemoryPool();

    //좀비 그린
    public GameObject enemyZombieGreen;
    public int enemyZombieGreenCount;
    public MemoryPool enemyZombieGreenPool = new MemoryPool();

    //해골 그레이
    public GameObject enemySkeletonGray;
    public int enemySkeletonGrayCount;
    public MemoryPool enemySkeletonGrayPool = new MemoryPool();

    //해골 레드
    public GameObject enemySkeletonRed;
    public int enemySkeletonRedCount;
    public MemoryPool enemySkeletonRedPool = new MemoryPool();

    //해골 블루
    public GameObject enemySkeletonBlue;
    public int enemySkeletonBlueCount;
    public MemoryPool enemySkeletonBluePool = new MemoryPool();

    //마술사 퍼플
    public GameObject enemyMagicianPupple;
    public int enemyMagicianPuppleCount;
    public MemoryPool enemyMagicianPupplePool = new MemoryPool();

    //마술사 레드
    public GameObject enemyMagicianRed;
    public int enemyMagicianRedCount;
    public MemoryPool enemyMagicianRedPool = new MemoryPool();

    //마술사 그레이
    public GameObject enemyMagicianGray;
    public int enemyMagicianGrayCount;
    public MemoryPool enemyMagicianGrayPool = new MemoryPool();

    //원아이 블루
    public GameObject enemyFourEyesBlue;
    public int enemyFourEyesBlueCount;
    public MemoryPool enemyFourEyesBluePool = new MemoryPool();

    //원아이 그린
    public GameObject enemyFourEyesGreen;
    public int enemyFourEyesGreenCount;
    public MemoryPool enemyFourEyesGreenPool = new MemoryPool();

    //원아이 레드
    public GameObject enemyFourEyesRed;
    public int enemyFourEyesRedCount;
    public MemoryPool enemyFourEyesRedPool = new MemoryPool();

    //빅풋 레드
    public GameObject enemyBigFootRed;
    public int enemyBigFootRedCount;
    public MemoryPool enemyBigFootRedPool = new MemoryPool();

    //빅풋 블루
    public GameObject enemyBigFootBlue;
    public int enemyBigFootBlueCount;
    public MemoryPool enemyBigFootBluePool = new MemoryPool();

    //빅풋 그린
    public GameObject enemyBigFootGreen;
    public int enemyBigFootGreenCount;
    public MemoryPool enemyBigFootGreenPool = new MemoryPool();

    //원아이 빔
    public GameObject fourEyesBeam;
    public int fourEyesBeamCount;
    /// <summary>
    /// Though declared among the enemy pools, this pool is private and exposed through
    /// FourEyesBeamPool. It has no branch in the lookup methods, so asking for "FourEyesBeam" by
    /// name yields null and 0.
    /// </summary>
    MemoryPool fourEyesBeamPool = new MemoryPool();

    //미라그레이
    public GameObject enemyMummyGray;
    public int enemyMummyGrayCount;
    public MemoryPool enemyMummyGrayPool = new MemoryPool();

    //미라보라
    public GameObject enemyMummyPupple;
    public int enemyMummyPuppleCount;
    public MemoryPool enemyMummyPupplePool = new MemoryPool();

    //미라노란
    public GameObject enemyMummyYellow;
    public int enemyMummyYellowCount;
    public MemoryPool enemyMummyYellowPool = new MemoryPool();

    //아누비스 Gray
    public GameObject enemyAnubisGray;
    public int enemyAnubisGrayCount;
    public MemoryPool enemyAnubisGrayPool = new MemoryPool();

    //아누비스 Blue
    public GameObject enemyAnubisBlue;
    public int enemyAnubisBlueCount;
    public MemoryPool enemyAnubisBluePool = new MemoryPool();

    //아누비스 White
    public GameObject enemyAnubisWhite;
    public int enemyAnubisWhiteCount;
    public MemoryPool enemyAnubisWhitePool = new MemoryPool();

    //아누비스 블레이드 Gray
    public GameObject enemyAnubisBladeGray;
    public int enemyAnubisBladeGrayCount;
    public MemoryPool enemyAnubisBladeGrayPool = new MemoryPool();

    //아누비스 블레이드 Blue
    public GameObject enemyAnubisBladeBlue;
    public int enemyAnubisBladeBlueCount;
    public MemoryPool enemyAnubisBladeBluePool = new MemoryPool();

    //아누비스 블레이드 White
    public GameObject enemyAnubisBladeWhite;
    public int enemyAnubisBladeWhiteCount;
    public MemoryPool enemyAnubisBladeWhitePool = new MemoryPool();

    //프리스트 Gray
    public GameObject enemyPriestGray;
    public int enemyPriestGrayCount;
    public MemoryPool enemyPriestGrayPool = new MemoryPool();

    //프리스트 Red
    public GameObject enemyPriestRed;
    public int enemyPriestRedCount;
    public MemoryPool enemyPriestRedPool = new MemoryPool();

    //프리스트 Blue
    public GameObject enemyPriestBlue;
    public int enemyPriestBlueCount;
    public MemoryPool enemyPriestBluePool = new MemoryPool();

    //아처 Gray
    public GameObject enemyArcherGray;
    public int enemyArcherGrayCount;
    public MemoryPool enemyArcherGrayPool = new MemoryPool();

    //아처 Red
    public GameObject enemyArcherRed;
    public int enemyArcherRedCount;
    public MemoryPool enemyArcherRedPool = new MemoryPool();

    //아처 Blue
    public GameObject enemyArcherBlue;
    public int enemyArcherBlueCount;
    public MemoryPool enemyArcherBluePool = new MemoryPool();

    //흡혈박쥐
    public GameObject enemyBat;
    public int enemyBatCount;
    public MemoryPool enemyBatPool = new MemoryPool();

    public GameObject archerArrow;
    public int archerArrowCount;
    /// <summary>
    /// Created in Awake next to the circle bullet pools but missing from GetEnemyMemoryPool, even
    /// though it sits between the archer and robot enemies. Callers use this public field directly.
    /// </summary>
    public MemoryPool archerArrowPool = new MemoryPool();

    //로봇1 오렌지
    public GameObject robotCuberOrange;
    public int robotCuberOrangeCount;
    public MemoryPool robotCuberOrangePool = new MemoryPool();

    //로봇1 Blue
    public GameObject robotCuberBlue;
    public int robotCuberBlueCount;
    public MemoryPool robotCuberBluePool = new MemoryPool();

    //로봇1 Gray
    public GameObject robotCuberGray;
    public int robotCuberGrayCount;
    public MemoryPool robotCuberGrayPool = new MemoryPool();

    //로봇2 오렌지
    public GameObject robotBoxerOrange;
    public int robotBoxerOrangeCount;
    public MemoryPool robotBoxerOrangePool = new MemoryPool();

    //로봇2 Blue
    public GameObject robotBoxerBlue;
    public int robotBoxerBlueCount;
    public MemoryPool robotBoxerBluePool = new MemoryPool();

    //로봇2 Gray
    public GameObject robotBoxerGray;
    public int robotBoxerGrayCount;
    public MemoryPool robotBoxerGrayPool = new MemoryPool();

    //로봇3 오렌지
    public GameObject robotTwinBladeOrange;
    public int robotTwinBladeOrangeCount;
    public MemoryPool robotTwinBladeOrangePool = new MemoryPool();

    //로봇3 Blue
    public GameObject robotTwinBladeBlue;
    public int robotTwinBladeBlueCount;
    public MemoryPool robotTwinBladeBluePool = new MemoryPool();

    //로봇3 Gray
    public GameObject robotTwinBladeGray;
    public int robotTwinBladeGrayCount;
    public MemoryPool robotTwinBladeGrayPool = new MemoryPool();

    //로봇4 오렌지
    public GameObject robotTurretOrange;
    public int robotTurretOrangeCount;
    public MemoryPool robotTurretOrangePool = new MemoryPool();

    //로봇4 Blue
    public GameObject robotTurretBlue;
    public int robotTurretBlueCount;
    public MemoryPool robotTurretBluePool = new MemoryPool();

    //로봇4 Gray
    public GameObject robotTurretGray;
    public int robotTurretGrayCount;
    public MemoryPool robotTurretGrayPool = new MemoryPool();

    //로봇5 오렌지
    public GameObject robotBomberOrange;
    public int robotBomberOrangeCount;
    public MemoryPool robotBomberOrangePool = new MemoryPool();

    //로봇5 Blue
    public GameObject robotBomberBlue;
    public int robotBomberBlueCount;
    public MemoryPool robotBomberBluePool = new MemoryPool();

    //로봇5 Gray
    public GameObject robotBomberGray;
    public int robotBomberGrayCount;
    public MemoryPool robotBomberGrayPool = new MemoryPool();

    //로봇 미니폭탄
    public GameObject robotMiniBomb;
    public int robotMiniBombCount;
    /// <summary>
    /// The three mini bomb pools share the robot naming but are not in the lookup methods. A string
    /// such as "RobotMiniBomb" therefore returns a null pool and a count of 0, and callers must go
    /// through these public fields.
    /// </summary>
    public MemoryPool robotMiniBombPool = new MemoryPool();

    //로봇 미니폭탄 Blue
    public GameObject robotMiniBombBlue;
    public int robotMiniBombBlueCount;
    public MemoryPool robotMiniBombBluePool = new MemoryPool();

    //로봇 미니폭탄 Gray
    public GameObject robotMiniBombGray;
    public int robotMiniBombGrayCount;
    public MemoryPool robotMiniBombGrayPool = new MemoryPool();

    //보스
    public GameObject robotCuberDummy;
    public int robotCuberDummyCount;
    /// <summary>
    /// Created in Awake but not reachable by name, since neither lookup method has a
    /// "RobotCuberDummy" branch.
    /// </summary>
    public MemoryPool robotCuberDummyPool = new MemoryPool();

    public GameObject tutorialDummy;
    public int tutorialDummyCount;
    /// <summary>
    /// The tutorial pools are created in Awake like the rest. They are used only through their
    /// public fields.
    /// </summary>
    public MemoryPool tutorialDummyPool = new MemoryPool();

    public GameObject tutorialPosObj;
    public int tutorialPosObjCount;
    public MemoryPool tutorialPosObjPool = new MemoryPool();

    public GameObject gCubeItem;
    public int gCubeItemCount;
    /// <summary>
    /// The two item pools are the last ones Awake creates before Preload.
    /// </summary>
    public MemoryPool gCubeItemPool = new MemoryPool();

    public GameObject hCubeItem;
    public int hCubeItemCount;
    public MemoryPool hCubeItemPool = new MemoryPool();

    public MemoryPool FireballPool
    {
        // Each property returns the private pool instance with no extra checks. Reading one before
        // this component's Awake gives a pool on which Create has not yet been called.
        get { return fireballPool;}
    }

    public MemoryPool ShellPool
    {
        get { return shellPool; }
    }

    public MemoryPool BulletPool
    {
        get { return bulletPool; }
    }
    public MemoryPool MachineBulletPool
    {
        get { return machineBulletPool; }
    }

    public MemoryPool EnemyDamageLabelPool
    {
        get { return enemyDamageLabelPool; }
    }

    public MemoryPool NormalBombPool
    {
        get { return normalBombPool; }
    }

    public MemoryPool EnemyEnergyBarPool
    {
        get { return enemyEnergyBarPool; }
    }

    public MemoryPool BulletEffectPool
    {
        get { return bulletEffectPool; }
    }

    public MemoryPool MCubePool
    {
        get { return mCubePool; }
    }

    public MemoryPool FogParticlePool
    {
        get { return fogParticlePool; }
    }

    public MemoryPool RocketBulletPool
    {
        get { return rocketBulletPool; }
    }

    public MemoryPool RocketBulletRingPool
    {
        get { return rocketBulletRingPool; }
    }

    public MemoryPool RocketBackParticlePool
    {
        get { return rocketBackParticlePool; }
    }

    public MemoryPool AutoTurretPool
    {
        get { return autoTurretPool; }
    }

    public MemoryPool MiniHelperPool
    {
        get { return miniHelperPool; }
    }

    public MemoryPool StageKeyPool
    {
        get { return stageKeyPool; }
    }

    /// <summary>
    /// The last property. Apart from this one, the pools declared after stageKeyPool are public
    /// fields and have no property.
    /// </summary>
    public MemoryPool FourEyesBeamPool
    {
        get { return fourEyesBeamPool; }
    }

    /// <summary>
    /// Unity calls Awake once per component instance when it loads, before Start. Each Create call
    /// relies on its prefab and count fields already holding their inspector values. What Create
    /// does with a missing prefab or a zero count is decided by MemoryPool. Preload stays last so
    /// the three pools it touches have already been through Create.
    /// </summary>
    private void Awake()
    {
        //최초 생성시 이함수 한번만 불림
        shellPool.Create(shell, shellCount);
        bulletPool.Create(bullet, bulletCount);
        machineBulletPool.Create(machineBullet, machineBulletCount);

        // The three-argument form adds a parent object. Here the damage labels get NGUIParent, the
        // energy bars two lines down get EnergyBarParent, and bulletEffectPool also gets
        // NGUIParent. If one of those parents is left unassigned in the inspector, these calls
        // receive null for it.
        enemyDamageLabelPool.Create(enemyDamageLabel, enemyDamageLabelCount, NGUIParent);
        normalBombPool.Create(normalBomb, normalBombCount);
        enemyEnergyBarPool.Create(enemyEnergyBar, enemyEnergyBarCount, EnergyBarParent);
        
        // The beam pool is created here among the effect pools, not with the enemies where its
        // fields are declared. The order of Create calls does not follow the order of declarations
        // anywhere in this method.
        fourEyesBeamPool.Create(fourEyesBeam, fourEyesBeamCount);

        bulletEffectPool.Create(bulletEffect, bulletEffectCount, NGUIParent);

        mCubePool.Create(mCube, mCubeCount);
        fogParticlePool.Create(fogParticle, fogParticleCount);

        rocketBulletPool.Create(rocketBullet, rocketBulletCount);
        rocketBulletRingPool.Create(rocketBulletRing, rocketBulletRingCount);
        rocketBackParticlePool.Create(rocketBackParticle, rocketBackParticleCount);

        autoTurretPool.Create(autoTurret, autoTurretCount);
        miniHelperPool.Create(miniHelper, miniHelperCount);
        // fireballPool's fields come first in the class, but its pool is created here, after most
        // of the other weapon pools.
        fireballPool.Create(fireball, fireballCount);
        stageKeyPool.Create(stageKey, stageKeyCount);

        archerArrowPool.Create(archerArrow, archerArrowCount);
        circleBulletOrangePool.Create(circleBulletOrange, circleBulletOrangeCount);
        circleBulletBluePool.Create(circleBulletBlue, circleBulletBlueCount);

        robotCreateParticlePool.Create(robotCreateParticle, robotCreateParticleCount);
        oneshotFogParticlePool.Create(oneshotFogParticle, oneshotFogParticleCount);
        oneshotFogBigParticlePool.Create(oneshotFogBigParticle, oneshotFogBigParticleCount);

        playerDeadParticlePool.Create(playerDeadParticle, playerDeadParticleCount);
        subDeadParticlePool.Create(subDeadParticle, subDeadParticleCount);
        subCreateParticlePool.Create(subCreateParticle, subCreateParticleCount);
        bossDeadParticlePool.Create(bossDeadParticle, bossDeadParticleCount);

        //enemy클론..
        //좀비 블루
        enemyZombieBluePool.Create(enemyZombieBlue, enemyZombieBlueCount);
        //좀비 레드
        enemyZombieRedPool.Create(enemyZombieRed, enemyZombieRedCount);
        //좀비 그린
        enemyZombieGreenPool.Create(enemyZombieGreen, enemyZombieGreenCount);
        //해골 그레이
        enemySkeletonGrayPool.Create(enemySkeletonGray, enemySkeletonGrayCount);
        //해골 레드
        enemySkeletonRedPool.Create(enemySkeletonRed, enemySkeletonRedCount);
        //해골 블루
        enemySkeletonBluePool.Create(enemySkeletonBlue, enemySkeletonBlueCount);
        //마술사 퍼플
        enemyMagicianPupplePool.Create(enemyMagicianPupple, enemyMagicianPuppleCount);
        //마술사 레드
        enemyMagicianRedPool.Create(enemyMagicianRed, enemyMagicianRedCount);
        //마술사 그레이
        enemyMagicianGrayPool.Create(enemyMagicianGray, enemyMagicianGrayCount);
        //원아이 블루
        enemyFourEyesBluePool.Create(enemyFourEyesBlue, enemyFourEyesBlueCount);
        //원아이 그린
        enemyFourEyesGreenPool.Create(enemyFourEyesGreen, enemyFourEyesGreenCount);
        //원아이 레드
        enemyFourEyesRedPool.Create(enemyFourEyesRed, enemyFourEyesRedCount);
        //빅풋 레드
        enemyBigFootRedPool.Create(enemyBigFootRed, enemyBigFootRedCount);
        //빅풋 블루
        enemyBigFootBluePool.Create(enemyBigFootBlue, enemyBigFootBlueCount);
        //빅풋 그린
        enemyBigFootGreenPool.Create(enemyBigFootGreen, enemyBigFootGreenCount);

        //미라 그레이
        enemyMummyGrayPool.Create(enemyMummyGray, enemyMummyGrayCount);
        //미라 보라
        enemyMummyPupplePool.Create(enemyMummyPupple, enemyMummyPuppleCount);
        //미라 노란
        enemyMummyYellowPool.Create(enemyMummyYellow, enemyMummyYellowCount);

        //아누비스 Gray
        enemyAnubisGrayPool.Create(enemyAnubisGray, enemyAnubisGrayCount);
        //아누비스 Blue
        enemyAnubisBluePool.Create(enemyAnubisBlue, enemyAnubisBlueCount);
        //아누비스 White
        enemyAnubisWhitePool.Create(enemyAnubisWhite, enemyAnubisWhiteCount);
        //아누비스 블레이드 Gray
        enemyAnubisBladeGrayPool.Create(enemyAnubisBladeGray, enemyAnubisBladeGrayCount);
        //아누비스 블레이드 Blue
        enemyAnubisBladeBluePool.Create(enemyAnubisBladeBlue, enemyAnubisBladeBlueCount);
        //아누비스 블레이드 White
        enemyAnubisBladeWhitePool.Create(enemyAnubisBladeWhite, enemyAnubisBladeWhiteCount);
        //프리스트 Gray
        enemyPriestGrayPool.Create(enemyPriestGray, enemyPriestGrayCount);
        //프리스트 Red
        enemyPriestRedPool.Create(enemyPriestRed, enemyPriestRedCount);
        //프리스트 Blue
        enemyPriestBluePool.Create(enemyPriestBlue, enemyPriestBlueCount);

        //아처 Gray
        enemyArcherGrayPool.Create(enemyArcherGray, enemyArcherGrayCount);
        //아처 Red
        enemyArcherRedPool.Create(enemyArcherRed, enemyArcherRedCount);
        //아처 Blue
        enemyArcherBluePool.Create(enemyArcherBlue, enemyArcherBlueCount);

        //흡혈박쥐
        enemyBatPool.Create(enemyBat, enemyBatCount);

        //로봇
        //로봇1 오렌지
        robotCuberOrangePool.Create(robotCuberOrange, robotCuberOrangeCount);
        //로봇1 블루
        robotCuberBluePool.Create(robotCuberBlue, robotCuberBlueCount);
        //로봇1 그레이
        robotCuberGrayPool.Create(robotCuberGray, robotCuberGrayCount);
        //로봇2 오렌지
        robotBoxerOrangePool.Create(robotBoxerOrange, robotBoxerOrangeCount);
        //로봇2 블루
        robotBoxerBluePool.Create(robotBoxerBlue, robotBoxerBlueCount);
        //로봇2 그레이
        robotBoxerGrayPool.Create(robotBoxerGray, robotBoxerGrayCount);
        //로봇3 오렌지
        robotTwinBladeOrangePool.Create(robotTwinBladeOrange, robotTwinBladeOrangeCount);
        //로봇3 블루
        robotTwinBladeBluePool.Create(robotTwinBladeBlue, robotTwinBladeBlueCount);
        //로봇3 그레이
        robotTwinBladeGrayPool.Create(robotTwinBladeGray, robotTwinBladeGrayCount);
        //로봇5 오렌지
        robotBomberOrangePool.Create(robotBomberOrange, robotBomberOrangeCount);
        //로봇5 블루
        robotBomberBluePool.Create(robotBomberBlue, robotBomberBlueCount);
        //로봇5 그레이
        robotBomberGrayPool.Create(robotBomberGray, robotBomberGrayCount);
        //로봇4 오렌지
        robotTurretOrangePool.Create(robotTurretOrange, robotTurretOrangeCount);
        //로봇4 블루
        robotTurretBluePool.Create(robotTurretBlue, robotTurretBlueCount);
        //로봇4 그레이
        robotTurretGrayPool.Create(robotTurretGray, robotTurretGrayCount);

        // The dummy pool is created after every enemy and robot pool but before the mini bomb
        // pools, which Preload does not touch.
        robotCuberDummyPool.Create(robotCuberDummy, robotCuberDummyCount);

        robotMiniBombPool.Create(robotMiniBomb, robotMiniBombCount);
        robotMiniBombBluePool.Create(robotMiniBombBlue, robotMiniBombBlueCount);
        robotMiniBombGrayPool.Create(robotMiniBombGray, robotMiniBombGrayCount);

        tutorialDummyPool.Create(tutorialDummy, tutorialDummyCount);
        tutorialPosObjPool.Create(tutorialPosObj, tutorialPosObjCount);

        gCubeItemPool.Create(gCubeItem, gCubeItemCount);
        hCubeItemPool.Create(hCubeItem, hCubeItemCount);

        // Runs after every Create call above, so SetActiveAll in Preload is applied to pools that
        // have already been handed their prefab and count.
        Preload();
    }

    //다형성에 의해 보모리풀 리턴하자
    public MemoryPool GetEnemyMemoryPool(string enemy)
    {
        // Compares enemy against each name in turn with string ==, an ordinal, case-sensitive
        // match, and returns the first matching pool. For example, "ArcherRed" returns
        // enemyArcherRedPool, while "archerRed", "ArcherRed " with a trailing space, or an
        // unlisted name falls through to null. A null argument also matches nothing and returns
        // null, so callers must check the result before use. The names here must stay in step with
        // GetEnemyCount, which tests the same strings in the same order.
        if (enemy == "ZombieBlue")
            return enemyZombieBluePool;
        else if (enemy == "ZombieRed")
            return enemyZombieRedPool;
        else if (enemy == "ZombieGreen")
            return enemyZombieGreenPool;
        else if (enemy == "SkeletonGray")
            return enemySkeletonGrayPool;
        else if (enemy == "SkeletonRed")
            return enemySkeletonRedPool;
        else if (enemy == "SkeletonBlue")
            return enemySkeletonBluePool;
        else if (enemy == "MagicianPupple")
            return enemyMagicianPupplePool;
        else if (enemy == "MagicianRed")
            return enemyMagicianRedPool;
        else if (enemy == "MagicianGray")
            return enemyMagicianGrayPool;
        else if (enemy == "BigFootRed")
            return enemyBigFootRedPool;
        else if (enemy == "BigFootBlue")
            return enemyBigFootBluePool;
        else if (enemy == "BigFootGreen")
            return enemyBigFootGreenPool;
        else if (enemy == "FourEyesBlue")
            return enemyFourEyesBluePool;
        else if (enemy == "FourEyesRed")
            return enemyFourEyesRedPool;
        else if (enemy == "FourEyesGreen")
            return enemyFourEyesGreenPool;
        else if (enemy == "Bat")
            return enemyBatPool;
        else if (enemy == "PriestGray")
            return enemyPriestGrayPool;
        else if (enemy == "PriestRed")
            return enemyPriestRedPool;
        else if (enemy == "PriestBlue")
            return enemyPriestBluePool;

        else if (enemy == "ArcherGray")
            return enemyArcherGrayPool;
        else if (enemy == "ArcherRed")
            return enemyArcherRedPool;
        else if (enemy == "ArcherBlue")
            return enemyArcherBluePool;

        else if (enemy == "AnubisGray")
            return enemyAnubisGrayPool;
        else if (enemy == "AnubisBlue")
            return enemyAnubisBluePool;
        else if (enemy == "AnubisWhite")
            return enemyAnubisWhitePool;
        else if (enemy == "MummyGray")
            return enemyMummyGrayPool;
        else if (enemy == "MummyPupple")
            return enemyMummyPupplePool;
        else if (enemy == "MummyYellow")
            return enemyMummyYellowPool;
        else if (enemy == "AnubisBladeGray")
            return enemyAnubisBladeGrayPool;
        else if (enemy == "AnubisBladeBlue")
            return enemyAnubisBladeBluePool;
        else if (enemy == "AnubisBladeWhite")
            return enemyAnubisBladeWhitePool;

        else if (enemy == "RobotCuberOrange")
            return robotCuberOrangePool;
        else if (enemy == "RobotCuberBlue")
            return robotCuberBluePool;
        else if (enemy == "RobotCuberGray")
            return robotCuberGrayPool;
        else if (enemy == "RobotTwinBladeOrange")
            return robotTwinBladeOrangePool;
        else if (enemy == "RobotTwinBladeBlue")
            return robotTwinBladeBluePool;
        else if (enemy == "RobotTwinBladeGray")
            return robotTwinBladeGrayPool;
        else if (enemy == "RobotBoxerOrange")
            return robotBoxerOrangePool;
        else if (enemy == "RobotBoxerBlue")
            return robotBoxerBluePool;
        else if (enemy == "RobotBoxerGray")
            return robotBoxerGrayPool;
        else if (enemy == "RobotTurretOrange")
            return robotTurretOrangePool;
        else if (enemy == "RobotTurretBlue")
            return robotTurretBluePool;
        else if (enemy == "RobotTurretGray")
            return robotTurretGrayPool;
        else if (enemy == "RobotBomberOrange")
            return robotBomberOrangePool;
        else if (enemy == "RobotBomberBlue")
            return robotBomberBluePool;
        else if (enemy == "RobotBomberGray")
            return robotBomberGrayPool;

        else return null;
    }

    /// <summary>
    /// Mirrors GetEnemyMemoryPool branch for branch, returning the inspector count field instead of
    /// the pool. For example, "Bat" returns enemyBatCount. An unknown or null name returns 0, which
    /// a caller cannot tell apart from a listed enemy whose count was left at 0.
    /// </summary>
    public int GetEnemyCount(string enemy)
    {
        if (enemy == "ZombieBlue")
            return enemyZombieBlueCount;
        else if (enemy == "ZombieRed")
            return enemyZombieRedCount;
        else if (enemy == "ZombieGreen")
            return enemyZombieGreenCount;
        else if (enemy == "SkeletonGray")
            return enemySkeletonGrayCount;
        else if (enemy == "SkeletonRed")
            return enemySkeletonRedCount;
        else if (enemy == "SkeletonBlue")
            return enemySkeletonBlueCount;
        else if (enemy == "MagicianPupple")
            return enemyMagicianPuppleCount;
        else if (enemy == "MagicianRed")
            return enemyMagicianRedCount;
        else if (enemy == "MagicianGray")
            return enemyMagicianGrayCount;
        else if (enemy == "BigFootRed")
            return enemyBigFootRedCount;
        else if (enemy == "BigFootBlue")
            return enemyBigFootBlueCount;
        else if (enemy == "BigFootGreen")
            return enemyBigFootGreenCount;
        else if (enemy == "FourEyesBlue")
            return enemyFourEyesBlueCount;
        else if (enemy == "FourEyesRed")
            return enemyFourEyesRedCount;
        else if (enemy == "FourEyesGreen")
            return enemyFourEyesGreenCount;
        else if (enemy == "Bat")
            return enemyBatCount;
        else if (enemy == "PriestGray")
            return enemyPriestGrayCount;
        else if (enemy == "PriestRed")
            return enemyPriestRedCount;
        else if (enemy == "PriestBlue")
            return enemyPriestBlueCount;
        else if (enemy == "ArcherGray")
            return enemyArcherGrayCount;
        else if (enemy == "ArcherRed")
            return enemyArcherRedCount;
        else if (enemy == "ArcherBlue")
            return enemyArcherBlueCount;
        else if (enemy == "AnubisGray")
            return enemyAnubisGrayCount;
        else if (enemy == "AnubisBlue")
            return enemyAnubisBlueCount;
        else if (enemy == "AnubisWhite")
            return enemyAnubisWhiteCount;
        else if (enemy == "MummyGray")
            return enemyMummyGrayCount;
        else if (enemy == "MummyPupple")
            return enemyMummyPuppleCount;
        else if (enemy == "MummyYellow")
            return enemyMummyYellowCount;
        else if (enemy == "AnubisBladeGray")
            return enemyAnubisBladeGrayCount;
        else if (enemy == "AnubisBladeBlue")
            return enemyAnubisBladeBlueCount;
        else if (enemy == "AnubisBladeWhite")
            return enemyAnubisBladeWhiteCount;

        else if (enemy == "RobotCuberOrange")
            return robotCuberOrangeCount;
        else if (enemy == "RobotCuberBlue")
            return robotCuberBlueCount;
        else if (enemy == "RobotCuberGray")
            return robotCuberGrayCount;
        else if (enemy == "RobotTwinBladeOrange")
            return robotTwinBladeOrangeCount;
        else if (enemy == "RobotTwinBladeBlue")
            return robotTwinBladeBlueCount;
        else if (enemy == "RobotTwinBladeGray")
            return robotTwinBladeGrayCount;
        else if (enemy == "RobotBoxerOrange")
            return robotBoxerOrangeCount;
        else if (enemy == "RobotBoxerBlue")
            return robotBoxerBlueCount;
        else if (enemy == "RobotBoxerGray")
            return robotBoxerGrayCount;
        else if (enemy == "RobotTurretOrange")
            return robotTurretOrangeCount;
        else if (enemy == "RobotTurretBlue")
            return robotTurretBlueCount;
        else if (enemy == "RobotTurretGray")
            return robotTurretGrayCount;
        else if (enemy == "RobotBomberOrange")
            return robotBomberOrangeCount;
        else if (enemy == "RobotBomberBlue")
            return robotBomberBlueCount;
        else if (enemy == "RobotBomberGray")
            return robotBomberGrayCount;

        else return 0;
    }

    //미리 실행 한번시킴..
    public void Preload()
    {
        // Calls SetActiveAll on only three pools: the normal bomb, auto turret and mini helper
        // pools. Awake calls it once at its end. Being public, it can also be called again by
        // other scripts at any time.
        normalBombPool.SetActiveAll();

        // Every pool not named in this method is left as its Create call left it.
        autoTurretPool.SetActiveAll();
        miniHelperPool.SetActiveAll();
    }
}
