/*
 * Reward screen for cubes earned at a stage or rampage clear. ShowPanel picks which sub-panel (M,
 * G or both) is visible and records the subject. A Set...Data call fills in the labels and stores
 * the bonus totals in mCubeBonusValue and gCubeBonusValue. GetCubeOKButton then credits those
 * stored totals to GlobalGameData, re-enables the game UI and hides the panel; for a stage clear
 * it also starts a scene load.
 */
using UnityEngine;

public class ShopGetCubePanel : MonoBehaviour {
	GameUIManager gameUIManager;
	Transform basicPanel;
	UILabel basicAdsLevel;
	Transform mCubePanel;
	UILabel mCubeCube;
	UILabel mCubeAdsLevel;
	UILabel mCubeBonus;
	Transform gCubePanel;
	UILabel gCubeCube;
	UILabel gCubeAdsLevel;
	UILabel gCubeBonus;
	Transform bothCubePanel;
	UILabel bothGCubeCube;
	UILabel bothGCubeAdsLevel;
	UILabel bothGCubeBonus;
	UILabel bothMCubeCube;
	UILabel bothMCubeAdsLevel;
	UILabel bothMCubeBonus;
	int mCubeBonusValue;
	int gCubeBonusValue;
	int subject;

	void Awake () {
		basicPanel = transform.FindChild("BasicPanel");
		basicAdsLevel = basicPanel.FindChild("AdsLevelValue").GetComponent<UILabel>();
		// Initialises the close button under BasicPanel as part of this panel's own Awake.
		basicPanel.FindChild("GetCubeCloseButton").GetComponent<GetCubeCloseButton>().InitAwake();

		mCubePanel = transform.FindChild("MCubePanel");
		mCubeCube = mCubePanel.FindChild("inBg").FindChild("Cubes").FindChild("Value").FindChild("GoldCube").GetComponent<UILabel>();
		mCubeAdsLevel = mCubePanel.FindChild("inBg").FindChild("Cubes").FindChild("Value").FindChild("AdsLevel").GetComponent<UILabel>();
		mCubeBonus = mCubePanel.FindChild("Bonus").FindChild("Result").GetComponent<UILabel>();

		gCubePanel = transform.FindChild("GCubePanel");
		gCubeCube = gCubePanel.FindChild("inBg").FindChild("Cubes").FindChild("Value").FindChild("GoldCube").GetComponent<UILabel>();
		gCubeAdsLevel = gCubePanel.FindChild("inBg").FindChild("Cubes").FindChild("Value").FindChild("AdsLevel").GetComponent<UILabel>();
		gCubeBonus = gCubePanel.FindChild("Bonus").FindChild("Result").GetComponent<UILabel>();

		bothCubePanel = transform.FindChild("BothCubePanel");
		bothGCubeCube = bothCubePanel.FindChild("inBg").FindChild("Cubes").FindChild("GValue").FindChild("GoldCube").GetComponent<UILabel>();
		bothGCubeAdsLevel = bothCubePanel.FindChild("inBg").FindChild("Cubes").FindChild("GValue").FindChild("AdsLevel").GetComponent<UILabel>();
		bothGCubeBonus = bothCubePanel.FindChild("GBonus").FindChild("Result").GetComponent<UILabel>();

		bothMCubeCube = bothCubePanel.FindChild("inBg").FindChild("Cubes").FindChild("MValue").FindChild("GoldCube").GetComponent<UILabel>();
		bothMCubeAdsLevel = bothCubePanel.FindChild("inBg").FindChild("Cubes").FindChild("MValue").FindChild("AdsLevel").GetComponent<UILabel>();
		bothMCubeBonus = bothCubePanel.FindChild("MBonus").FindChild("Result").GetComponent<UILabel>();
		gameUIManager = GameObject.FindGameObjectWithTag("GameUIManager").GetComponent<GameUIManager>();
	}
	
	void Start () {
		gameObject.SetActive(false);
	}

	/// <summary>
	/// type 0 shows MCubePanel, 1 shows GCubePanel and 2 shows BothCubePanel; any other value
	/// changes no sub-panel but still activates the root. subject 0 means stage clear, 1 means
	/// rampage clear.
	/// </summary>
	public void ShowPanel(int type, int subject = 0){
		this.subject = subject;

		switch(type){
			case 0:
				bothCubePanel.gameObject.SetActive(false);
				gCubePanel.gameObject.SetActive(false);
				mCubePanel.gameObject.SetActive(true);
				break;
			case 1:
				bothCubePanel.gameObject.SetActive(false);
				mCubePanel.gameObject.SetActive(false);
				gCubePanel.gameObject.SetActive(true);
				break;
			case 2:
				bothCubePanel.gameObject.SetActive(true);
				gCubePanel.gameObject.SetActive(false);
				mCubePanel.gameObject.SetActive(false);
				break;
		}

		gameObject.SetActive(true);
	}

