/*
 * Acts as a singleton MonoBehaviour that runs the game's state machine: each transition stores a
 * GameState in a static field and announces it through GameEventManager. On start it polls the
 * other managers' isReady flags every half second, then opens character selection once they are
 * all ready. Starting a mode clears the play ground, spawns Player prefabs from characterList
 * under playGroundT and switches the EventSystem drag threshold between its UI and in-game
 * centimetre values. It also tracks level and difficulty, and runs a timed PVP match through
 * Invoke. Many methods call CancelInvoke(), which stops the readiness poll, a pending preview and
 * the PVP timer alike.
 */
using Assets.Scripts;
using UnityEngine;
using UnityEngine.EventSystems;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so other scripts can rely on it only after this object has awoken; a
    /// second GameManager would overwrite it.
    /// </summary>
    public static GameManager instance = null;

    /// <summary>
    /// Set to true once by ManagerReadyCheck and never set back to false here.
    /// </summary>
    public static bool isManagerReady = false;

    public static GameState gameState;

    [Header("Debug Set")]
    [SerializeField] private bool isDebugMode = false;

    [SerializeField] private Transform playGroundT;

    [Header("Game Set")]
    [SerializeField] private GameMode gameMode = GameMode.Normal;
    [SerializeField] private GameDifficulty gameDifficulty = GameDifficulty.Easy;
    /// <summary>
    /// Indexed by (int)GameDifficulty, so it needs one entry per difficulty through Inferno; each
    /// entry is that difficulty's starting level.
    /// </summary>
    [SerializeField] private int[] difficultyLevels;
	/// <summary>
	/// Indexed the same way as difficultyLevels, one colour per difficulty.
	/// </summary>
	[SerializeField] private Color[] difficultyLevelColors;

	[SerializeField] private Player[] characterList;
    /// <summary>
    /// Entry 0 is the team 1 spawn point and entry 1 the team 2 spawn point; previews and PVP need
    /// both.
    /// </summary>
    [SerializeField] private Vector3[] playerSpawnPosition;

	[Header("Traning Set")]
	[SerializeField] private Color traningLevelColor;

	[Header("Init Set")]
	public string version = "0.0";
    [SerializeField] private float playStageRadiusWidth = 5f;

	[Header("UI Set")]
	[SerializeField] private float characterPriviewCheckTime = 1f;
    // 일관성을 위해서 드래그 임계점을 cm(센티미터)로 통일합니다.
    [SerializeField] private float uiDragThresholdCM = 0.5f;
    [SerializeField] private UIManager uiManager2D;
    [SerializeField] private EventSystem eventSystem;
    [SerializeField] private float inGameDragThresholdCM;
    // 1인치 = 2.54cm 고정값
    private const float inchToCm = 2.54f;

    private int selectCharacterIndex = 0;
    private int selectCharacterIndex2 = 0; // PVP 시 사용되는 플레이어2 index 번호

    private int level;
    /// <summary>
    /// Derived in SetLevel so that every difficulty shows its first level as 1.
    /// </summary>
    private int displayLevel; // 화면에 표시되는 레벨
	private Player player;
    private Player player2; // PVP 시 사용되는 플레이어 2
    private bool isReadyPlayerTeam = false; // PVP 플레이어 팀 레디 여부
    private bool isReadyPlayerTeam2 = false; // PVP 플레이어 팀2 레디 여부
    [SerializeField] private float pvpMatchTime = 60f; // PVP match length in seconds, then PVPTimeOver

    private void Awake()
	{
		Application.targetFrameRate = 60;

		instance = this;

        // Starts with the UI threshold; in-game screens switch to inGameDragThresholdCM later.
        SetDragThreshold();
    }

    private void Start()
	{
		// The string-based repeating invoke keeps running until ManagerReadyCheck's CancelInvoke
		// stops it.
		InvokeRepeating("ManagerReadyCheck", 0f, 0.5f);
	}

    public void GameQuit()
	{
		Application.Quit();
	}

    // 드래그 임계점 조정
    public void SetDragThreshold(bool _isInGame = false)
    {
        if (eventSystem != null)
        {
            float setCm = _isInGame ? inGameDragThresholdCM : uiDragThresholdCM;
            // Converts centimetres to pixels through the screen's dots per inch, and the cast
            // truncates. For example, 0.5 cm at 326 dpi gives 0.5 * 326 / 2.54 = 64.17, so the
            // threshold is 64 pixels. If Screen.dpi reports 0, the threshold becomes 0.
            int pixelDragThreshold = (int)(setCm * Screen.dpi / inchToCm);
            eventSystem.pixelDragThreshold = pixelDragThreshold;
        }
    }

    // 매니저 준비 검사
    public void ManagerReadyCheck()
	{
		//1-1. 매니저들 준비 완료되면 캐릭터선택화면으로 이동
		if(gameMode == GameMode.Normal)
		{
			// Normal mode also waits for UIGuide; other modes skip that check.
			if (DataManager.isReady && ObjectPoolManager.isReady && SpawnManager.isReady && SoundManager.isReady && TimeManager.isReady && MissionManager.isReady && AdsManager.isReady 
				&& UIManager.isReady && UIGuide.isReady)
			{
                isManagerReady = true;
			}
		}
		else
		{
			if (DataManager.isReady && ObjectPoolManager.isReady && SpawnManager.isReady && SoundManager.isReady && TimeManager.isReady && MissionManager.isReady && AdsManager.isReady 
                && UIManager.isReady)
			{
                isManagerReady = true;
			}
		}

		// Because the flag is static and stays true, any later poll would go straight to character
		// selection.
		if(isManagerReady)
		{
            // Stops every invoke on this behaviour, including this repeating poll, so CharSelect
            // runs only once from here.
            CancelInvoke();
            print("Manager All Ready");
			CharSelect();
		}
	}

	/// <summary>
	/// 캐릭터 선택창
	/// </summary>
	public void CharSelect()
	{
        gameState = GameState.CharacterSelect;
        GameEventManager.TriggerCharSelect();
        // Returning to selection stops a PVP match timer that has not fired yet.
        CancelInvoke("PVPTimeOver");

        // Only Normal mode spawns a preview here; PVP previews come from CharacterPreview calls
        // made elsewhere.
        if (gameMode == GameMode.Normal)
            CharacterPreview();

        // Restores normal time in case selection is reached from a paused game.
        Time.timeScale = 1;
		SetDragThreshold();
	}

    // 가이드 트레이닝 시작
    public void GuideTraningStart()
    {
        PlayGroundClear();

        gameDifficulty = GameDifficulty.Easy;
        // Training always runs at the Easy starting level, so displayLevel becomes 1.
        SetLevel(difficultyLevels[(int)gameDifficulty]);

		// Spawns at the world origin as a child of playGroundT, with the prefab's own rotation.
		player = Instantiate(characterList[selectCharacterIndex], Vector3.zero, characterList[selectCharacterIndex].transform.rotation, playGroundT);
		player.SetInit(false, PlayerTeam.PlayerTeam1);
		gameState = GameState.Traning;

		GameEventManager.TriggerGuideTraningStart();
		
        SetDragThreshold(true);
    }

	/// <summary>
	/// 트레이닝 모드 시작
	/// </summary>
	public void TraningStart()
    {
        PlayGroundClear();

		gameDifficulty = GameDifficulty.Easy;
		SetLevel(difficultyLevels[(int)gameDifficulty]);

		player = Instantiate(characterList[selectCharacterIndex], Vector3.zero, characterList[selectCharacterIndex].transform.rotation, playGroundT);
		player.SetInit(false, PlayerTeam.PlayerTeam1);
		gameState = GameState.Traning;

		GameEventManager.TriggerTraningStart();
		
        SetDragThreshold(true);
    }

    /// <summary>
    /// 난이도 선택창
    /// </summary>

    public void DifficultySelect()
    {
        gameState = GameState.DifficultySelect;
        GameEventManager.TriggerDifficultySelect();
        PlayGroundClear();
    }

    /// <summary>
    /// 게임 준비 및 시작 
    /// 기본 값은 Easy 난이도
    /// </summary>
    public void GameReady()
    {
		// Only spawns the player and enters the Ready state; the level and difficulty are set
		// afterwards by GameStart.
		player = Instantiate(characterList[selectCharacterIndex], Vector3.zero, characterList[selectCharacterIndex].transform.rotation, playGroundT);
		player.SetInit(false, PlayerTeam.PlayerTeam1);
		gameState = GameState.Ready; 
        GameEventManager.TriggerGameReady();
    }

    public void GameStart(GameDifficulty _difficulty = GameDifficulty.Easy)
    {
        gameDifficulty = _difficulty;
        // The level resets to the chosen difficulty's starting level, e.g.
        // difficultyLevels[(int)Hard].
        SetLevel(difficultyLevels[(int)gameDifficulty]);

        gameState = GameState.Playing;

        GameEventManager.TriggerGameStart();

        SetDragThreshold(true);
	}

    /// <summary>
    /// 컨티뉴 물어보기
    /// </summary>
    public void GameContinueAsk()
    {
        // Halts any pending invokes before the game waits for the player's continue choice.
        CancelInvoke();

        gameState = GameState.ContinueAsk;
		GameEventManager.TriggerGameContinueAsk();
		
        SetDragThreshold();
    }
    
    /// <summary>
    /// 컨티뉴
    /// 광고 시청 후 게임 계속하기
    /// </summary>
    public void GameContinue()
    {
        CancelInvoke();

		gameState = GameState.Playing;
        GameEventManager.TriggerGameContinue();
		
        SetDragThreshold(true);
	}

    /// <summary>
    /// 게임 오버
    /// </summary>
    public void GameOver()
    {
        CancelInvoke();

		gameState = GameState.GameOver;
        GameEventManager.TriggerGameOver();
		
        SetDragThreshold();
    }

    /// <summary>
    /// 외부 플레이어 사망 연출
    /// </summary>
    public void PlayerDead()
    {
        // Acts on the team 1 player from the most recent spawn.
        player.Dead();
    }

    /// <summary>
    /// PVP Player Ready Toggle
    /// </summary>
    public void PVPPlayerReadyToggle(int _playerTeamNum)
    {
        // Any team number other than 1 toggles team 2.
        if (_playerTeamNum == 1)
        {
            if (isReadyPlayerTeam)
            {
                isReadyPlayerTeam = false;
            }
            else
            {
                isReadyPlayerTeam = true;
            }
        }
        else
        {
            if (isReadyPlayerTeam2)
            {
                isReadyPlayerTeam2 = false;
            }
            else
            {
                isReadyPlayerTeam2 = true;
            }
        }

        // 두 명 다 레디 했다면
        // 게임 시작 
        if (isReadyPlayerTeam && isReadyPlayerTeam2)
        {
            PVPReady();
        }
    }

    /// <summary>
    /// PvP 캐릭터 선택
    /// </summary>
    public void PVPCharSelect()
    {
        gameState = GameState.PVPCharacterSelect;
        GameEventManager.TriggerPVPCharSelect();
    }

    public void PVPReady()
    {
        gameState = GameState.PVPReady;
        GameEventManager.TriggerPVPReady();
        // Both flags are cleared so that the next match again needs two fresh ready presses.
        isReadyPlayerTeam = isReadyPlayerTeam2 = false;

        // PVPReady moves straight on in the same call, so listeners see the PVPReady event
        // immediately followed by PVPStart.
        PVPStart();
    }

    /// <summary>
    /// PVP Start Game
    /// </summary>
    public void PVPStart()
    {
        // PlayGroundClear calls CancelInvoke, which is why the match timer is scheduled only at
        // the end of this method.
        PlayGroundClear();
        gameState = GameState.PVPStart;
        GameEventManager.TriggerPVPStart();
            
        SetDragThreshold(true);

        player = Instantiate(characterList[selectCharacterIndex], playerSpawnPosition[0], characterList[selectCharacterIndex].transform.rotation, playGroundT);
		player.SetInit(false, PlayerTeam.PlayerTeam1);
        player2 = Instantiate(characterList[selectCharacterIndex2], playerSpawnPosition[1], characterList[selectCharacterIndex2].transform.rotation, playGroundT);
		player2.SetInit(false, PlayerTeam.PlayerTeam2);
        // Invoke uses scaled time, so a pause with timeScale 0 also holds the match timer.
        Invoke("PVPTimeOver", pvpMatchTime);
	}

    public void PVPTimeOver()
    {
        gameState = GameState.PVPTimeOver;
        
        GameEventManager.TriggerPVPTimeOver();
    }

  
    /// <summary>
	/// 게임 이지
	/// UI 메뉴에서 이용 -> 현재 UI 만 지원함
	/// </summary>
	public void PlayGameEasy()
    {
		GameReady();
        GameStart(GameDifficulty.Easy);
	}

	/// <summary>
	/// 게임 보통
	/// UI 메뉴에서 이용 -> 현재 UI 만 지원함
	/// </summary>
	public void PlayGameNormal()
	{
		GameReady();
		GameStart(GameDifficulty.Normal);
	}

    /// <summary>
	/// 게임 하드
	/// UI 메뉴에서 이용 -> 현재 UI 만 지원함
	/// </summary>
	public void PlayGameHard()
    {
		GameReady();
		GameStart(GameDifficulty.Hard);
    }

    /// <summary>
	/// 게임 헬
	/// UI 메뉴에서 이용 -> 현재 UI 만 지원함
	/// </summary>
	public void PlayGameHell()
    {
		GameReady();
		GameStart(GameDifficulty.Hell);
    }

    /// <summary>
	/// 게임 인페르노
	/// UI 메뉴에서 이용 -> 현재 UI 만 지원함
	/// </summary>
	public void PlayGameInferno()
    {
		GameReady();
		GameStart(GameDifficulty.Inferno);
    }

    public void PauseGame()
    {
        gameState = GameState.Pause;
		// Freezes scaled time, so physics, scaled animation and pending Invoke timers stop until
		// ResumeGame restores 1.
		Time.timeScale = 0f;
		GameEventManager.TriggerGamePause();
    }

    public void ResumeGame()
    {
        gameState = GameState.Playing;
		Time.timeScale = 1f;
        GameEventManager.TriggerGameResume();
    }

	private void SetLevel(int _levelNum = 1)
	{
		level = _levelNum;
		// Subtracts the difficulty's starting level minus one. For example, with a start of 21 and
		// level 23 (after two LevelUps), the displayed level is 23 - 20 = 3.
		displayLevel = level - (difficultyLevels[(int)gameDifficulty] - 1);
		GameEventManager.TriggerSetLevel();
	}
    public void LevelUp()
    {
        // Difficulty is unchanged, so displayLevel rises in step with level.
        SetLevel(level+1);
    }

    // 캐릭터 선택
    public void SetCharacterIndex(int _indexNum, int _playerTeamNum = 1)
    {
        // 1P
        if (_playerTeamNum == 1)
        {
            // Re-selecting the same character leaves the preview alone.
            if (selectCharacterIndex != _indexNum)
            {
                selectCharacterIndex = _indexNum;

                if (gameMode == GameMode.Normal)
                {
                    // CancelInvoke() with no arguments also drops any preview already scheduled,
                    // so rapid switching shows only the last choice after
                    // characterPriviewCheckTime seconds.
                    CancelInvoke();
                    Invoke("CharacterPreview", characterPriviewCheckTime);
                }
                
            }
        }
        // 2P
        else
        {
            if (selectCharacterIndex2 != _indexNum)
            {
                selectCharacterIndex2 = _indexNum;
            }
        }

        // The button group is refreshed on every call, even when the index did not change.
        CheckSelectCharacterPlayBtnGroup();
    }

    // 캐릭터를 선택하면 시작 버튼 그룹을 활성화한다.
    public void CheckSelectCharacterPlayBtnGroup()
    {
        // UI 갱신
        if (gameMode == GameMode.PVP) uiManager2D.SetPVPBtnGroup();
        else uiManager2D.SetPlayBtnGroup();
    }

    /// <summary>
    /// 캐릭터 미리보기
    /// </summary>
    public void CharacterPreview()
    {
        // Clearing first prevents earlier previews from piling up under playGroundT.
        PlayGroundClear();
        // 1P 1번 위치
        player = Instantiate(characterList[selectCharacterIndex], playerSpawnPosition[0], characterList[selectCharacterIndex].transform.rotation, playGroundT);
        // The true flag passed to SetInit marks this instance as a preview rather than a playable
        // character.
        player.SetInit(true, PlayerTeam.PlayerTeam1);
        if (gameMode == GameMode.PVP)
        {
            // 2P 2번 위치
            player2 = Instantiate(characterList[selectCharacterIndex2], playerSpawnPosition[1], characterList[selectCharacterIndex2].transform.rotation, playGroundT);
            player2.SetInit(true, PlayerTeam.PlayerTeam2);
        }
        else
        {
            // Outside PVP, GetPlayer for team 2 returns null.
            player2 = null;
        }
    }

    /// <summary>
    /// 플레이 그라운드 클리어
    /// </summary>
    public void PlayGroundClear()
    {
        CancelInvoke();

        // Destroy is deferred to the end of the frame, so enumerating playGroundT's children while
        // destroying them is not disturbed.
        if(playGroundT.childCount > 0)
        {
            foreach(Transform child in playGroundT)
            {
                Destroy(child.gameObject);
            }
        }
		// Skill objects are found by tag because they need not be children of playGroundT.
		GameObject[] skillClear = GameObject.FindGameObjectsWithTag("Skill");
		foreach (GameObject skillObject in skillClear)
		{
			Destroy(skillObject);
		}
		player = null;
        // Pooled objects are handled by the pool manager instead of being destroyed here.
        ObjectPoolManager.instance.SetPoolingAll();
	}

    /// <summary>
    /// 임시로 만들어 놓음
    /// </summary>
    public bool GetIsDebugMode()
    {
        return isDebugMode;
    }

	public GameMode GetGameMode()
	{
		return gameMode;
	}

	public int GetCharacterIndexNum()
	{
		return selectCharacterIndex;
	}

	public Transform GetPlayGround()
	{
		return playGroundT;
	}

    public float GetPlayStageRadiusWidth()
    {
		return playStageRadiusWidth;
    }

    public int GetLevel()
	{
		return level;
	}
    // 화면에 표시되는 레벨
    public int GetDisplayLevel()
    {
        return displayLevel;
    }

    public GameDifficulty GetGameDifficulty()
    {
        return gameDifficulty;
    }

    public int[] GetDifficultyLevels()
    {
        return difficultyLevels;
    }

	public Color GetGameDifficultyColor()
	{
		// Uses the current difficulty as the index into difficultyLevelColors.
		return difficultyLevelColors[(int)gameDifficulty];
	}
	public Color GetGameDifficultyColor(GameDifficulty _gameDifficulty)
	{
		return difficultyLevelColors[(int)_gameDifficulty];
	}
	public Color GetTraningLevelColor()
	{
		return traningLevelColor;
	}

	/// <summary>
	/// Any team other than PlayerTeam1 returns player2.
	/// </summary>
	public Player GetPlayer(PlayerTeam _playerTeam = PlayerTeam.PlayerTeam1)
    {
        if (_playerTeam == PlayerTeam.PlayerTeam1)
            return player;
        else
            return player2;
    }
    
    public Player GetCharacterInListAsIndexNumber(int _num)
    {
        return characterList[_num];
    }
    
    public Player[] GetCharacterList()
    {
        return characterList;
    }

    public void CameraShake(float _power = 1f)
    {
        // The shake happens only when the stored camera-shake setting is enabled.
        if(DataManager.instance.GetUseCameraShake())
        {
            EZCameraShake.CameraShaker.Instance.ShakeByPower(_power);
        }
    }

}
