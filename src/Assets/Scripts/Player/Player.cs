using UnityEngine;
using System.Collections;

/*****************************************************************
 * Player
 * moves with the joystick; while the joystick is released it fires
 * the equipped gun at the nearest enemy in its room
 *****************************************************************/
public class Player : MonoBehaviour
{
	private const float RoomSize = 16f;
	private const float WallFace = 0.7f;		// the walls' inner faces stand this far outside the 16 x 16 room

	public UIJoystick joystick;
	public float speed = 5f;
	public float dashSpeed = 20f;
	public float dashTime = 0.15f;
	public float bombDistance = 3f;			// bomb in front of the player when no enemy is there

	private Transform myTransform;
	private Rigidbody myRigidbody;
	private GunController gunController;
	private RoomManager roomManager;
	private MemoryPoolManager mpManager;

	private Vector3 moveVelocity;
	private float dashEndTime;
	private bool canControl = true;
	private bool isDead = false;
	private bool firing = false;
	private int currRoom = 0;

	void Awake()
	{
		myTransform = transform;
		myRigidbody = GetComponent<Rigidbody>();
		gunController = GetComponent<GunController>();
		gunController.InitAwake();
	}

	void Start()
	{
		roomManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<RoomManager>();
		mpManager = GameObject.FindGameObjectWithTag("MemoryPoolManager").GetComponent<MemoryPoolManager>();

		gunController.InitStart();
		gunController.EquipGun(GlobalGameData.instance.savedPlayerData.EquippedGun);

		PlayerSkillInfoManager skillManager = GameObject.FindGameObjectWithTag("GameDataManager").GetComponent<PlayerSkillInfoManager>();
		int level = skillManager.GetLevel(0).GetLevel("speed");
		SetSpeed(skillManager.GetData(0).GetValue("speed", level) / 10.0f);
	}

	void Update()
	{
		moveVelocity = Vector3.zero;

		if (!canControl)
		{
			return;
		}

		joystick.UpdateMe();

		if (joystick.IsPressed)
		{
			StopFire();

			Vector2 pos = joystick.Pos;
			if (pos.x != 0 || pos.y != 0)
			{
				// stick direction on the ground, as seen from the camera
				Vector3 dir = Quaternion.Euler(0f, Camera.main.transform.eulerAngles.y, 0f) * new Vector3(pos.x, 0f, pos.y);
				dir = dir.normalized;
				moveVelocity = dir * speed;
				myTransform.rotation = Quaternion.LookRotation(dir);
			}
		}
		else
		{
			Transform target = FindNearestEnemy();
			if (target != null)
			{
				LookAtTarget(target.position);
				gunController.Shoot();
				firing = true;
			}
			else
			{
				StopFire();
			}
		}
	}

	void FixedUpdate()
	{
		if (!canControl)
		{
			return;
		}

		Vector3 velocity = moveVelocity;
		if (Time.time < dashEndTime)
		{
			velocity = myTransform.forward * dashSpeed;
		}

		if (velocity != Vector3.zero)
		{
			myRigidbody.MovePosition(myTransform.position + velocity * Time.fixedDeltaTime);
		}
	}

	// nearest active enemy inside the current room's walls
	private Transform FindNearestEnemy()
	{
		Vector3 roomPos = roomManager.GetCurrRoomPos();
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		Transform nearest = null;
		float minDistance = float.MaxValue;

		for (int i = 0; i < enemies.Length; i++)
		{
			Vector3 pos = enemies[i].transform.position;
			if (pos.x < roomPos.x - WallFace || pos.x > roomPos.x + RoomSize + WallFace || pos.z > roomPos.z + WallFace || pos.z < roomPos.z - RoomSize - WallFace)
			{
				continue;
			}

			float distance = Vector3.Distance(myTransform.position, pos);
			if (distance < minDistance)
			{
				minDistance = distance;
				nearest = enemies[i].transform;
			}
		}

		return nearest;
	}

	private void LookAtTarget(Vector3 targetPos)
	{
		Vector3 dir = targetPos - myTransform.position;
		dir.y = 0;
		if (dir != Vector3.zero)
		{
			myTransform.rotation = Quaternion.LookRotation(dir);
		}
	}

	// stops the flamethrower and laser
	private void StopFire()
	{
		if (firing)
		{
			gunController.Reset();
			firing = false;
		}
	}

	// freeze for popups, pause and menus
	public void Stop()
	{
		canControl = false;
		moveVelocity = Vector3.zero;
		dashEndTime = 0;
		joystick.Reset();
		StopFire();
	}

	public void PlayerNormalStatus()
	{
		if (isDead)
		{
			return;
		}

		canControl = true;
	}

	public void PlayerChangeRoomStatus()
	{
		Stop();
	}

	public void StopCurrRoom()
	{
		roomManager.StopEnemyProvider(currRoom);
		roomManager.SetRoomActive(currRoom, false);
	}

	public void StartNextRoom(int nextRoom)
	{
		currRoom = nextRoom;
		roomManager.SetRoomActive(nextRoom, true);
		roomManager.StartEnemyProvider(nextRoom);

		if (nextRoom == roomManager.BossRoomIndex)
		{
			AudioManager.instance.PlayBossBGM(GlobalGameData.instance.BossIndex);
		}
	}

	// the boss music that StartNextRoom began ends with the boss stage
	void OnDestroy()
	{
		if (AudioManager.instance.IsBossStage)
		{
			AudioManager.instance.StopBossBGM();
			AudioManager.instance.IsBossStage = false;
		}
	}

	public void PlayerIsDead()
	{
		Stop();
		isDead = true;
	}

	public void HideGuns()
	{
		gunController.HideGuns();
	}

	public void SetSpeed(float speed)
	{
		this.speed = speed;
	}

	public void Dash()
	{
		if (canControl)
		{
			dashEndTime = Time.time + dashTime;
		}
	}

	public void ThrowBomb()
	{
		GameObject bomb = mpManager.NormalBombPool.NewItem();
		if (bomb != null)
		{
			Transform target = FindNearestEnemy();
			Vector3 pos = (target != null) ? target.position : myTransform.position + myTransform.forward * bombDistance;
			bomb.GetComponent<Bomb>().Move(pos, mpManager.NormalBombPool);
		}
	}

	public void EnableMinif(int totalNum)
	{
		for (int i = 0; i < totalNum; i++)
		{
			GameObject helper = mpManager.MiniHelperPool.NewItem();
			if (helper != null)
			{
				helper.GetComponent<SubMiniHelper>().Move(i);
			}
		}
	}
}