	public void SetMCubeData(int cube, bool rewarded){
		float bonusRatio;
		if(rewarded){
			// The ratio grows by 0.2 for each ads level above 1: AdsLevel 1 gives 1.0 and AdsLevel
			// 3 gives 1.4, so 50 cubes round to 70. Without a reward the ratio is 1.
			bonusRatio = 1f + (GlobalGameData.instance.AdsLevel-1) * 0.2f;
		}else{
			bonusRatio = 1f;
		}

		// Shown on BasicPanel, which ShowPanel does not toggle.
		basicAdsLevel.text = string.Empty + GlobalGameData.instance.AdsLevel;
		mCubeCube.text = string.Empty + cube;
		mCubeAdsLevel.text = string.Empty + bonusRatio;
		mCubeBonusValue = Mathf.RoundToInt(cube * bonusRatio);
		mCubeBonus.text = string.Empty + mCubeBonusValue;
	}

	public void SetGCubeData(int cube, bool rewarded){
		float bonusRatio;
		if(rewarded){
			bonusRatio = 1f + (GlobalGameData.instance.AdsLevel-1) * 0.2f;
		}else{
			bonusRatio = 1f;
		}

		basicAdsLevel.text = string.Empty + GlobalGameData.instance.AdsLevel;
		gCubeCube.text = string.Empty + cube;
		gCubeAdsLevel.text = string.Empty + bonusRatio;
		gCubeBonusValue = Mathf.RoundToInt(cube * bonusRatio);
		gCubeBonus.text = string.Empty + gCubeBonusValue;
	}

	public void SetBothCubeData(int mCube, int gCube, bool rewarded){
		float bonusRatio;
		if(rewarded){
			bonusRatio = 1f + (GlobalGameData.instance.AdsLevel-1) * 0.2f;
		}else{
			bonusRatio = 1f;
			// When unrewarded, the G cube part is zeroed, so the both panel shows 0 G cubes and
			// gCubeBonusValue becomes 0.
			gCube = 0;
		}

		basicAdsLevel.text = string.Empty + GlobalGameData.instance.AdsLevel;
		bothMCubeCube.text = string.Empty + mCube;
		bothMCubeAdsLevel.text = string.Empty + bonusRatio;
		mCubeBonusValue = Mathf.RoundToInt(mCube * bonusRatio);
		bothMCubeBonus.text = string.Empty + mCubeBonusValue;

		bothGCubeCube.text = string.Empty + gCube;
		bothGCubeAdsLevel.text = string.Empty + bonusRatio;
		gCubeBonusValue = Mathf.RoundToInt(gCube * bonusRatio);
		bothGCubeBonus.text = string.Empty + gCubeBonusValue;
	}

	/// <summary>
	/// A subject other than 0 or 1 does nothing and leaves the panel open.
	/// </summary>
	public void GetCubeOKButton(){
		switch(subject){
			case 0:
				StageClear();
				break;
			case 1:
				RampageClear();
				break;
		}
	}

	void RampageClear(){
		// Only the G cube total is credited; mCubeBonusValue is ignored for a rampage clear.
		GlobalGameData.instance.AddGCube(gCubeBonusValue, false);
		gameUIManager.SetActiveAllUI(true);
		gameObject.SetActive(false);
	}

	void StageClear(){
		// Credits both stored totals, whichever Set...Data method filled them; a total no call has
		// set is still 0 from field initialisation.
		GlobalGameData.instance.AddMCube(mCubeBonusValue, false);
		GlobalGameData.instance.AddGCube(gCubeBonusValue, false);
		
		// After the last boss, the stage music stops and the ending scene loads; otherwise the
		// loading scene loads. LoadSceneAsync returns at once, so the UI is restored and the panel
		// hidden while the load runs.
		if(GlobalGameData.instance.IsLastBoss){
			AudioManager.instance.StopStageBGM();
			UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("EndingAni");
		}else{
			UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("Loading");
		}
		gameUIManager.SetActiveAllUI(true);
		gameObject.SetActive(false);
	}
}
