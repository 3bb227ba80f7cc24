/*
 * Keeps one audio object alive across scenes, plays effect and music sources, and saves the music
 * and effect on/off switches in PlayerPrefs. Awake claims the static instance, reads the saved
 * switches and collects the AudioSource children under the BossBGM, StageBGM and SFX child
 * objects; copies made by later scene loads destroy themselves. Each effect method does nothing
 * while effects are off, but the stop methods run regardless. Stage and boss music hand over
 * through prevArea and musicIsPlaying, so any method that starts or stops a stage track must keep
 * those two fields in step.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
	#region Variable
	public static AudioManager instance = null;		// Static
	#endregion

	#region Common_Object
	public AudioSource gold;
	public AudioSource enemyDeath;
	
	public AudioSource normalGun;
	public AudioSource shotGun;
	public AudioSource machineGun;
	public AudioSource flameThrower;
	public AudioSource laserGun;
	public AudioSource rocketLauncher;
	public AudioSource rocketBullet;

	public AudioSource subBomb;

	public AudioSource magicianAttack;
	public AudioSource archerAttack;
	public AudioSource cuberAttack;

	public AudioSource getItem;
	public AudioSource turretAttack;
	public AudioSource levelup;
	public AudioSource rampage;

	// Stage Bgm
	private AudioSource[] BossBgm = null;
	private AudioSource[] StageBgm = null;
	private AudioSource[] Sfxs = null;
	int bossBgmIndex;
	bool enableMusic;
	bool enableSfx;
	
	private string dbEnableMusic = "audio-enable-music";
	private string dbEnableSfx = "audio-enable-sfx";

	public bool IsEnabledMusic {
		get {
			return enableMusic;
		}
	}

	public bool IsEnabledSfx {
		get {
			return enableSfx;
		}
	}

	[HideInInspector]
	public bool IsBossStage = false;

	#endregion
	
	#region Initialization
	/// <summary>
	/// Only the first instance initialises and survives scene loads; any later copy is destroyed,
	/// so Init runs once per session.
	/// </summary>
	void Awake() {
		if (instance == null) {
			instance = this;
			Init();
			DontDestroyOnLoad(gameObject);
		} else if (instance != this) {
			Destroy(gameObject);
		}
	}

	void Start() {
	}

	int prevArea = 0;

	/// <summary>
	/// A missing PlayerPrefs key counts as enabled; a stored 1 means on and any other value off.
	/// The three child objects must exist, because their AudioSources are read without a null
	/// check.
	/// </summary>
	void Init() {
		if (PlayerPrefs.HasKey(dbEnableMusic)) {
			enableMusic = (PlayerPrefs.GetInt(dbEnableMusic) == 1) ? true : false;
		} else {
			enableMusic = true;
		}
		
		if (PlayerPrefs.HasKey(dbEnableSfx)) {
			enableSfx = (PlayerPrefs.GetInt(dbEnableSfx) == 1) ? true : false;
		} else {
			enableSfx = true;
		}

		Transform bossBGM = transform.FindChild("BossBGM");
		BossBgm = bossBGM.GetComponentsInChildren<AudioSource>();

		Transform stageBGM = transform.FindChild("StageBGM");
		StageBgm = stageBGM.GetComponentsInChildren<AudioSource>();
		
		Transform sfx = transform.FindChild("SFX");
		Sfxs = sfx.GetComponentsInChildren<AudioSource>();
	}
	#endregion

	#region SFXS
	public void GoldSound() {
		if (!enableSfx) return;
		gold.Play();
	}

	public void EnemyDeath() {
		if (!enableSfx) return;
		enemyDeath.Play();
    }
	public void NormalGun() {
		if (!enableSfx) return;
		normalGun.Play();
    }
	public void ShotGun() {
		if (!enableSfx) return;
		shotGun.Play();
    }
	public void MachineGun() {
		if (!enableSfx) return;
		machineGun.Play();
	}

	public void PlayFlameThrower() {
		if (!enableSfx) return;
		flameThrower.Play();
	}

	public void StopFlameThrower() {
		flameThrower.Stop();
	}

	public void PlayLaserGun() {
		if (!enableSfx) return;
		laserGun.Play();
	}

	public void StopLaserGun() {
		laserGun.Stop();
	}

	public void PlayRocketLauncher() {
		if (!enableSfx) return;
		rocketLauncher.Play();
	}

	public void PlayRocketBullet() {
		if (!enableSfx) return;
		rocketBullet.Play();
	}

	public void PlaySubBomb() {
		if (!enableSfx) return;
		subBomb.Play();
	}

	public void PlayMagicianAttack() {
		if(!enableSfx) return;
		magicianAttack.Play();
	}

	public void PlayArcherAttack() {
		if(!enableSfx) return;
		archerAttack.Play();
	}

	public void PlayCuberAttack() {
		if(!enableSfx) return;
		cuberAttack.Play();
	}

	public void PlayTurretAttack() {
		if (!enableSfx) return;
		turretAttack.Play();
	}

	public void PlayGetItem() {
		if (!enableSfx) return;
		getItem.Play();
	}

	public void PlayLevelup() {
		if (!enableSfx) return;
		levelup.Play();
	}

	/// <summary>
	/// type indexes the SFX children in hierarchy order; a value at or beyond their count returns
	/// silently.
	/// </summary>
	public void PlayGetCube(int type) {
		if (type >= Sfxs.Length) return;
		if (!enableSfx) return;		
		Sfxs[type].Play();
	}

	public void PlayRampage() {
		if (!enableSfx) return;	
		rampage.Play();
	}
	#endregion

	#region BGM
	/// <summary>
	/// Saves the switch, then at once starts or stops the music that matches IsBossStage, resuming
	/// the boss track at the last index passed to PlayBossBGM.
	/// </summary>
	public void EnableMusic(bool enable) {
		enableMusic = enable;
		PlayerPrefs.SetInt(dbEnableMusic, (enable) ? 1 : 0);

		if (IsBossStage) {
			if (enable) {
				PlayBossBGM(bossBgmIndex);
			} else {
				StopBossBGM();
			}
		} else {
			if (enable) {
				PlayStageBGM();
			} else {
				StopStageBGM();
			}
		}
	}
	
	public void EnableSfx(bool enable) {
		enableSfx = enable;
		PlayerPrefs.SetInt(dbEnableSfx, (enable) ? 1 : 0);
	}
	
	/// <summary>
	/// Out-of-range indexes are ignored before any state changes. Clearing musicIsPlaying makes the
	/// next PlayStageBGM() start its area's track instead of treating it as already playing.
	/// </summary>
	public void PlayBossBGM(int index) {
		if (!enableMusic) return;
		if (index < 0 || index >= BossBgm.Length) return;
		
		IsBossStage = true;
		bossBgmIndex = index;
		StageBgm[prevArea].Stop();
		musicIsPlaying = false;
		BossBgm[index].Play();
	}
	
	public void StopBossBGM() {
		BossBgm[bossBgmIndex].Stop();
	}

	// PlayStageBGM 실행 유무
	bool musicIsPlaying = false;
	/// <summary>
	/// The area is Stage / 3 with integer division, so stages 0-2 use track 0 and stage 7 uses
	/// track 2. Calling again within the same area while music plays does nothing; a new area stops
	/// the previous track first.
	/// </summary>
	public void PlayStageBGM() {
		if (!enableMusic) return;

		int currentArea = GlobalGameData.instance.Stage / 3;

		if (!musicIsPlaying) {
			StageBgm[currentArea].Play();
			musicIsPlaying = true;
			prevArea = currentArea;
		} else {
			if (prevArea != currentArea) {
				StageBgm[prevArea].Stop();
				StageBgm[currentArea].Play();
				prevArea = currentArea;
			}
		}
	}
	
	/// <summary>
	/// Stops the track recorded in prevArea and records the new index, so later stop calls find the
	/// right source.
	/// </summary>
	public void PlayStageBGM(int index) {
		if (!enableMusic) return;
		if (index < 0 || index >= StageBgm.Length) return;
		
		StageBgm[prevArea].Stop();
		prevArea = index;
		StageBgm[index].Play();
		musicIsPlaying = true;
	}
	
	public void StopStageBGM() {
		StageBgm[prevArea].Stop();
		musicIsPlaying = false;
	}
	#endregion

	/// <summary>
	/// Stops stage music and the two looping weapon sounds; boss music is left playing.
	/// </summary>
	public void DisableAll() {
		StopStageBGM();
		StopFlameThrower();
		StopLaserGun();
	}

	/// <summary>
	/// Muting goes through the global listener volume and does not touch the saved music and effect
	/// switches.
	/// </summary>
	public void Mute(bool active) {
		if (active) {
			AudioListener.volume = 0;
		} else {
			AudioListener.volume = 1;
		}
	}
}
