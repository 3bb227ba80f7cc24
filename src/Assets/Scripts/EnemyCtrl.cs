/*
 * Enemy that spawns a death particle effect at the killing hit and destroys itself once dead.
 */
using UnityEngine;

public class EnemyCtrl : LivingEntity
{
    public ParticleSystem deathEffect;
    
    protected override void Start()
    {
        base.Start();
    }
    
    public override void TakeHit(float damage, Vector3 hitPoint, Vector3 hitDirection)
    {
        print("hit!!! aw!");

        // Health is checked before base.TakeHit lowers it; for example, 20 damage against 20
        // health spawns the effect, which is removed after the particle start lifetime.
        if (damage >= health) 
        {
            GameObject effect = Instantiate(deathEffect.gameObject, hitPoint, Quaternion.FromToRotation(Vector3.forward, hitDirection)) as GameObject;
            Destroy(effect, deathEffect.startLifetime);
        }
        base.TakeHit(damage, hitPoint, hitDirection);

        if (isDead())
        {
            Destroy(gameObject);
        }
    }
}
