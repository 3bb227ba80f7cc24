/*
 * A hitscan laser with two Vectrosity screen-space lines: a yellow beam and a faint black shadow
 * offset 0.6 units lower. Shoot is meant to be called every frame while firing. Each call raycasts
 * forward up to 100 units, redraws both lines to the hit point or the far end, and deals damage at
 * most once per shotInterval milliseconds. laserIsStopped keeps the show and sound calls to the
 * first Shoot, and Reset hides the lines and stops the sound.
 */
using UnityEngine;
using Vectrosity;
using System.Collections.Generic;

public class LaserGun : Gun
{
	public LayerMask colliderMask;
	public float shotInterval = 100f;
	public float laserThickness = 5;
	public float shadowThickness = 3;
		
	private Transform myTransform;
		
	private RaycastHit hit;
	
	private VectorLine laserLine;
	private VectorLine laserShadowLine;
	
	/// <summary>
	/// True while idle, so Shoot knows when a new burst starts and Reset knows when there is
	/// something to stop.
	/// </summary>
	private bool laserIsStopped = true;	//button down check
	
	void Awake()
	{
		myTransform = transform;

		var points = new List<Vector2>();
		points.Add(Vector2.zero);
		points.Add(Vector2.zero);

		var shadowPoints = new List<Vector2>();
		shadowPoints.Add(Vector2.zero);
		shadowPoints.Add(Vector2.zero);
		
		// This must run before the lines are built, because VectorLine takes its width at
		// construction.
		SetLineThickness();
		laserLine = new VectorLine("test", points, laserThickness);
		laserLine.color = Color.yellow;
		
		laserShadowLine = new VectorLine("line shadow", shadowPoints, shadowThickness);
		laserShadowLine.color = new Color(0f,0f,0f,0.2f);
	}
	
	private void SetLineThickness()
	{
		//because vectrosity pixel is screen scale.
		float oriHeight = 720;
		float nowHeight = Screen.height;
		// Vectrosity widths are in pixels, so they are scaled to a 720-pixel-high reference; for
		// example, at 1080 the ratio is 1.5 and a width of 5 becomes 7.5.
		float ratio = nowHeight / oriHeight; // 1.5 or 0.8, 1 
		
		laserThickness *= ratio;
		shadowThickness *= ratio;
	}
	
	public override void Shoot()
	{	
		if (laserIsStopped)
		{
			laserLine.active = true;
			laserShadowLine.active = true;
			audioManager.PlayLaserGun();
			laserIsStopped = false;
		}
		
		// The ray starts slightly above the gun so it does not begin on the ground surface.
		Ray ray = new Ray(myTransform.position + Vector3.up * 0.02f, myTransform.forward);
		
		laserLine.points2[0] = Camera.main.WorldToScreenPoint(myTransform.position);
		laserShadowLine.points2[0] = Camera.main.WorldToScreenPoint(myTransform.position + new Vector3(0f,-0.6f,0f));
		
		// Trigger colliders count as hits here, so trigger-only targets stop the beam and can be
		// damaged.
		if (Physics.Raycast(ray, out hit, 100f, colliderMask, QueryTriggerInteraction.Collide))
		{
			laserLine.points2[1] = Camera.main.WorldToScreenPoint(hit.point);	//target
			laserShadowLine.points2[1] = Camera.main.WorldToScreenPoint(hit.point + new Vector3(0f,-0.6f,0f)); //target + shadow
			
			// The beam is drawn every frame, but damage is limited by this timer; for example, 100
			// ms gives at most ten hits per second.
			if (Time.time > nextShotTime)
			{
				nextShotTime = Time.time + shotInterval * 0.001f;
				OnHitObject(hit.collider);
			}
		}
		else
		{
			laserLine.points2[1] = Camera.main.WorldToScreenPoint(ray.GetPoint(100));
			laserShadowLine.points2[1] = Camera.main.WorldToScreenPoint(ray.GetPoint(100) + new Vector3(0f, -0.6f, 0f));
		}	
		
		laserShadowLine.Draw();
		laserLine.Draw();
	}
		
	private void OnHitObject(Collider c)
	{
		float newPower;
		int newCritical;
		IDamagable damageableObject = c.GetComponent<IDamagable>();
		if (damageableObject != null)
		{
			newCritical = mainWeaponCritical + playerSkillCritical;
			newPower = mainWeaponPower;
			
			// A skill power of 0 means no multiplier, not zero damage; for example, power 10 with
			// skill 1.2 gives 12.
			if (playerSkillPower != 0)
			{
				newPower *= playerSkillPower;	
			}
			
			damageableObject.TakeHit(newPower, newCritical, c.transform.position, c.transform.forward);
		}
	}
	
	public override void Reset()
	{
		if (!laserIsStopped)
		{
			laserLine.active = false;
			laserShadowLine.active = false;
			audioManager.StopLaserGun();
			laserIsStopped = true;
		}
	}
}
