using UnityEngine;
using UnityEngine.SceneManagement;

public class StagePortalManager : MonoBehaviour
{
	public RoomManager roomManager;
	public PortalPanel portalPanel;
	public StagePortal pyramidPortal;
	public StagePortal spaceshipPortal;
	public Vector3 pyramidPortalPos;
	public Vector3 spaceshipPortalPos;
	private int targetStage;
	public int needCube = 50; // need GCube to go portal

	private string clearForestBoss = "clear-forest-boss"; // for playerprefs
	private string clearPyramidBoss = "clear-pyramid-boss";// for playerprefs

	public int TargetStage
	{
		get { return targetStage; }
		set { targetStage = value; }
	}

	void Awake()
	{

	}

	void Start()
	{
		// hide the pyramid and spaceship potals at the first time
		pyramidPortal.gameObject.SetActive(false);
		spaceshipPortal.gameObject.SetActive(false);
	}

	// set portal and check and activate potal
	public void Init()
	{
		SetPortalPos();
		CheckEnablePortal();
	}

	// activate the portal
	public void SetPortalPos()
	{
		// Portals are placed relative to start room 0, so rooms must already be positioned by
		// RoomManager.
		Vector3 startRoomPos = roomManager.GetRoomPos(0);

		pyramidPortal.transform.position = startRoomPos + pyramidPortalPos;
		spaceshipPortal.transform.position = startRoomPos + spaceshipPortalPos;
	}
	
	// check and activate portal of playerprefs
	public void CheckEnablePortal()
	{
		// Portals appear only in stage 0; elsewhere they stay hidden from Start.
		if (GlobalGameData.instance.Stage != 0) // forest
		{
			return;
		}

		bool isEnable = false;

		// A missing key, or any value other than 1, keeps the portal hidden.
		if (PlayerPrefs.HasKey(clearForestBoss))
		{
			isEnable = PlayerPrefs.GetInt(clearForestBoss) == 1 ? true : false;
		}
		else
		{
			isEnable = false;
		}
		// check pyramid portal
		pyramidPortal.gameObject.SetActive(isEnable);
		
		if (PlayerPrefs.HasKey(clearPyramidBoss))
		{
			isEnable = PlayerPrefs.GetInt(clearPyramidBoss) == 1 ? true : false;
		}
		else
		{
			isEnable = false;
		}
		// check spaceship portal
		spaceshipPortal.gameObject.SetActive(isEnable);
	}

	// when cleared the boss in forest, save the playerprefs for pyramid portal
	// when cleared the boss in pyramid, save the playerprefs for spaceship portal
	public void ClearBoss(int type)
	{
		// Only types 0 and 1 are recorded; any other value is ignored.
		switch (type)
		{
		case 0: // forest
			PlayerPrefs.SetInt(clearForestBoss, 1);
			break;
			
		case 1: // pyramid
			PlayerPrefs.SetInt(clearPyramidBoss, 1);
			break;
		}
	}
	
	// if there's no enough GCube, display NoCube panel
	// else change stage to the target stage
	private int CheckCube()
	{
		if (GlobalGameData.instance.GCube >= needCube)
		{
			// The cost is deducted here, before GoPortal changes the stage. On failure nothing is
			// deducted and -1 stops the travel.
			GlobalGameData.instance.AddGCube(-needCube, false);
			return 0;
		}
		portalPanel.NoCube();
		return -1;
	}
	
	public void ShowPanel()
	{
		portalPanel.ShowPanel();
	}

	// yes button
	public void GoPortal()
	{
		if (CheckCube() < 0)
		{
			return;
		}

		GlobalGameData.instance.Stage = targetStage;
		AudioManager.instance.StopStageBGM();
		GlobalGameData.instance.StartGame = true;
		SceneManager.LoadScene("Loading");
	}
}
