/*
 * Places a ground-level bomb and draws a vertical yellow screen-space beam over it. After
 * effectTime seconds it plays the bomb sound, turns on its light and enables its trigger collider.
 * Any Enemy-tagged collider that enters the trigger takes the level-based power and critical. The
 * bomb then hides its mesh, shadow and beam, shakes the camera, and returns itself to the pool
 * that Move handed it. Start must have loaded the "bomb" data and level before Move runs, because
 * Move reads them through SetWeaponData.
 */
using UnityEngine;
using Vectrosity;

public class Bomb : MonoBehaviour 
{
	/// <summary>
	/// Assigned in the Inspector but not used by the code shown here.
	/// </summary>
	public ParticleSystem explosionParticle;
	public Light bombLight;
	
	public float effectTime = 1f;
		
	private SphereCollider sphereCollider;
	private MemoryPool memoryPool;
	private Transform myTransform;
	private MeshRenderer bombMesh;
    public GameObject shadow;
	private CameraCtrl cameraCtrl;
	
	/// <summary>
	/// A two-point Vectrosity line whose points are screen coordinates, so the beam is projected
	/// once per Move and does not follow the camera afterwards.
	/// </summary>
	private VectorLine laser;
	
	private SubWeaponInfoManager subWeaponInfoManager;
	private SubWeaponData subWeaponData;
	private SubWeaponLevel subWeaponLevel;
	private string myName = "bomb";
	
	protected float weaponPower;
	protected int weaponCritical;	
	
	void Awake ()
	{
		sphereCollider = GetComponent<SphereCollider>();
		bombMesh = GetComponent<MeshRenderer>();
		myTransform = transform;
		cameraCtrl = Camera.main.GetComponent<CameraCtrl>();
		// The light stays off until detonation; Move switches it off again on every reuse.
		bombLight.gameObject.SetActive(false);
		
		var points = new System.Collections.Generic.List<Vector2>();
		points.Add (Vector2.zero);
		points.Add (Vector2.zero);
		
		laser = new VectorLine("laser", points, 5.0f);
		laser.color = Color.yellow;		
	}
	
	void Start ()
	{
		subWeaponInfoManager = GameObject.FindGameObjectWithTag("GameDataManager").GetComponent<SubWeaponInfoManager>();
		if (subWeaponInfoManager) {
			subWeaponData = subWeaponInfoManager.GetData (myName);
			subWeaponLevel = subWeaponInfoManager.GetLevel(myName);
		}
		
		// The bomb waits inactive until a pool hands it out through Move.
		gameObject.SetActive(false);
	}
	
	private void SetWeaponData()
	{
		// The data managers store levels, and these calls turn them into the actual power and
		// critical values.
		ApplyWeaponPower();
		ApplyWeaponCritical();		
	}
	
	public void Move (Vector3 pos, MemoryPool memoryPool)
	{
		this.memoryPool = memoryPool;
		
		// The bomb always sits on the ground plane, whatever height the caller passes.
		pos.y = 0;
		myTransform.position = pos;
		SetWeaponData();
        bombMesh.enabled = true;
        shadow.gameObject.SetActive(true);
        // The collider is disabled so a reused bomb cannot hit enemies before the delay ends;
        // StartBomb enables it again.
        sphereCollider.enabled = false;
		bombLight.gameObject.SetActive(false);
				
		// Started by name so the coroutine runs on this component.
		StartCoroutine("StartBomb");
	}
	
	private System.Collections.IEnumerator StartBomb ()
	{		
		//show laser
		Vector3 targetPos = myTransform.position;
		// The beam runs from just above the bomb to 20 units straight up.
		targetPos.y += 20;
		
		laser.points2[0] = Camera.main.WorldToScreenPoint(myTransform.position + new Vector3(0,0.8f,0));	//pos
		laser.points2[1] = Camera.main.WorldToScreenPoint( targetPos);	//target
		laser.active = true;
		laser.Draw();
		
		yield return new WaitForSeconds(effectTime);
		
		AudioManager.instance.PlaySubBomb();
		sphereCollider.enabled = true;
		bombLight.gameObject.SetActive(true);

		// The trigger stays enabled while EffectActivate runs, so enemies that enter during the
		// 1.5-second wait are also hit.
		StartCoroutine("EffectActivate");
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Enemy"))
		{	
			OnHitObject(other);
		}
	}
		
	private void OnHitObject(Collider c)
	{
		IDamagable damageableObject = c.GetComponent<IDamagable>();
		if (damageableObject != null)
		{
			damageableObject.TakeHit(weaponPower, weaponCritical, c.transform.position, c.transform.forward);
		}
	}
	
	private System.Collections.IEnumerator EffectActivate()
	{	
		laser.active = false;
		bombMesh.enabled = false;
        shadow.gameObject.SetActive(false);
		cameraCtrl.BombVibration();
		
		yield return new WaitForSeconds(1.5f);	//RemoveItem, after explosion effect
		// memoryPool is the one stored by the last Move call.
		memoryPool.RemoveItem(gameObject);		
	}
	
	public void ApplyWeaponPower()
	{
		// Both lookups need Start to have found the SubWeaponInfoManager; if it is missing,
		// subWeaponLevel is still null here.
		int level = subWeaponLevel.GetLevel("power");
		weaponPower = subWeaponData.GetValue("power",level);	
	}
	
	public void ApplyWeaponCritical()
	{
		int level = subWeaponLevel.GetLevel("critical");
		weaponCritical = subWeaponData.GetValue("critical",level);	
	}
}
