/*
 * Plays the game's user-interface and effect sounds through the AndroidNativeAudio plugin and its
 * looping background music through a Unity AudioSource. Awake publishes the single instance; Start
 * subscribes to game events, creates the native pool, loads every effect file and only then sets
 * isReady. Each frame, Update counts down the throttle timers that some Play methods check before
 * playing. Mute flags gate playback, and toggling a flag also saves it through DataManager.
 * OnDestroy removes the event handlers, and OnApplicationQuit unloads the files before releasing
 * the pool.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	/// <summary>
	/// Static access point assigned in Awake; the last SoundManager to wake overwrites it.
	/// </summary>
	public static SoundManager instance;

	[SerializeField]
	AudioSource		efsAudioSrc;
	[SerializeField]
	AudioSource		bgmAudioSrc;

	[Header("UI Sound")]
	[SerializeField]
	AudioClip		uiClick;
	[SerializeField]
	AudioClip		uiOpenGift;

	[Header("Effect Sound")]
	[SerializeField]
	AudioClip		efsPlayerDemaged;
	[SerializeField]
	AudioClip		efsPlayerGroggy;
	[SerializeField]
	AudioClip		efsPlayerDead;
	[SerializeField]
	AudioClip		efsShieldBlock;
	[SerializeField]
	AudioClip		efsEnemySpawn;
	[SerializeField]
	AudioClip		efsEnemyDead;
	[SerializeField]
	AudioClip		efsGhostSpawn;
	[SerializeField]
	AudioClip		efsBossSpawn;
	[SerializeField]
	AudioClip		efsBossVoice;
	[SerializeField]
	AudioClip		efsBossDead;
	[SerializeField]
	AudioClip		efsDemaged;
	[SerializeField]
	AudioClip		efsPickCoin;
	[SerializeField]
	AudioClip		efsPickGoldKey;
	[SerializeField]
	AudioClip		efsPickSkillPoint;
	[SerializeField]
	AudioClip		efsSkillCast;
	[SerializeField]
	AudioClip		efsSkillBulletFire;
	[SerializeField]
	AudioClip		efsSkillLaserAim;
	[SerializeField]
	AudioClip		efsSkillLaserFire;
	[SerializeField]
	AudioClip		efsSkillExplosion;
	[SerializeField]
	AudioClip		efsSkillElectro;
	[SerializeField]
	AudioClip		efsSkillShield;

	[Header("Background Music")]
	[SerializeField]
	AudioClip 		sndBgm;

	/// <summary>
	/// Both flags start false, so sounds play until SetEfsMute, SetBgmMute or a toggle changes
	/// them.
	/// </summary>
	bool isEfsMute;
	bool isBgmMute;


	[Header("Android Native Audio Set")]
	[Header("File ID")]
	int uiClickFileID;
	int uiOpenGiftFileID;
	int efsPlayerDemagedFileID;
	int efsPlayerGroggyFileID;
	int efsPlayerDeadFileID;
	int efsShieldBlockFileID;
	int efsEnemySpawnFileID;
	int efsEnemyDeadFileID;
	int efsGhostSpawnFileID;
	int efsBossSpawnFileID;
	int efsBossVoiceFileID;
	int efsBossDeadFileID;
	int efsDemagedFileID;
	int efsPickCoinFileID;
	int efsPickGoldKeyFileID;
	int efsPickSkillPointFileID;
	int efsSkillCastFileID;
	int efsSkillBulletFireFileID;
	int efsSkillLaserAimFileID;
	int efsSkillLaserFireFileID;
	int efsSkillExplosionFileID;
	int efsSkillElectroFileID;
	int efsSkillShieldFileID;

	[Header("Sound ID")]
	int uiClickSoundID;
	int uiOpenGiftSoundID;
	int efsPlayerDemagedSoundID;
	int efsPlayerGroggySoundID;
	int efsPlayerDeadSoundID;
	int efsShieldBlockSoundID;
	int efsEnemySpawnSoundID;
	int efsEnemyDeadSoundID;
	int efsGhostSpawnSoundID;
	int efsBossSpawnSoundID;
	int efsBossVoiceSoundID;
	int efsBossDeadSoundID;
	int efsDemagedSoundID;
	int efsPickCoinSoundID;
	int efsPickGoldKeySoundID;
	int efsPickSkillPointSoundID;
	int efsSkillCastSoundID;
	int efsSkillBulletFireSoundID;
	int efsSkillLaserAimSoundID;
	int efsSkillLaserFireSoundID;
	int efsSkillExplosionSoundID;
	int efsSkillElectroSoundID;
	int efsSkillShieldSoundID;

	[SerializeField]
	float continuousPlaybackInterval = 0.1f;
	[Header("Sound Interval Time")]
	float efsShieldBlockDelayTime;
	float efsEnemyDeadDelayTime;
	float efsDemagedDelayTime;
	float efsSkillBulletFireDelayTime;
	float efsSkillShieldDelayTime;

	System.Collections.Generic.Dictionary<int, AudioClip> audioDic = new System.Collections.Generic.Dictionary<int, AudioClip>();


	private void Awake()    {
		// Set in Awake so other scripts can use instance from their own Start even though loading
		// happens later.
		instance = this;
	}

	void Start()   {
// ----------------------------------------
        // Event Catch
        GameEventManager.GameStart += GameStart;
        GameEventManager.GamePause += GamePause;
        GameEventManager.GameResume += GameResume;
        GameEventManager.GameContinueAsk += GameContinueAsk;
        GameEventManager.GameContinue += GameContinue;
        GameEventManager.GameOver += GameOver;

        GameEventManager.PVPStart += GameStart;
        GameEventManager.PVPTimeOver += GameOver;
// ----------------------------------------

        AndroidNativeAudio.makePool(16);

        uiClickFileID = AndroidNativeAudio.load("Sounds/Ui/ui_click.wav");
        uiOpenGiftFileID = AndroidNativeAudio.load("Sounds/Ui/ui_open_gift.wav");

        efsPlayerDemagedFileID = AndroidNativeAudio.load("Sounds/Effect/efs_player_demaged.wav");
        efsPlayerGroggyFileID = AndroidNativeAudio.load("Sounds/Effect/efs_player_groggy.wav");
        efsPlayerDeadFileID = AndroidNativeAudio.load("Sounds/Effect/efs_player_dead.wav");
        efsShieldBlockFileID = AndroidNativeAudio.load("Sounds/Effect/efs_shield_block.wav");

        efsEnemySpawnFileID = AndroidNativeAudio.load("Sounds/Effect/efs_enemy_spawn.wav");
        efsEnemyDeadFileID = AndroidNativeAudio.load("Sounds/Effect/efs_enemy_dead.wav");
        efsGhostSpawnFileID = AndroidNativeAudio.load("Sounds/Effect/efs_ghost_spawn.wav");
        efsBossSpawnFileID = AndroidNativeAudio.load("Sounds/Effect/efs_boss_spawn.wav");
        efsBossVoiceFileID = AndroidNativeAudio.load("Sounds/Effect/efs_boss_voice.wav");
        efsBossDeadFileID = AndroidNativeAudio.load("Sounds/Effect/efs_boss_dead.wav");
        efsDemagedFileID = AndroidNativeAudio.load("Sounds/Effect/efs_demaged.wav");

        efsPickCoinFileID = AndroidNativeAudio.load("Sounds/Effect/efs_pick_coin.wav");
        // The gold key handle is loaded from the same file as the coin handle.
        efsPickGoldKeyFileID = AndroidNativeAudio.load("Sounds/Effect/efs_pick_coin.wav");
        efsPickSkillPointFileID = AndroidNativeAudio.load("Sounds/Effect/efs_pick_skillpoint.wav");

        efsSkillCastFileID = AndroidNativeAudio.load("Sounds/Effect/efs_skill_cast.wav");
        efsSkillBulletFireFileID = AndroidNativeAudio.load("Sounds/Effect/efs_skill_bullet_fire.wav");
        efsSkillLaserAimFileID = AndroidNativeAudio.load("Sounds/Effect/efs_skill_laser_aim.wav");
        efsSkillLaserFireFileID = AndroidNativeAudio.load("Sounds/Effect/efs_skill_laser_fire.wav");
        efsSkillExplosionFileID = AndroidNativeAudio.load("Sounds/Effect/efs_skill_explosion.wav");
        efsSkillElectroFileID = AndroidNativeAudio.load("Sounds/Effect/efs_skill_electro.wav");
        efsSkillShieldFileID = AndroidNativeAudio.load("Sounds/Effect/efs_skill_shield.wav");

		// Starting every timer at zero lets the first call of each throttled sound play
		// immediately.
		efsShieldBlockDelayTime = 0.0f;
		efsDemagedDelayTime = 0.0f;
		efsEnemyDeadDelayTime = 0.0f;
		efsSkillBulletFireDelayTime = 0.0f;
		efsSkillShieldDelayTime = 0.0f;

        // Static and set only after all loads finish, so other code can test it to know the file
        // handles are valid.
        isReady = true;
	}

	void OnDestroy() {
        // Removes exactly the handlers added in Start, including both PVP ones, so the static
        // events hold no reference to a destroyed object.
        GameEventManager.GameStart -= GameStart;
        GameEventManager.GamePause -= GamePause;
        GameEventManager.GameResume -= GameResume;
        GameEventManager.GameContinueAsk -= GameContinueAsk;
        GameEventManager.GameContinue -= GameContinue;
        GameEventManager.GameOver -= GameOver;
        GameEventManager.PVPStart -= GameStart;
        GameEventManager.PVPTimeOver -= GameOver;
	}

	void Update()   {
	
		// Timers keep falling below zero while idle; any non-positive value counts as ready, so no
		// clamping is needed.
		efsShieldBlockDelayTime -= Time.deltaTime;
		efsDemagedDelayTime -= Time.deltaTime;
		efsEnemyDeadDelayTime -= Time.deltaTime;
		efsSkillBulletFireDelayTime -= Time.deltaTime;
		efsSkillShieldDelayTime -= Time.deltaTime;
	}

    public static bool isReady = false; 

    #region Game event function
    void GameStart()
    {        
    	PlayBgm();
    }

    void GamePause()
    {
    	PauseBgm();
    }

    void GameResume()
    {
    	UnPauseBgm();
    }

    /// <summary>
    /// The continue prompt pauses the music, and GameContinue resumes it from the same position.
    /// </summary>
    void GameContinueAsk()
    {
    	PauseBgm();
    }

    void GameContinue()
    {
    	UnPauseBgm();
    }

    void GameOver()
    {
    	// Stop rather than Pause, so the next PlayBgm starts the track from the beginning.
    	StopBgm();
    }
    #endregion

    public bool GetBgmMute()   {
    	return isBgmMute;
    }

    public bool GetEffectSoundMute()    {
    	return isEfsMute;
    }

	void OnApplicationQuit() {

		// Each handle loaded in Start is unloaded here before releasePool is called.
		AndroidNativeAudio.unload(uiClickFileID);
        AndroidNativeAudio.unload(uiOpenGiftFileID);

		AndroidNativeAudio.unload(efsPlayerDemagedFileID);
		AndroidNativeAudio.unload(efsPlayerGroggyFileID);
		AndroidNativeAudio.unload(efsPlayerDeadFileID);
		AndroidNativeAudio.unload(efsShieldBlockFileID);

		AndroidNativeAudio.unload(efsEnemySpawnFileID);
		AndroidNativeAudio.unload(efsEnemyDeadFileID);
		AndroidNativeAudio.unload(efsGhostSpawnFileID);
		AndroidNativeAudio.unload(efsBossSpawnFileID);
		AndroidNativeAudio.unload(efsBossVoiceFileID);
		AndroidNativeAudio.unload(efsBossDeadFileID);
		AndroidNativeAudio.unload(efsDemagedFileID);

		AndroidNativeAudio.unload(efsPickCoinFileID);
		AndroidNativeAudio.unload(efsPickGoldKeyFileID);
		AndroidNativeAudio.unload(efsPickSkillPointFileID);

		AndroidNativeAudio.unload(efsSkillCastFileID);
		AndroidNativeAudio.unload(efsSkillBulletFireFileID);
		AndroidNativeAudio.unload(efsSkillLaserAimFileID);
		AndroidNativeAudio.unload(efsSkillLaserFireFileID);
		AndroidNativeAudio.unload(efsSkillExplosionFileID);
		AndroidNativeAudio.unload(efsSkillElectroFileID);
		AndroidNativeAudio.unload(efsSkillShieldFileID);
		
		AndroidNativeAudio.releasePool();
	}

	void ModifySound()  {
		
	}

	/// <summary>
	/// Toggles only when the requested state differs, so repeated calls with the same value do not
	/// flip the flag back or save again.
	/// </summary>
	public void SetEfsMute(bool _isMute=true)   {
		
		if(_isMute != isEfsMute)
			ToggleEfsOnOff();
	}

	/// <summary>
	///  Button Event Funtion of ON/OFF Effect Sound option component 
	/// </summary>
	public void ToggleEfsOnOff()    {

		// Flips the flag, mirrors it on the effect AudioSource, then persists it; native effects
		// honour it through the isEfsMute check in each Play method.
		isEfsMute = !isEfsMute;
		
		efsAudioSrc.mute = isEfsMute;

        DataManager.instance.SetEffectSoundMute(isEfsMute);
	}

	public void SetBgmMute(bool _isMute=true)   {

		// Same guard as SetEfsMute: calling SetBgmMute(true) twice leaves the music muted.
		if(_isMute != isBgmMute)
			ToggleBgmOnOff();
	}

	/// <summary>
	///  Button Event Funtion of ON/OFF Bgm option component 
	/// </summary>
	public void ToggleBgmOnOff()    {

		isBgmMute = !isBgmMute;
		
		// Muting the source keeps playback running silently, so unmuting resumes at the current
		// position instead of restarting.
		bgmAudioSrc.mute = isBgmMute;

        DataManager.instance.SetBgmMute(isBgmMute);
	}

    public void PlayUiClick()
    {
        // Unthrottled sounds play on every call while not muted; overlapping plays are limited
        // only by the native pool.
        if (!isEfsMute)
        {
            uiClickSoundID = AndroidNativeAudio.play(uiClickFileID);
        }
    }

	public void PlayUiOpenGift()
    {
        if (!isEfsMute)
        {
            uiOpenGiftSoundID = AndroidNativeAudio.play(uiOpenGiftFileID);
        }
    }

	public void PlayPlayerDemaged()	{
		
		if(!isEfsMute)    {
			
			efsPlayerDemagedSoundID = AndroidNativeAudio.play(efsPlayerDemagedFileID);
		}
	}

	public void PlayPlayerGroggy()	{
		
		if(!isEfsMute)    {
			
			efsPlayerGroggySoundID = AndroidNativeAudio.play(efsPlayerGroggyFileID);
		}
	}

	public void PlayPlayerDead()	{
		
		if(!isEfsMute)    {
			
			efsPlayerDeadSoundID = AndroidNativeAudio.play(efsPlayerDeadFileID);
		}
	}

	public void PlayShieldBlock() {
		
		// The timer is reset before the mute check, so calls while muted still consume the
		// interval; a call 0.05 s after one at time zero is ignored with the default interval.
		if(efsShieldBlockDelayTime <= 0.0f) {

			efsShieldBlockDelayTime = continuousPlaybackInterval;

			if(!isEfsMute) {
				
				efsShieldBlockSoundID = AndroidNativeAudio.play(efsShieldBlockFileID);
			}
		}
	}

    public void PlayEnemySpawn()    {
        
    	if(!isEfsMute)    {
			
			efsEnemySpawnSoundID = AndroidNativeAudio.play(efsEnemySpawnFileID);
		}
    }

    public void PlayEnemyDead()    {
    	
    	// Enemy deaths can arrive in bursts, so this sound uses the same throttle as the shield
    	// block.
    	if(efsEnemyDeadDelayTime <= 0.0f)   {

    		efsEnemyDeadDelayTime = continuousPlaybackInterval;
    		
	    	if(!isEfsMute)    {
				
				efsEnemyDeadSoundID = AndroidNativeAudio.play(efsEnemyDeadFileID);
			}
		}
    }

    public void PlayGhostSpawn()    {
        
    	if(!isEfsMute)    {
			
			efsGhostSpawnSoundID = AndroidNativeAudio.play(efsGhostSpawnFileID);
		}
    }

    public void PlayBossSpawn()    {
        
    	if(!isEfsMute)    {
			
			efsBossSpawnSoundID = AndroidNativeAudio.play(efsBossSpawnFileID);
		}
    }

    public void PlayBossVoice()    {
        
    	if(!isEfsMute)    {
			
			efsBossVoiceSoundID = AndroidNativeAudio.play(efsBossVoiceFileID);
		}
    }

    public void PlayBossDead()    {
        
    	if(!isEfsMute)    {
			
			efsBossDeadSoundID = AndroidNativeAudio.play(efsBossDeadFileID);
		}
    }

    public void PlayDemaged()    {
        
        // Same throttle pattern: at most one play per continuousPlaybackInterval, whether or not
        // effects are muted.
        if(efsDemagedDelayTime <= 0.0f)   {
        
            efsDemagedDelayTime = continuousPlaybackInterval;

	    	if(!isEfsMute)    {
				
                efsDemagedSoundID = AndroidNativeAudio.play(efsDemagedFileID);
			}
		}
    }

    public void PlayPickCoin()    {
        
    	if(!isEfsMute)    {
			
			efsPickCoinSoundID = AndroidNativeAudio.play(efsPickCoinFileID);
		}
    }

    public void PlayPickGoldKey()    {
        
    	// Plays the coin handle and stores the result in the coin sound ID, so the gold key pickup
    	// sounds the same as a coin.
    	if(!isEfsMute)    {
			
			efsPickCoinSoundID = AndroidNativeAudio.play(efsPickCoinFileID);
		}
    }

    public void PlayPickSkillPoint()    {
        
    	if(!isEfsMute)    {
			
			efsPickSkillPointSoundID = AndroidNativeAudio.play(efsPickSkillPointFileID);
		}
    }

    public void PlaySkillCast()    {
        
    	if(!isEfsMute)    {
			
			efsSkillCastSoundID = AndroidNativeAudio.play(efsSkillCastFileID);
		}
    }

    public void PlaySkillBulletFire()    {
        
		// Rapid fire is capped by the throttle, so firing every frame produces at most one sound
		// per interval.
		if(efsSkillBulletFireDelayTime <= 0.0f) {
        
            efsSkillBulletFireDelayTime = continuousPlaybackInterval;
        
	    	if(!isEfsMute)    {
				
				efsSkillBulletFireSoundID = AndroidNativeAudio.play(efsSkillBulletFireFileID);
			}
		}
    }

    public void PlaySkillLaserAim()    {
        
    	if(!isEfsMute)    {
			
			efsSkillLaserAimSoundID = AndroidNativeAudio.play(efsSkillLaserAimFileID);
		}
    }

    public void PlaySkillLaserFire()    {
        
    	if(!isEfsMute)    {
			
			efsSkillLaserFireSoundID = AndroidNativeAudio.play(efsSkillLaserFireFileID);
		}
    }

    public void PlaySkillExplosion()    {
        
    	if(!isEfsMute)    {
			
			efsSkillExplosionSoundID = AndroidNativeAudio.play(efsSkillExplosionFileID);
		}
    }

    public void PlaySkillElectro()    {

    	if(!isEfsMute)    {
			
			efsSkillElectroSoundID = AndroidNativeAudio.play(efsSkillElectroFileID);
		}
    }

    public void PlaySkillShield()    {
        
        // Throttled like the other repeatable effects; efsSkillShieldDelayTime is separate from
        // the shield block timer, so the two sounds do not block each other.
        if(efsSkillShieldDelayTime <= 0.0f) {

            efsSkillShieldDelayTime = continuousPlaybackInterval;

	    	if(!isEfsMute)    {
				
				efsSkillShieldSoundID = AndroidNativeAudio.play(efsSkillShieldFileID);
			}
		}
    }

    public void PlayBgm()  {

    	if(bgmAudioSrc != null) {

			// Reassigns the clip and calls Play each time, so calling it while music plays
			// restarts the track; loop keeps it repeating until StopBgm.
			bgmAudioSrc.clip = sndBgm;
			bgmAudioSrc.loop=true;
			bgmAudioSrc.Play();
		}
	}

    public void PauseBgm()  {

    	if(bgmAudioSrc != null) {

    		// Pause keeps the playback position for UnPauseBgm; both are reached through the
    		// pause, resume and continue game events.
    		bgmAudioSrc.Pause();
    	}
    }

    public void UnPauseBgm()  {

    	if(bgmAudioSrc != null) {

    		bgmAudioSrc.UnPause();
    	}
    }

    public void StopBgm()  {

    	if(bgmAudioSrc != null) {

    		bgmAudioSrc.Stop();
    	}
    }
}
