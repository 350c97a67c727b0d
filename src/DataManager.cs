/*
 * Keeps the player's lasting profile and the running stats of the current match, and stores them
 * through ObscuredPrefs. Static GameEventManager events drive a small state machine held in
 * gameState, which decides whether time, score and counters build up and whether coin and gold key
 * changes apply at all. When a run reaches the continue prompt, ends, or a PVP match times out,
 * SaveDataLocal compares the run with the saved best for its difficulty and writes it only when
 * the total is higher. Other code reaches the single instance for currencies, settings, gift
 * cooldowns, difficulty and character unlocks, and the coin or gold key prize draws that unlock
 * characters.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using Assets.Scripts;

/// <summary>
/// Lives as one scene component. Awake publishes it as instance, and Start subscribes to the game
/// events and loads saved data, so values read before Start has run are still the in-memory
/// defaults.
/// </summary>
public class DataManager : MonoBehaviour
{

    #region SINGLETON

    /// <summary>
    /// Assigned in Awake with no check for an earlier instance.
    /// </summary>
    public static DataManager instance = null;

    /// <summary>
    /// Becomes true at the end of Start, once LoadDataLocal has filled the fields. It is static and
    /// this class never sets it back to false.
    /// </summary>
    public static bool isReady;

    /// <summary>
    /// Profile values that outlive a run: currencies, settings, unlocks, gift timestamps and usage
    /// counters. LoadDataLocal reads each field from an ObscuredPrefs key with the same name.
    /// </summary>
    public class PublicData
    {
        public bool removeAds;
        public float moveSpeed;
        public int coin;
        public int goldKey;
        /// <summary>
        /// Unlocked character index names joined with '|' so the whole list fits in one stored
        /// string. unlockCharacterIndexNameList holds the split form that lookups use.
        /// </summary>
        public string retentiveCharacterIndexNames;
        /// <summary>
        /// Played character index names in the same '|'-joined form, mirrored by
        /// playedCharacterIndexNameList.
        /// </summary>
        public string playedCharacterIndexNames;
        public string selectCharacterIndexName;
        public bool muteBgm;
        public bool muteEffectSound;
        public bool useVibrate; // 진동
        public bool useCameraShake; // 화면흔들기
        public int usedCoin;
        public int usedGoldKey;
        /// <summary>
        /// Seconds summed from each run's playTime in the GameOver handler.
        /// </summary>
        public float totalPlayTime;
        public int totalBlockingCount;
        public bool addHp; // 게임시작시 추가 체력 획득 여부
        public bool hasContinueChance; // 게임오버괴 추가 체력, 보상 이어받기 찬스 (게임 시작시 true, 이어할지 여부 물어볼때 false, 실제 이어하면 false)
        public bool hasAddRewardsChance; // 게임오버 추가 체력, 보상 이어받기 찬스 (게임 시작시 true, 보상 주은 후 false (유지), 실제 이어하면 false) 
        public bool unlockEasy; // 이지모드 해금
        public bool unlockNormal;
        public bool unlockHard;
        public bool unlockHell;
        public bool unlockInferno;
        /// <summary>
        /// Value from Utility.ConvertToUnixTimestamp taken when the ad gift was last opened. At 0,
        /// before any open, the elapsed time is large enough that the remaining time clamps to
        /// zero.
        /// </summary>
        public double adGiftOpenUtcTime; // 선물 보상 오픈 하루제한 테스트 (광고)
        public double freeGiftOpenUtcTime; // 선물 보상 오픈 하루제한 테스트 (무료)
        public double showLocalUpdatePopupUtcTime; // 로컬 자동업데이트 테스트
        /// <summary>
        /// Number of coin prize opens. While it is 0 or 1, OpenPrize draws only from characters the
        /// player does not own yet.
        /// </summary>
        public int normalPrizeOpenCount;
        public int specialPrizeOpenCount;
        /// <summary>
        /// Consecutive coin prize draws that gave an already unlocked character. A draw that gives
        /// a new character sets it back to 0.
        /// </summary>
        public int normalPrizeSameCharGetCount;
        public int specialPrizeSameCharGetCount;
        // 통계 데이터
        public int freeGiftOpenCount; // 무료 선물 오픈 시 ++
        public int adGiftOpenCount; // 광고 선물 오픈 시 ++
        public int addHpCoinUseCount; // 코인으로 추가체력 획득 시 ++
        public int addHpAdUseCount; // 광고로 추가체력 획득 시 ++
        public int continueGameCoinUseCount; // 코인으로 이어하기 획득 시 ++
        public int continueGameAdUseCount; // 광고로 이어하기 획득 시 ++

        /// <summary>
        /// Puts the profile back to first-run values. It reads GameManager.instance's character
        /// list, so GameManager must exist and the list must have an entry; the index name of the
        /// first entry becomes the only owned, played and selected character.
        /// </summary>
        public void Reset()
        {
            removeAds = false;
            // Within the 2 to 4 range that SetPlayerMoveSpeed clamps to.
            moveSpeed = 2.3f;
            coin = 0;
            goldKey = 0;
            retentiveCharacterIndexNames = GameManager.instance.GetCharacterList()[0].GetIndexName();
            playedCharacterIndexNames = GameManager.instance.GetCharacterList()[0].GetIndexName();
            selectCharacterIndexName = GameManager.instance.GetCharacterList()[0].GetIndexName();
            muteBgm = false;
            muteEffectSound = false;
            useVibrate = true;
            useCameraShake = true;
            usedCoin = 0;
            usedGoldKey = 0;
            totalPlayTime = 0;
            totalBlockingCount = 0;
            addHp = false;
            hasContinueChance = false;
            hasAddRewardsChance = false;
            unlockEasy = true; // 이지모드 해금
            unlockNormal = false;
            unlockHard = false;
            unlockHell = false;
            unlockInferno = false;
            adGiftOpenUtcTime = 0; // 선물 보상 오픈 하루제한 테스트
            freeGiftOpenUtcTime = 0; // 선물 보상 오픈 하루제한 테스트
            showLocalUpdatePopupUtcTime = 0; // 로컬 자동업데이트 테스트
            normalPrizeOpenCount = 0;
            specialPrizeOpenCount = 0;
            normalPrizeSameCharGetCount = 0;
            specialPrizeSameCharGetCount = 0;
            // 통계 데이터
            freeGiftOpenCount = 0;
            adGiftOpenCount = 0;
            addHpCoinUseCount = 0;
            addHpAdUseCount = 0;
            continueGameCoinUseCount = 0;
            continueGameAdUseCount = 0;
        }
    }

    /// <summary>
    /// Stats of one run. The same type also holds the best run for each difficulty, which
    /// SetPlayData fills field by field.
    /// </summary>
    public class PlayData
    {
        public string playCharacterIndexName;
        public int totalScore;
        /// <summary>
        /// Stored as the int value of GameDifficulty. SaveDataLocal uses it to choose which best
        /// record to compare against.
        /// </summary>
        public int difficulty;
        public int level;
        public int displayLevel;
        public int playScore;
        /// <summary>
        /// Seconds, grown in Update only while gameState is Playing.
        /// </summary>
        public float playTime;
        public int blockingCount;
        public int useSkillCount;
        public int killEnemyCount;
        public int killBossCount;
        public int pickCoinCount;
        public int pickGoldKeyCount;
        public int pickSkillPointCount;

        /// <summary>
        /// GameStart calls this before it fills in the new run's character and levels.
        /// </summary>
        public void Reset()
        {
            playCharacterIndexName = null;
            totalScore = 0;
            difficulty = 0;
            level = 0;
            displayLevel = 0;
            playScore = 0;
            playTime = 0;
            blockingCount = 0;
            useSkillCount = 0;
            killEnemyCount = 0;
            killBossCount = 0;
            pickCoinCount = 0;
            pickGoldKeyCount = 0;
            pickSkillPointCount = 0;
        }

        /// <summary>
        /// Copies every field, so the best record keeps its values while currentPlayData keeps
        /// changing during later play.
        /// </summary>
        public void SetPlayData(PlayData _playData)
        {
            playCharacterIndexName = _playData.playCharacterIndexName;
            totalScore = _playData.totalScore;
            difficulty = _playData.difficulty;
            level = _playData.level;
            displayLevel = _playData.displayLevel;
            playScore = _playData.playScore;
            playTime = _playData.playTime;
            blockingCount = _playData.blockingCount;
            useSkillCount = _playData.useSkillCount;
            killEnemyCount = _playData.killEnemyCount;
            killBossCount = _playData.killBossCount;
            pickCoinCount = _playData.pickCoinCount;
            pickGoldKeyCount = _playData.pickGoldKeyCount;
            pickSkillPointCount = _playData.pickSkillPointCount;
        }

        /// <summary>
        /// The total is just playScore. GetTotalScore, GameContinueAsk and GameOver call this
        /// before they read or compare totalScore, so it matches the latest score at those points.
        /// </summary>
        public void TotalScoreCalculation()
        {
            totalScore = playScore;
        }
    }

    /// <summary>
    /// Running scores of the two PVP teams. The PVP select, ready and start handlers reset them.
    /// </summary>
    public class PVPData
    {
        public int teamScore1;
        public int teamScore2;

        public void Reset()
        {
            teamScore1 = 0;
            teamScore2 = 0;
        }
    }
    #endregion

    /// <summary>
    /// The inspector slider range matches the 2 to 4 clamp in SetPlayerMoveSpeed. LoadDataLocal
    /// applies this value when the stored speed reads below 2.
    /// </summary>
    [SerializeField, Range(2.0f, 4.0f)]
    float defaultPlayerMoveSpeed = 3.0f;

    /// <summary>
    /// Threshold compared with a roll from Random.Range(0, 100.1f). With 3, rolls below 3 give gold
    /// keys and all others give coins.
    /// </summary>
    [Header("Free Gift"), Tooltip("[중요] 무료 보상 황금열쇠 확률"), SerializeField]
    float defaultFreeGiftGoldKeyProb = 3.0f;

    /// <summary>
    /// Seconds that must pass after a free gift is opened. GetFreeGiftOpenRemainingTime counts down
    /// from this value.
    /// </summary>
    [Tooltip("[중요] 무료 보상 활성 초 간격"), SerializeField]
    float freeGiftIntervalTime = 14400; // 14400

    /// <summary>
    /// x and y are cast to int and used as the inclusive minimum and maximum coin amount. With 500
    /// and 500, every coin gift is exactly 500.
    /// </summary>
    [Tooltip("[중요] 무료 보상 코인갯수"), SerializeField]
    Vector2 freeGiftCoinNumMinMax = new Vector2(500, 500);

    /// <summary>
    /// Added through AddGoldKey when the roll lands below the gold key threshold.
    /// </summary>
    [Tooltip("[중요] 무료 보상 황금열쇠 갯수"), SerializeField]
    int freeGiftGoldKeyNum = 1;

    /// <summary>
    /// Same threshold scheme as the free gift. With 5, rolls below 5 give gold keys.
    /// </summary>
    [Header("AD Free Gift"), Tooltip("[중요] 광고 보상 황금열쇠 확률"), SerializeField]
    float defaultAdGiftGoldKeyProb = 5.0f;

    /// <summary>
    /// Cooldown in seconds between ad gift opens, measured from the timestamp saved in OpenAdGift.
    /// </summary>
    [Tooltip("[중요] 광고 보상 활성 초 간격"), SerializeField]
    float adGiftIntervalTime = 300;

    /// <summary>
    /// Inclusive coin range for the ad gift, cast to int the same way as the free gift range.
    /// </summary>
    [Tooltip("[중요] 광고 보상 코인갯수"), SerializeField]
    Vector2 adGiftCoinNumMinMax = new Vector2(200, 200);

    [Tooltip("[중요] 광고 보상 황금열쇠 갯수"), SerializeField]
    int adGiftGoldKeyNum = 1;

    /// <summary>
    /// Gold key threshold for OpenPlayTimeGift, compared with the same 0 to 100.1 roll.
    /// </summary>
    [Header("PlayTime Free Gift"), Tooltip("[중요] 플레이 시간 황금열쇠 확률"), SerializeField]
    float defaultPlayTimeGiftGoldKeyProb = 3.0f;

    [Tooltip("[중요] 플레이 시간 보상 활성 시간 간격"), SerializeField]
    float remainingPlayTimeLimit = 3600; // 3600

    /// <summary>
    /// Inclusive coin range for OpenPlayTimeGift.
    /// </summary>
    [Tooltip("[중요] 플레이 시간 보상 코인갯수"), SerializeField]
    Vector2 playTimeGiftCoinNumMinMax = new Vector2(200, 200);

    [Tooltip("[중요] 플레이 시간 보상 황금열쇠 갯수"), SerializeField]
    int playTimeGiftGoldKeyNum = 1;

    /// <summary>
    /// Coin cost of OpenPrize and the threshold that HasPrizeOpenChance tests.
    /// </summary>
    [Header("Normal / Special Prize"), Tooltip("[중요] 일반 선물 오픈 코인 소비 갯수"), SerializeField]
    int numOfCoinToNormalPrize = 1000;

    /// <summary>
    /// Gold key cost of OpenSpecialPrize and the threshold that HasSpecialPrizeOpenChance tests.
    /// </summary>
    [Tooltip("[중요] 스페셜 선물 오픈 황금열쇠 소비 갯수"), SerializeField]
    int numOfGoldKeyToSpecialPrize = 1;

    /// <summary>
    /// Handed to UIGiftManager.SetPrizeAnimation together with whether the drawn character is new.
    /// This class does not add these coins itself.
    /// </summary>
    [SerializeField]
    int failCoinCountNormalPrize = 300;

    /// <summary>
    /// The special prize counterpart, passed the same way by OpenSpecialPrize.
    /// </summary>
    [SerializeField]
    int failCoinCountSpecialPrize = 1000;

    /// <summary>
    /// Seconds between local update prompts, checked in CharSelect.
    /// </summary>
    [Header("Local Update Popup"), Tooltip("[중요] 로컬 자동 업데이트 팝업 초 간격"), SerializeField]
    float localUpdatePopupIntervalTime = 1209600; // 1209600

    /// <summary>
    /// In-memory copies of the saved data. After LoadDataLocal these are what getters return, and
    /// the profile setters write changed values back to ObscuredPrefs.
    /// </summary>
    PublicData publicData = new PublicData();
    /// <summary>
    /// The run in progress. The AddData and SetData methods fill it, and it is copied into a best
    /// record only when it beats that record.
    /// </summary>
    PlayData currentPlayData = new PlayData();
    /// <summary>
    /// Best runs for each difficulty, loaded at startup and replaced in SaveDataLocal.
    /// </summary>
    PlayData topPlayDataEasy = new PlayData();
    PlayData topPlayDataNormal = new PlayData();
    PlayData topPlayDataHard = new PlayData();
    PlayData topPlayDataHell = new PlayData();
    PlayData topPlayDataInferno = new PlayData();
    PVPData pvpData = new PVPData();
    /// <summary>
    /// Decides which calls count: Update, the AddData methods and the coin and gold key methods all
    /// test it. It holds the enum's default value until the first event arrives.
    /// </summary>
    Assets.Scripts.GameState gameState;

    /// <summary>
    /// Set when SaveDataLocal writes a new best in the current run. Cleared by CharSelect and
    /// GameStart.
    /// </summary>
    bool isNewRecord;

    /// <summary>
    /// Separator used to split the stored name strings in LoadDataLocal and to join them again in
    /// PlayCharacter and UnlockToCharacter. An index name that contains it would come back as two
    /// names after the next load.
    /// </summary>
    char delimiterChar = '|';

    /// <summary>
    /// Split form of retentiveCharacterIndexNames, searched by HasUnlockIndexName.
    /// </summary>
    List<string> unlockCharacterIndexNameList = new List<string>();
    List<string> playedCharacterIndexNameList = new List<string>();

    /// <summary>
    /// Runs before any Start, so other components can take the reference early. The saved values
    /// are not loaded until this component's Start.
    /// </summary>
    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // Handlers are attached once here and removed in OnDestroy. The events are static, so
        // without removal they would keep calling into a destroyed component.
        GameEventManager.CharSelect += CharSelect;
        GameEventManager.GuideTraningStart += GuideTraningStart;
        GameEventManager.TraningStart += TraningStart;
        GameEventManager.SetLevel += SetLevel;
        GameEventManager.GameStart += GameStart;
        GameEventManager.GameContinueAsk += GameContinueAsk;
        GameEventManager.GameContinue += GameContinue;
        GameEventManager.GameOver += GameOver;

        GameEventManager.PVPCharSelect += PVPCharSelect;
        GameEventManager.PVPReady += PVPReady;
        GameEventManager.PVPStart += PVPStart;
        GameEventManager.PVPTimeOver += PVPTimeOver;

        // Loading comes after subscribing and before isReady, so anything that waits for isReady
        // sees loaded data.
        LoadDataLocal();
        isReady = true;
        print("RuntimePlatform : " + Application.platform);
    }

    void OnDestroy()
    {
        GameEventManager.CharSelect -= CharSelect;
        GameEventManager.GuideTraningStart -= GuideTraningStart;
        GameEventManager.TraningStart -= TraningStart;
        GameEventManager.SetLevel -= SetLevel;
        GameEventManager.GameStart -= GameStart;
        GameEventManager.GameContinueAsk -= GameContinueAsk;
        GameEventManager.GameContinue -= GameContinue;
        GameEventManager.GameOver -= GameOver;
        GameEventManager.PVPCharSelect -= PVPCharSelect;
        GameEventManager.PVPReady -= PVPReady;
        GameEventManager.PVPStart -= PVPStart;
        GameEventManager.PVPTimeOver -= PVPTimeOver;
    }

    void Update()
    {
        // Only Playing counts, so time spent at the continue prompt, in training or in menus is
        // not added to the run.
        if(gameState == Assets.Scripts.GameState.Playing)
        {
            currentPlayData.playTime += Time.deltaTime;
        }
    }

    /// <summary>
    /// Both training events set the same state. In that state AddCoin, RemoveCoin, AddGoldKey and
    /// RemoveGoldKey do nothing and run stats stop counting.
    /// </summary>
    void GuideTraningStart()
    {
        gameState = Assets.Scripts.GameState.Traning;
    }

    void TraningStart()
    {
        gameState = Assets.Scripts.GameState.Traning;
    }

    /// <summary>
    /// Clears the new-record flag and the extra rewards chance so that a run's offers do not carry
    /// into the menu. It then shows the local update prompt at most once per
    /// localUpdatePopupIntervalTime.
    /// </summary>
    void CharSelect()
    {
        isNewRecord = false;
        publicData.hasAddRewardsChance = false;
        gameState = Assets.Scripts.GameState.CharacterSelect;
        if (GetLocalUpdatePopupRemainingTime() <= 0)
        {
            // The timestamp is reset before the popup is shown, so the next check waits a full
            // interval whatever the player picks.
            SetLocalUpdatePopupTimeNow();
            PopupManager.instance.ShowSelectionPopupLocalUpdateCheck();
        }
    }

    /// <summary>
    /// Copies the current difficulty and levels from GameManager into the run. GameStart also calls
    /// it directly.
    /// </summary>
    void SetLevel()
    {
        SetDataDifficulty(GameManager.instance.GetGameDifficulty());
        SetDataLevel(GameManager.instance.GetLevel());
        SetDataDisplayLevel(GameManager.instance.GetDisplayLevel());

        // GameStart calls SetLevel before it sets Playing. Coming from any other state, this check
        // is skipped for the opening level, and only level changes during play can queue the
        // popup.
        if(gameState == Assets.Scripts.GameState.Playing && currentPlayData.displayLevel == 6)
        {
            PopupManager.instance.AddPopupListClearDifficultyLevel(true);
        }
    }

    /// <summary>
    /// Order matters here. The run is reset first, then the character and levels are written into
    /// the fresh record, and only then does the state switch to Playing so that counters start for
    /// this run.
    /// </summary>
    void GameStart()
    {
        isNewRecord = false;
        // Both chances are granted at start. The GameContinue and GameOver handlers clear the
        // continue chance, and SetAdditionalRewards or CharSelect clears the rewards chance.
        publicData.hasAddRewardsChance = true;
        publicData.hasContinueChance = true;
        currentPlayData.Reset();
        // SetDataPlayCharacterIndexName also records the character as played and saves that list.
        SetDataPlayCharacterIndexName(GameManager.instance.GetPlayer(PlayerTeam.PlayerTeam1).GetIndexName());
        SetLevel();
        gameState = Assets.Scripts.GameState.Playing;
    }

    /// <summary>
    /// Saves the run at the continue prompt, so a best score is kept even if the game is left
    /// there. If the run continues and ends higher, GameOver saves it again.
    /// </summary>
    void GameContinueAsk()
    {
        gameState = Assets.Scripts.GameState.ContinueAsk;
        currentPlayData.TotalScoreCalculation();
        SaveDataLocal();
    }

    /// <summary>
    /// Going back to Playing lets time and counters resume. The continue chance is spent, so
    /// ContinueGameByCoin refuses on the next prompt.
    /// </summary>
    void GameContinue()
    {
        gameState = Assets.Scripts.GameState.Playing;
        publicData.hasContinueChance = false;
    }

    /// <summary>
    /// Adds this run's time and blocks to the lifetime totals and writes them at once. It then
    /// saves the best record and submits the score.
    /// </summary>
    void GameOver()
    {
        gameState = Assets.Scripts.GameState.GameOver;
        publicData.hasContinueChance = false;
        // playTime keeps growing across a continue, because only GameStart resets the run.
        publicData.totalPlayTime += currentPlayData.playTime;
        publicData.totalBlockingCount += currentPlayData.blockingCount;

        ObscuredPrefs.SetFloat("totalPlayTime", publicData.totalPlayTime);
        ObscuredPrefs.SetInt("totalBlockingCount", publicData.totalBlockingCount);
        currentPlayData.TotalScoreCalculation();
        SaveDataLocal();
        // Called after SaveDataLocal, so the best records are already updated when the score is
        // sent.
        GameServiceManager.instance.SendBoardScore();
    }

    /// <summary>
    /// Each PVP step resets the team scores, so points build up only from PVPStart until
    /// PVPTimeOver.
    /// </summary>
    void PVPCharSelect()
    {
        pvpData.Reset();
        gameState = Assets.Scripts.GameState.PVPCharacterSelect;
    }

    void PVPReady()
    {
        gameState = Assets.Scripts.GameState.PVPReady;
        pvpData.Reset();
    }

    void PVPStart()
    {
        pvpData.Reset();
        gameState = Assets.Scripts.GameState.PVPStart;
        // Moves through PVPStart to PVPPlaying within the same call, so AddDataPvpScore accepts
        // points right away.
        PVPPlay();
    }

    void PVPPlay()
    {
        gameState = Assets.Scripts.GameState.PVPPlaying;
    }

    void PVPTimeOver()
    {
        // The state leaves PVPPlaying before the save, so no points can be added after the final
        // scores are written.
        gameState = Assets.Scripts.GameState.PVPTimeOver;
        SaveDataLocal();
    }

    /// <summary>
    /// Deletes every ObscuredPrefs key, clears the in-memory records and reloads. LoadDataLocal
    /// then applies its first-launch defaults again for move speed, vibration, camera shake, the
    /// update prompt time and the Easy unlock.
    /// </summary>
    public void ResetDataLocal()
    {
        ObscuredPrefs.DeleteAll();
        publicData.Reset();
        currentPlayData.Reset();
        topPlayDataEasy.Reset();
        topPlayDataNormal.Reset();
        topPlayDataHard.Reset();
        topPlayDataHell.Reset();
        LoadDataLocal();
    }

    /// <summary>
    /// Reads the saved values into memory. Keys that were never written read back as zero, false or
    /// empty, and the branches below turn those cases into defaults and save them.
    /// </summary>
    void LoadDataLocal()
    {
        publicData.removeAds = ObscuredPrefs.GetBool("removeAds");
        publicData.moveSpeed = ObscuredPrefs.GetFloat("moveSpeed");
        // SetPlayerMoveSpeed clamps saved speeds to 2..4. A reading below 2, as when no value was
        // stored, is therefore replaced by the default and written back.
        if (publicData.moveSpeed < 2.0f)
        {
            SetPlayerMoveSpeed(defaultPlayerMoveSpeed);
        }
        publicData.coin = ObscuredPrefs.GetInt("coin");
        publicData.goldKey = ObscuredPrefs.GetInt("goldKey");
        publicData.retentiveCharacterIndexNames = ObscuredPrefs.GetString("retentiveCharacterIndexNames");
        publicData.playedCharacterIndexNames = ObscuredPrefs.GetString("playedCharacterIndexNames");
        publicData.selectCharacterIndexName = ObscuredPrefs.GetString("selectCharacterIndexName");
        publicData.muteBgm = ObscuredPrefs.GetBool("muteBgm");
        publicData.muteEffectSound = ObscuredPrefs.GetBool("muteEffectSound");
        // HasKey is used because these settings default to true. A plain GetBool on a missing key
        // would read false and switch the setting off.
        if (ObscuredPrefs.HasKey("useVibrate"))
        {
            publicData.useVibrate = ObscuredPrefs.GetBool("useVibrate");
        }
        else
        {
            SetUseVibrate(true);
        }
        if (ObscuredPrefs.HasKey("useCameraShake"))
        {
            publicData.useCameraShake = ObscuredPrefs.GetBool("useCameraShake");
        }
        else
        {
            SetUseCameraShake(true);
        }
        publicData.usedCoin = ObscuredPrefs.GetInt("usedCoin");
        publicData.usedGoldKey = ObscuredPrefs.GetInt("usedGoldKey");
        publicData.totalPlayTime = ObscuredPrefs.GetFloat("totalPlayTime");
        publicData.totalBlockingCount = ObscuredPrefs.GetInt("totalBlockingCount");
        publicData.addHp = ObscuredPrefs.GetBool("addHp");
        publicData.hasContinueChance = ObscuredPrefs.GetBool("hasContinueChance");
        publicData.hasAddRewardsChance = ObscuredPrefs.GetBool("hasAddRewardsChance");
        publicData.unlockEasy = ObscuredPrefs.GetBool("unlockEasy");
        publicData.unlockNormal = ObscuredPrefs.GetBool("unlockNormal");
        publicData.unlockHard = ObscuredPrefs.GetBool("unlockHard");
        publicData.unlockHell = ObscuredPrefs.GetBool("unlockHell");
        publicData.unlockInferno = ObscuredPrefs.GetBool("unlockInferno");
        publicData.adGiftOpenUtcTime = ObscuredPrefs.GetDouble("adGiftOpenUtcTime");
        publicData.freeGiftOpenUtcTime = ObscuredPrefs.GetDouble("freeGiftOpenUtcTime");
        // When no timestamp exists, the countdown starts now. A fresh install therefore waits a
        // full interval before the first update prompt.
        if (ObscuredPrefs.HasKey("showLocalUpdatePopupUtcTime"))
        {
            publicData.showLocalUpdatePopupUtcTime = ObscuredPrefs.GetDouble("showLocalUpdatePopupUtcTime");
        }
        else
        {
            SetLocalUpdatePopupTimeNow();
        }
        publicData.normalPrizeOpenCount = ObscuredPrefs.GetInt("normalPrizeOpenCount");
        publicData.specialPrizeOpenCount = ObscuredPrefs.GetInt("specialPrizeOpenCount");
        publicData.normalPrizeSameCharGetCount = ObscuredPrefs.GetInt("normalPrizeSameCharGetCount");
        publicData.specialPrizeSameCharGetCount = ObscuredPrefs.GetInt("specialPrizeSameCharGetCount");
        // 통계 데이터
        publicData.freeGiftOpenCount = ObscuredPrefs.GetInt("freeGiftOpenCount");
        publicData.adGiftOpenCount = ObscuredPrefs.GetInt("adGiftOpenCount");
        publicData.addHpCoinUseCount = ObscuredPrefs.GetInt("addHpCoinUseCount");
        publicData.addHpAdUseCount = ObscuredPrefs.GetInt("addHpAdUseCount");
        publicData.continueGameCoinUseCount = ObscuredPrefs.GetInt("continueGameCoinUseCount");
        publicData.continueGameAdUseCount = ObscuredPrefs.GetInt("continueGameAdUseCount");

        if (!publicData.unlockEasy) // 처음 데이터 로드시 이지모드 image_default에서 clear_image로 바뀌는 문제 (쉬움난이도가 기본으로 깨진 상태라 clear이미지를 default 이미지 처럼 보여준 것, 기획의도가 아니라서 이지모드 기본으로 깨지도록 예외처리)
        {
            // UnlockDifficultyLevel also writes the flag, so this branch runs only once on a fresh
            // store.
            UnlockDifficultyLevel(GameDifficulty.Easy);
        }

        // Split turns "a|b" into ["a", "b"]. The length check keeps an empty stored string from
        // becoming a one-element list that holds an empty name.
        if (publicData.retentiveCharacterIndexNames.Length > 0)
        {
            unlockCharacterIndexNameList = publicData.retentiveCharacterIndexNames.Split(delimiterChar).ToList<string>();
        }
        else
        {
            unlockCharacterIndexNameList.Clear();
        }

        if (publicData.playedCharacterIndexNames.Length > 0)
        {
            playedCharacterIndexNameList = publicData.playedCharacterIndexNames.Split(delimiterChar).ToList<string>();
        }
        else
        {
            playedCharacterIndexNameList.Clear();
        }

        // Pushes the loaded mute flags to SoundManager. The mute setters in this class only store
        // the flags.
        SoundManager.instance.SetBgmMute(publicData.muteBgm);
        SoundManager.instance.SetEfsMute(publicData.muteEffectSound);

        // easy
        topPlayDataEasy.playCharacterIndexName = ObscuredPrefs.GetString("playCharacterIndexNameEasy");
        topPlayDataEasy.totalScore = ObscuredPrefs.GetInt("totalScoreEasy");
        topPlayDataEasy.difficulty = ObscuredPrefs.GetInt("difficultyEasy");
        topPlayDataEasy.level = ObscuredPrefs.GetInt("levelEasy");
        topPlayDataEasy.displayLevel = ObscuredPrefs.GetInt("displayLevelEasy");
        topPlayDataEasy.playTime = ObscuredPrefs.GetFloat("playTimeEasy");
        topPlayDataEasy.blockingCount = ObscuredPrefs.GetInt("blockingCountEasy");
        topPlayDataEasy.useSkillCount = ObscuredPrefs.GetInt("useSkillCountEasy");
        topPlayDataEasy.killEnemyCount = ObscuredPrefs.GetInt("killEnemyCountEasy");
        topPlayDataEasy.killBossCount = ObscuredPrefs.GetInt("killBossCountEasy");
        topPlayDataEasy.pickCoinCount = ObscuredPrefs.GetInt("pickCoinCountEasy");
        topPlayDataEasy.pickGoldKeyCount = ObscuredPrefs.GetInt("pickGoldKeyCountEasy");
        topPlayDataEasy.pickSkillPointCount = ObscuredPrefs.GetInt("pickSkillPointCountEasy");

        // normal
        topPlayDataNormal.playCharacterIndexName = ObscuredPrefs.GetString("playCharacterIndexNameNormal");
        topPlayDataNormal.totalScore = ObscuredPrefs.GetInt("totalScoreNormal");
        topPlayDataNormal.difficulty = ObscuredPrefs.GetInt("difficultyNormal");
        topPlayDataNormal.level = ObscuredPrefs.GetInt("levelNormal");
        topPlayDataNormal.displayLevel = ObscuredPrefs.GetInt("displayLevelNormal");
        topPlayDataNormal.playTime = ObscuredPrefs.GetFloat("playTimeNormal");
        topPlayDataNormal.blockingCount = ObscuredPrefs.GetInt("blockingCountNormal");
        topPlayDataNormal.useSkillCount = ObscuredPrefs.GetInt("useSkillCountNormal");
        topPlayDataNormal.killEnemyCount = ObscuredPrefs.GetInt("killEnemyCountNormal");
        topPlayDataNormal.killBossCount = ObscuredPrefs.GetInt("killBossCountNormal");
        topPlayDataNormal.pickCoinCount = ObscuredPrefs.GetInt("pickCoinCountNormal");
        topPlayDataNormal.pickGoldKeyCount = ObscuredPrefs.GetInt("pickGoldKeyCountNormal");
        topPlayDataNormal.pickSkillPointCount = ObscuredPrefs.GetInt("pickSkillPointCountNormal");

        // hard
        topPlayDataHard.playCharacterIndexName = ObscuredPrefs.GetString("playCharacterIndexNameHard");
        topPlayDataHard.totalScore = ObscuredPrefs.GetInt("totalScoreHard");
        topPlayDataHard.difficulty = ObscuredPrefs.GetInt("difficultyHard");
        topPlayDataHard.level = ObscuredPrefs.GetInt("levelHard");
        topPlayDataHard.displayLevel = ObscuredPrefs.GetInt("displayLevelHard");
        topPlayDataHard.playTime = ObscuredPrefs.GetFloat("playTimeHard");
        topPlayDataHard.blockingCount = ObscuredPrefs.GetInt("blockingCountHard");
        topPlayDataHard.useSkillCount = ObscuredPrefs.GetInt("useSkillCountHard");
        topPlayDataHard.killEnemyCount = ObscuredPrefs.GetInt("killEnemyCountHard");
        topPlayDataHard.killBossCount = ObscuredPrefs.GetInt("killBossCountHard");
        topPlayDataHard.pickCoinCount = ObscuredPrefs.GetInt("pickCoinCountHard");
        topPlayDataHard.pickGoldKeyCount = ObscuredPrefs.GetInt("pickGoldKeyCountHard");
        topPlayDataHard.pickSkillPointCount = ObscuredPrefs.GetInt("pickSkillPointCountHard");

        // hell
        topPlayDataHell.playCharacterIndexName = ObscuredPrefs.GetString("playCharacterIndexNameHell");
        topPlayDataHell.totalScore = ObscuredPrefs.GetInt("totalScoreHell");
        topPlayDataHell.difficulty = ObscuredPrefs.GetInt("difficultyHell");
        topPlayDataHell.level = ObscuredPrefs.GetInt("levelHell");
        topPlayDataHell.displayLevel = ObscuredPrefs.GetInt("displayLevelHell");
        topPlayDataHell.playTime = ObscuredPrefs.GetFloat("playTimeHell");
        topPlayDataHell.blockingCount = ObscuredPrefs.GetInt("blockingCountHell");
        topPlayDataHell.useSkillCount = ObscuredPrefs.GetInt("useSkillCountHell");
        topPlayDataHell.killEnemyCount = ObscuredPrefs.GetInt("killEnemyCountHell");
        topPlayDataHell.killBossCount = ObscuredPrefs.GetInt("killBossCountHell");
        topPlayDataHell.pickCoinCount = ObscuredPrefs.GetInt("pickCoinCountHell");
        topPlayDataHell.pickGoldKeyCount = ObscuredPrefs.GetInt("pickGoldKeyCountHell");
        topPlayDataHell.pickSkillPointCount = ObscuredPrefs.GetInt("pickSkillPointCountHell");

        // inferno
        topPlayDataInferno.playCharacterIndexName = ObscuredPrefs.GetString("playCharacterIndexNameInferno");
        topPlayDataInferno.totalScore = ObscuredPrefs.GetInt("totalScoreInferno");
        topPlayDataInferno.difficulty = ObscuredPrefs.GetInt("difficultyInferno");
        topPlayDataInferno.level = ObscuredPrefs.GetInt("levelInferno");
        topPlayDataInferno.displayLevel = ObscuredPrefs.GetInt("displayLevelInferno");
        topPlayDataInferno.playTime = ObscuredPrefs.GetFloat("playTimeInferno");
        topPlayDataInferno.blockingCount = ObscuredPrefs.GetInt("blockingCountInferno");
        topPlayDataInferno.useSkillCount = ObscuredPrefs.GetInt("useSkillCountInferno");
        topPlayDataInferno.killEnemyCount = ObscuredPrefs.GetInt("killEnemyCountInferno");
        topPlayDataInferno.killBossCount = ObscuredPrefs.GetInt("killBossCountInferno");
        topPlayDataInferno.pickCoinCount = ObscuredPrefs.GetInt("pickCoinCountInferno");
        topPlayDataInferno.pickGoldKeyCount = ObscuredPrefs.GetInt("pickGoldKeyCountInferno");
        topPlayDataInferno.pickSkillPointCount = ObscuredPrefs.GetInt("pickSkillPointCountInferno");

        // Loads the last saved match. The PVP select, ready and start handlers reset these scores
        // before a new match.
        pvpData.teamScore1 = ObscuredPrefs.GetInt("teamScore1Pvp");
        pvpData.teamScore2 = ObscuredPrefs.GetInt("teamScore2Pvp");
    }

    /// <summary>
    /// Only a strictly higher totalScore replaces a difficulty's best. With a best of 500, a run of
    /// 500 changes neither the record nor isNewRecord, while 501 copies the whole run into memory
    /// and storage.
    /// </summary>
    void SaveDataLocal()
    {
        // GameManager's mode picks the branch. In PVP mode only the two team scores are written,
        // with no comparison.
        if (GameManager.instance.GetGameMode() == Assets.Scripts.GameMode.DefaultMode)
        {
            if (currentPlayData.difficulty == (int)GameDifficulty.Easy)
            {
                if (currentPlayData.totalScore > topPlayDataEasy.totalScore)
                {
                    isNewRecord = true;
                    topPlayDataEasy.SetPlayData(currentPlayData);

                    // Every field of the run is stored, not only the score, so the best record
                    // describes the full run that set it.
                    ObscuredPrefs.SetString("playCharacterIndexNameEasy", currentPlayData.playCharacterIndexName);
                    ObscuredPrefs.SetInt("totalScoreEasy", currentPlayData.totalScore);
                    ObscuredPrefs.SetInt("difficultyEasy", currentPlayData.difficulty);
                    ObscuredPrefs.SetInt("levelEasy", currentPlayData.level);
                    ObscuredPrefs.SetInt("displayLevelEasy", currentPlayData.displayLevel);
                    ObscuredPrefs.SetInt("playScoreEasy", currentPlayData.playScore);
                    ObscuredPrefs.SetFloat("playTimeEasy", currentPlayData.playTime);
                    ObscuredPrefs.SetInt("blockingCountEasy", currentPlayData.blockingCount);
                    ObscuredPrefs.SetInt("useSkillCountEasy", currentPlayData.useSkillCount);
                    ObscuredPrefs.SetInt("killEnemyCountEasy", currentPlayData.killEnemyCount);
                    ObscuredPrefs.SetInt("killBossCountEasy", currentPlayData.killBossCount);
                    ObscuredPrefs.SetInt("pickCoinCountEasy", currentPlayData.pickCoinCount);
                    ObscuredPrefs.SetInt("pickGoldKeyCountEasy", currentPlayData.pickGoldKeyCount);
                    ObscuredPrefs.SetInt("pickSkillPointCountEasy", currentPlayData.pickSkillPointCount);
                }
            }
            else if (currentPlayData.difficulty == (int)GameDifficulty.Normal)
            {
                if (currentPlayData.totalScore > topPlayDataNormal.totalScore)
                {
                    isNewRecord = true;
                    topPlayDataNormal.SetPlayData(currentPlayData);

                    ObscuredPrefs.SetString("playCharacterIndexNameNormal", currentPlayData.playCharacterIndexName);
                    ObscuredPrefs.SetInt("totalScoreNormal", currentPlayData.totalScore);
                    ObscuredPrefs.SetInt("difficultyNormal", currentPlayData.difficulty);
                    ObscuredPrefs.SetInt("levelNormal", currentPlayData.level);
                    ObscuredPrefs.SetInt("displayLevelNormal", currentPlayData.displayLevel);
                    ObscuredPrefs.SetInt("playScoreNormal", currentPlayData.playScore);
                    ObscuredPrefs.SetFloat("playTimeNormal", currentPlayData.playTime);
                    ObscuredPrefs.SetInt("blockingCountNormal", currentPlayData.blockingCount);
                    ObscuredPrefs.SetInt("useSkillCountNormal", currentPlayData.useSkillCount);
                    ObscuredPrefs.SetInt("killEnemyCountNormal", currentPlayData.killEnemyCount);
                    ObscuredPrefs.SetInt("killBossCountNormal", currentPlayData.killBossCount);
                    ObscuredPrefs.SetInt("pickCoinCountNormal", currentPlayData.pickCoinCount);
                    ObscuredPrefs.SetInt("pickGoldKeyCountNormal", currentPlayData.pickGoldKeyCount);
                    ObscuredPrefs.SetInt("pickSkillPointCountNormal", currentPlayData.pickSkillPointCount);
                }
            }
            else if (currentPlayData.difficulty == (int)GameDifficulty.Hard)
            {
                if (currentPlayData.totalScore > topPlayDataHard.totalScore)
                {
                    isNewRecord = true;
                    topPlayDataHard.SetPlayData(currentPlayData);

                    ObscuredPrefs.SetString("playCharacterIndexNameHard", currentPlayData.playCharacterIndexName);
                    ObscuredPrefs.SetInt("totalScoreHard", currentPlayData.totalScore);
                    ObscuredPrefs.SetInt("difficultyHard", currentPlayData.difficulty);
                    ObscuredPrefs.SetInt("levelHard", currentPlayData.level);
                    ObscuredPrefs.SetInt("displayLevelHard", currentPlayData.displayLevel);
                    ObscuredPrefs.SetInt("playScoreHard", currentPlayData.playScore);
                    ObscuredPrefs.SetFloat("playTimeHard", currentPlayData.playTime);
                    ObscuredPrefs.SetInt("blockingCountHard", currentPlayData.blockingCount);
                    ObscuredPrefs.SetInt("useSkillCountHard", currentPlayData.useSkillCount);
                    ObscuredPrefs.SetInt("killEnemyCountHard", currentPlayData.killEnemyCount);
                    ObscuredPrefs.SetInt("killBossCountHard", currentPlayData.killBossCount);
                    ObscuredPrefs.SetInt("pickCoinCountHard", currentPlayData.pickCoinCount);
                    ObscuredPrefs.SetInt("pickGoldKeyCountHard", currentPlayData.pickGoldKeyCount);
                    ObscuredPrefs.SetInt("pickSkillPointCountHard", currentPlayData.pickSkillPointCount);
                }
            }
            else if (currentPlayData.difficulty == (int)GameDifficulty.Hell)
            {
                if (currentPlayData.totalScore > topPlayDataHell.totalScore)
                {
                    isNewRecord = true;
                    topPlayDataHell.SetPlayData(currentPlayData);

                    ObscuredPrefs.SetString("playCharacterIndexNameHell", currentPlayData.playCharacterIndexName);
                    ObscuredPrefs.SetInt("totalScoreHell", currentPlayData.totalScore);
                    ObscuredPrefs.SetInt("difficultyHell", currentPlayData.difficulty);
                    ObscuredPrefs.SetInt("levelHell", currentPlayData.level);
                    ObscuredPrefs.SetInt("displayLevelHell", currentPlayData.displayLevel);
                    ObscuredPrefs.SetInt("playScoreHell", currentPlayData.playScore);
                    ObscuredPrefs.SetFloat("playTimeHell", currentPlayData.playTime);
                    ObscuredPrefs.SetInt("blockingCountHell", currentPlayData.blockingCount);
                    ObscuredPrefs.SetInt("useSkillCountHell", currentPlayData.useSkillCount);
                    ObscuredPrefs.SetInt("killEnemyCountHell", currentPlayData.killEnemyCount);
                    ObscuredPrefs.SetInt("killBossCountHell", currentPlayData.killBossCount);
                    ObscuredPrefs.SetInt("pickCoinCountHell", currentPlayData.pickCoinCount);
                    ObscuredPrefs.SetInt("pickGoldKeyCountHell", currentPlayData.pickGoldKeyCount);
                    ObscuredPrefs.SetInt("pickSkillPointCountHell", currentPlayData.pickSkillPointCount);
                }
            }
            else if (currentPlayData.difficulty == (int)GameDifficulty.Inferno)
            {
                if (currentPlayData.totalScore > topPlayDataInferno.totalScore)
                {
                    isNewRecord = true;
                    topPlayDataInferno.SetPlayData(currentPlayData);

                    ObscuredPrefs.SetString("playCharacterIndexNameInferno", currentPlayData.playCharacterIndexName);
                    ObscuredPrefs.SetInt("totalScoreInferno", currentPlayData.totalScore);
                    ObscuredPrefs.SetInt("difficultyInferno", currentPlayData.difficulty);
                    ObscuredPrefs.SetInt("levelInferno", currentPlayData.level);
                    ObscuredPrefs.SetInt("displayLevelInferno", currentPlayData.displayLevel);
                    ObscuredPrefs.SetInt("playScoreInferno", currentPlayData.playScore);
                    ObscuredPrefs.SetFloat("playTimeInferno", currentPlayData.playTime);
                    ObscuredPrefs.SetInt("blockingCountInferno", currentPlayData.blockingCount);
                    ObscuredPrefs.SetInt("useSkillCountInferno", currentPlayData.useSkillCount);
                    ObscuredPrefs.SetInt("killEnemyCountInferno", currentPlayData.killEnemyCount);
                    ObscuredPrefs.SetInt("killBossCountInferno", currentPlayData.killBossCount);
                    ObscuredPrefs.SetInt("pickCoinCountInferno", currentPlayData.pickCoinCount);
                    ObscuredPrefs.SetInt("pickGoldKeyCountInferno", currentPlayData.pickGoldKeyCount);
                    ObscuredPrefs.SetInt("pickSkillPointCountInferno", currentPlayData.pickSkillPointCount);
                }
            }
        }
        else if (GameManager.instance.GetGameMode() == Assets.Scripts.GameMode.PVP)
        {
            // Written as they stand, replacing the previous match's stored scores.
            ObscuredPrefs.SetInt("teamScore1Pvp", pvpData.teamScore1);
            ObscuredPrefs.SetInt("teamScore2Pvp", pvpData.teamScore2);
        }
    }

    /// <summary>
    /// Reflects the last SaveDataLocal of the current run. GameContinueAsk and GameOver both save,
    /// so it can already be true at the continue prompt.
    /// </summary>
    public bool IsNewRecord()
    {
        return isNewRecord;
    }

    public bool GetRemoveAds()
    {
        return publicData.removeAds;
    }

    /// <summary>
    /// Only ever sets the flag to true and saves it. Nothing in this class turns it off again.
    /// </summary>
    public void SetRemoveAds()
    {
        publicData.removeAds = true;
        ObscuredPrefs.SetBool("removeAds", publicData.removeAds);
    }

    /// <summary>
    /// Clamps before storing: 5 becomes 4 and 1.5 becomes 2.
    /// </summary>
    public void SetPlayerMoveSpeed(float _speed)
    {
        publicData.moveSpeed = Mathf.Clamp(_speed, 2.0f, 4.0f);
        // The live player gets the new speed only when a team-one player exists. Otherwise the
        // value is only stored.
        if (GameManager.instance.GetPlayer(PlayerTeam.PlayerTeam1) != null)
        {
            Player.instance.SetMoveSpeed(publicData.moveSpeed);
        }
        ObscuredPrefs.SetFloat("moveSpeed", publicData.moveSpeed);
    }

    public float GetPlayerMoveSpeed()
    {
        return publicData.moveSpeed;
    }

    /// <summary>
    /// Does nothing in training. Negative counts become 0, so AddCoin(-50) leaves the balance as it
    /// is; with 120 coins, AddCoin(30) gives 150 and saves it.
    /// </summary>
    public void AddCoin(int _count)
    {
        if (gameState != Assets.Scripts.GameState.Traning)
        {
            if (_count < 0) _count = 0;
            publicData.coin += _count;
            ObscuredPrefs.SetInt("coin", publicData.coin);
            // The coin display bounce plays only in the default mode.
            if (GameManager.instance.GetGameMode() == GameMode.DefaultMode)
            {
                UIDataDisplay.instance.CoinDataBounce();
            }
        }
    }

    /// <summary>
    /// Moves the amount from the balance into the lifetime usedCoin total and saves both. It does
    /// not test the balance itself; OpenPrize checks it first through HasPrizeOpenChance.
    /// </summary>
    public void RemoveCoin(int _count)
    {
        if (gameState != Assets.Scripts.GameState.Traning)
        {
            if (_count < 0) _count = 0;
            publicData.coin -= _count;
            publicData.usedCoin += _count;
            ObscuredPrefs.SetInt("coin", publicData.coin);
            ObscuredPrefs.SetInt("usedCoin", publicData.usedCoin);
            if (GameManager.instance.GetGameMode() == GameMode.DefaultMode)
            {
                UIDataDisplay.instance.CoinDataBounce();
            }
        }
    }

    public int GetCoin()
    {
        return publicData.coin;
    }

    /// <summary>
    /// Unlike AddCoin, the count is not clamped, and the bounce plays in every mode.
    /// </summary>
    public void AddGoldKey(int _count)
    {
        if (gameState != Assets.Scripts.GameState.Traning)
        {
            publicData.goldKey += _count;
            ObscuredPrefs.SetInt("goldKey", publicData.goldKey);
            UIDataDisplay.instance.GoldKeyDataBounce();
        }
    }

    /// <summary>
    /// Takes the amount from the balance, adds it to usedGoldKey and saves both. Training calls are
    /// ignored.
    /// </summary>
    public void RemoveGoldKey(int _count)
    {
        if (gameState != Assets.Scripts.GameState.Traning)
        {
            publicData.goldKey -= _count;
            publicData.usedGoldKey += _count;
            ObscuredPrefs.SetInt("goldKey", publicData.goldKey);
            ObscuredPrefs.SetInt("usedGoldKey", publicData.usedGoldKey);
            UIDataDisplay.instance.GoldKeyDataBounce();
        }
    }

    public int GetGoldKey()
    {
        return publicData.goldKey;
    }

    /// <summary>
    /// Only stores the flag. SoundManager receives it in LoadDataLocal, not here.
    /// </summary>
    public void SetBgmMute(bool _isMute)
    {
        publicData.muteBgm = _isMute;
        ObscuredPrefs.SetBool("muteBgm", publicData.muteBgm);
    }

    public void SetEffectSoundMute(bool _isMute)
    {
        publicData.muteEffectSound = _isMute;
        ObscuredPrefs.SetBool("muteEffectSound", publicData.muteEffectSound);
    }

    public void SetUseVibrate(bool _isUse)
    {
        publicData.useVibrate = _isUse;
        ObscuredPrefs.SetBool("useVibrate", publicData.useVibrate);
    }

    /// <summary>
    /// Vibrates once when the setting turns on, as immediate feedback. Turning it off makes no
    /// vibration.
    /// </summary>
    public void ToggleUseVibrate()
    {
        publicData.useVibrate = !publicData.useVibrate;
        ObscuredPrefs.SetBool("useVibrate", publicData.useVibrate);
        if (publicData.useVibrate)
        {
            Handheld.Vibrate();
        }
    }

    public bool GetUseVibrate()
    {
        return publicData.useVibrate;
    }

    public void SetUseCameraShake(bool _isUse)
    {
        publicData.useCameraShake = _isUse;
        ObscuredPrefs.SetBool("useCameraShake", publicData.useCameraShake);
    }

    /// <summary>
    /// Plays a shake when the setting turns on, so the player sees the effect being enabled.
    /// </summary>
    public void ToggleUseCameraShake()
    {
        publicData.useCameraShake = !publicData.useCameraShake;
        ObscuredPrefs.SetBool("useCameraShake", publicData.useCameraShake);
        if (publicData.useCameraShake)
        {
            GameManager.instance.CameraShake(1.0f);
        }
    }

    public bool GetUseCameraShake()
    {
        return publicData.useCameraShake;
    }

    /// <summary>
    /// Adds to the lifetime used total without touching the balance, unlike RemoveCoin, which does
    /// both.
    /// </summary>
    public void AddUseCoinCount(int _count)
    {
        publicData.usedCoin += _count;
        ObscuredPrefs.SetInt("usedCoin", publicData.usedCoin);
    }

    public void AddUseGoldKeyCount(int _count)
    {
        publicData.usedGoldKey += _count;
        ObscuredPrefs.SetInt("usedGoldKey", publicData.usedGoldKey);
    }

    public float GetTotalPlayTime()
    {
        return publicData.totalPlayTime;
    }

    public int GetTotalBlockingCount()
    {
        return publicData.totalBlockingCount;
    }

    /// <summary>
    /// Costs a fixed 100 coins, taken from the balance directly rather than through RemoveCoin, so
    /// usedCoin and the training check are not involved. With 250 coins the balance becomes 150. A
    /// notice is shown instead when the bonus is already held or coins are short.
    /// </summary>
    public void SetAdditionalHpByCoin()
    {
        if (!publicData.addHp)
        {
            if (publicData.coin >= 100)
            {
                publicData.coin -= 100;
                ObscuredPrefs.SetInt("coin", publicData.coin);
                SetAdditionalHp();

                // 통계 데이터
                publicData.addHpCoinUseCount++;
                ObscuredPrefs.SetInt("addHpCoinUseCount", publicData.addHpCoinUseCount);
            }
            else
            {
                PopupManager.instance.ShowNoticeNotEnoughtCoin(true);
                UIDataDisplay.instance.CoinDataBounce();
            }
        }
        else
        {
            PopupManager.instance.ShowNoticeHaveAdditionalHp(true);
        }
    }

    /// <summary>
    /// StopAllCoroutines stops every coroutine on this component, including a pending
    /// OpenAdGiftDelay, before the delayed grant starts.
    /// </summary>
    public void SetAdditionalHpByAd()
    {
        StopAllCoroutines();
        StartCoroutine(AdditionalHpByAdDelay());
    }

    IEnumerator AdditionalHpByAdDelay()
    {
        yield return new WaitForSeconds(0.4f);
        SetAdditionalHp();
        // 통계 데이터
        publicData.addHpAdUseCount++;
        ObscuredPrefs.SetInt("addHpAdUseCount", publicData.addHpAdUseCount);
    }

    /// <summary>
    /// Marks and saves the bonus, then asks GameManager to clear and redraw the preview. The
    /// held-bonus check lives in SetAdditionalHpByCoin; the ad path calls this without one.
    /// </summary>
    public void SetAdditionalHp()
    {
        UIGiftManager.instance.SetAddHpAnimation();
        publicData.addHp = true;
        ObscuredPrefs.SetBool("addHp", true);
        GameManager.instance.PlayGroundClear();
        GameManager.instance.CharacterPreview();
    }

    public bool GetAddionalHp()
    {
        return publicData.addHp;
    }

    /// <summary>
    /// Clears and saves the flag, which makes SetAdditionalHpByCoin available again.
    /// </summary>
    public void ResetAddionalHpData()
    {
        publicData.addHp = false;
        ObscuredPrefs.SetBool("addHp", false);
    }

    /// <summary>
    /// Costs 100 coins, taken from the balance directly. This method does not clear
    /// hasContinueChance; this class clears it in its GameContinue and GameOver handlers.
    /// </summary>
    public void ContinueGameByCoin()
    {
        if (GetContinueChance())
        {
            if (publicData.coin >= 100)
            {
                publicData.coin -= 100;
                ObscuredPrefs.SetInt("coin", publicData.coin);
                GameManager.instance.GameContinue();
            }
            else
            {
                PopupManager.instance.ShowNoticeNotEnoughtCoin(true);
                UIDataDisplay.instance.CoinDataBounce();
            }
        }
        else
        {
            PopupManager.instance.ShowNoticeNoHaveContinueGameChance(true);
        }
    }

    public bool GetContinueChance()
    {
        return publicData.hasContinueChance;
    }

    /// <summary>
    /// Grants the run's pickCoinCount and pickGoldKeyCount as coins and gold keys, once per run.
    /// The flag is cleared before the grant; GameStart sets it and CharSelect clears it. In
    /// training, AddCoin and AddGoldKey ignore the grant, but the animation still plays.
    /// </summary>
    public void SetAdditionalRewards()
    {
        if (publicData.hasAddRewardsChance)
        {
            publicData.hasAddRewardsChance = false;
            AddCoin(GetDataPickCoinCount());
            AddGoldKey(GetDataPickGoldKeyCount());
            UIGiftManager.instance.SetGiftAnimation(GetDataPickCoinCount(), GetDataPickGoldKeyCount());
        }
        else
        {
            PopupManager.instance.ShowNoticeNoHaveAdditionalRewardsChance(true);
        }
    }

    public bool GetAddRewardsChance()
    {
        return publicData.hasAddRewardsChance;
    }

    /// <summary>
    /// Each branch acts only on the first unlock, so repeated calls do not rewrite storage or queue
    /// the popup twice. Easy has no popup, which lets LoadDataLocal unlock it without one.
    /// </summary>
    public void UnlockDifficultyLevel(GameDifficulty _gameDifficulty)
    {
        if (_gameDifficulty == GameDifficulty.Easy)
        {
            if (!publicData.unlockEasy)
            {
                publicData.unlockEasy = true;
                ObscuredPrefs.SetBool("unlockEasy", true);
            }
        }
        else if (_gameDifficulty == GameDifficulty.Normal)
        {
            if (!publicData.unlockNormal)
            {
                publicData.unlockNormal = true;
                ObscuredPrefs.SetBool("unlockNormal", true);
                PopupManager.instance.AddPopupListUnlockNormalDifficulty(false);
            }
        }
        else if (_gameDifficulty == GameDifficulty.Hard)
        {
            if (!publicData.unlockHard)
            {
                publicData.unlockHard = true;
                ObscuredPrefs.SetBool("unlockHard", true);
                PopupManager.instance.AddPopupListUnlockHardDifficulty(false);
            }
        }
        else if (_gameDifficulty == GameDifficulty.Hell)
        {
            if (!publicData.unlockHell)
            {
                publicData.unlockHell = true;
                ObscuredPrefs.SetBool("unlockHell", true);
                PopupManager.instance.AddPopupListUnlockHellDifficulty(false);
            }
        }
        else if (_gameDifficulty == GameDifficulty.Inferno)
        {
            if (!publicData.unlockInferno)
            {
                publicData.unlockInferno = true;
                ObscuredPrefs.SetBool("unlockInferno", true);
                PopupManager.instance.AddPopupListUnlockInfernoDifficulty(false);
            }
        }
    }

    public bool GetUnlockedDifficultyLevel(GameDifficulty _gameDifficulty)
    {
        if (_gameDifficulty == GameDifficulty.Easy)
        {
            return publicData.unlockEasy;
        }
        else if (_gameDifficulty == GameDifficulty.Normal)
        {
            return publicData.unlockNormal;
        }
        else if (_gameDifficulty == GameDifficulty.Hard)
        {
            return publicData.unlockHard;
        }
        else if (_gameDifficulty == GameDifficulty.Hell)
        {
            return publicData.unlockHell;
        }
        else if (_gameDifficulty == GameDifficulty.Inferno)
        {
            return publicData.unlockInferno;
        }
        // Difficulty values outside the five handled ones read as locked.
        return false;
    }

    /// <summary>
    /// Adds the name once and rebuilds the stored string from the whole list. With the list a and
    /// b, adding c stores "a|b|c".
    /// </summary>
    public void PlayCharacter(string _indexName)
    {
        if (!HasPlayedIndexName(_indexName))
        {
            playedCharacterIndexNameList.Add(_indexName);
            publicData.playedCharacterIndexNames = string.Empty;
            for (int i = 0; i < playedCharacterIndexNameList.Count; i++)
            {
                if (i != 0)
                {
                    publicData.playedCharacterIndexNames += delimiterChar;
                }
                publicData.playedCharacterIndexNames += playedCharacterIndexNameList[i];
            }
            ObscuredPrefs.SetString("playedCharacterIndexNames", publicData.playedCharacterIndexNames);
        }
    }

    /// <summary>
    /// Linear search of the played list. When the list is empty, it fills it with the first
    /// character of GameManager's list and still returns false for this call.
    /// </summary>
    public bool HasPlayedIndexName(string _indexName)
    {
        if (playedCharacterIndexNameList.Count > 0)
        {
            for (int i = 0; i < playedCharacterIndexNameList.Count; i++)
            {
                if (_indexName == playedCharacterIndexNameList[i])
                {
                    return true;
                }
            }
        }
        else
        {
            playedCharacterIndexNameList.Clear();
            playedCharacterIndexNameList.Add(GameManager.instance.GetCharacterList()[0].GetIndexName());
        }
        return false;
    }

    public void SetAdGiftOpenTimeNow()
    {
        // The remaining-time methods measure from this value, in the units
        // Utility.ConvertToUnixTimestamp returns.
        publicData.adGiftOpenUtcTime = Utility.ConvertToUnixTimestamp(System.DateTime.UtcNow);
        ObscuredPrefs.SetDouble("adGiftOpenUtcTime", publicData.adGiftOpenUtcTime);
    }

    /// <summary>
    /// Interval minus the time since the last open, clamped to 0..interval. With 300 and an open
    /// 120 earlier the result is 180. A stamp of 0 clamps to 0, and a clock set back before the
    /// stamp clamps to the full 300.
    /// </summary>
    public float GetAdGiftOpenRemainingTime()
    {
        return Mathf.Clamp(adGiftIntervalTime - (float)(Utility.ConvertToUnixTimestamp(System.DateTime.UtcNow) - publicData.adGiftOpenUtcTime), 0, adGiftIntervalTime);
    }

    /// <summary>
    /// True only once the countdown has reached zero.
    /// </summary>
    public bool HasAdGiftOpenChance()
    {
        if (GetAdGiftOpenRemainingTime() > 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// The timestamp is saved before the delayed reward, so the cooldown starts even if the
    /// coroutine is later stopped by StopAllCoroutines.
    /// </summary>
    public void OpenAdGift()
    {
        SetAdGiftOpenTimeNow();
        StopAllCoroutines();
        StartCoroutine(OpenAdGiftDelay());
    }

    IEnumerator OpenAdGiftDelay()
    {
        yield return new WaitForSeconds(0.4f);
        // Random.Range with float bounds can return 100.1 itself. With the default threshold of 5,
        // a roll of 4.99 gives gold keys and 5.0 gives coins.
        float prob = Random.Range(0, 100.1f);
        if (prob < defaultAdGiftGoldKeyProb)
        {
            AddGoldKey(adGiftGoldKeyNum);
            UIGiftManager.instance.SetGiftGoldKeyAnimation(1);
        }
        else
        {
            // Integer Random.Range excludes its upper bound, hence the + 1 that makes y reachable.
            // Bounds 200 and 200 call Range(200, 201), which can only return 200.
            var _coin = Random.Range((int)adGiftCoinNumMinMax.x, (int)adGiftCoinNumMinMax.y + 1);
            AddCoin(_coin);
            UIGiftManager.instance.SetGiftCoinAnimation(_coin);
        }
    }

    public void SetFreeGiftOpenTimeNow()
    {
        publicData.freeGiftOpenUtcTime = Utility.ConvertToUnixTimestamp(System.DateTime.UtcNow);
        ObscuredPrefs.SetDouble("freeGiftOpenUtcTime", publicData.freeGiftOpenUtcTime);
    }

    public float GetFreeGiftOpenRemainingTime()
    {
        return Mathf.Clamp(freeGiftIntervalTime - (float)(Utility.ConvertToUnixTimestamp(System.DateTime.UtcNow) - publicData.freeGiftOpenUtcTime), 0, freeGiftIntervalTime);
    }

    public bool HasFreeGiftOpenChance()
    {
        if (GetFreeGiftOpenRemainingTime() > 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Unlike the ad gift, there is no wait, and the timestamp is saved after the reward.
    /// </summary>
    public void OpenFreeGift()
    {
        float prob = Random.Range(0, 100.1f);
        if (prob < defaultFreeGiftGoldKeyProb)
        {
            AddGoldKey(freeGiftGoldKeyNum);
            UIGiftManager.instance.SetGiftGoldKeyAnimation(1);
        }
        else
        {
            var _coin = Random.Range((int)freeGiftCoinNumMinMax.x, (int)freeGiftCoinNumMinMax.y + 1);
            AddCoin(_coin);
            UIGiftManager.instance.SetGiftCoinAnimation(_coin);
        }
        SetFreeGiftOpenTimeNow();
    }

    /// <summary>
    /// Uses the same roll-and-reward scheme as the free gift but saves no timestamp, so this class
    /// keeps no cooldown for it.
    /// </summary>
    public void OpenPlayTimeGift()
    {
        float prob = Random.Range(0, 100.1f);
        if (prob < defaultPlayTimeGiftGoldKeyProb)
        {
            AddGoldKey(playTimeGiftGoldKeyNum);
            UIGiftManager.instance.SetGiftGoldKeyAnimation(1);
        }
        else
        {
            var _coin = Random.Range((int)playTimeGiftCoinNumMinMax.x, (int)playTimeGiftCoinNumMinMax.y + 1);
            AddCoin(_coin);
            UIGiftManager.instance.SetGiftCoinAnimation(_coin);
        }
    }

    public void SetLocalUpdatePopupTimeNow()
    {
        // Restarts the update prompt countdown. CharSelect calls it before showing the prompt, and
        // LoadDataLocal calls it when no stamp exists.
        publicData.showLocalUpdatePopupUtcTime = Utility.ConvertToUnixTimestamp(System.DateTime.UtcNow);
        ObscuredPrefs.SetDouble("showLocalUpdatePopupUtcTime", publicData.showLocalUpdatePopupUtcTime);
    }

    public float GetLocalUpdatePopupRemainingTime()
    {
        // Same clamped countdown as the gift timers. CharSelect shows the prompt when this reaches
        // 0.
        return Mathf.Clamp(localUpdatePopupIntervalTime - (float)(Utility.ConvertToUnixTimestamp(System.DateTime.UtcNow) - publicData.showLocalUpdatePopupUtcTime), 0, localUpdatePopupIntervalTime);
    }

    /// <summary>
    /// Also records the character as played, through PlayCharacter.
    /// </summary>
    public void SetDataPlayCharacterIndexName(string _indexName)
    {
        currentPlayData.playCharacterIndexName = _indexName;
        PlayCharacter(_indexName);
    }

    public void SetDataDifficulty(GameDifficulty _difficulty)
    {
        currentPlayData.difficulty = (int)_difficulty;
    }

    public void SetDataLevel(int _level)
    {
        currentPlayData.level = _level;
    }

    public void SetDataDisplayLevel(int _displayLevel)
    {
        currentPlayData.displayLevel = _displayLevel;
    }

    /// <summary>
    /// Reads the best record for the difficulty, not the run in progress. Unknown values give 0.
    /// </summary>
    public int GetDisplayLevel(GameDifficulty _gameDifficulty)
    {
        var displayLevel = 0;
        switch (_gameDifficulty)
        {
            case GameDifficulty.Easy:
                displayLevel = topPlayDataEasy.displayLevel;
                break;
            case GameDifficulty.Normal:
                displayLevel = topPlayDataNormal.displayLevel;
                break;
            case GameDifficulty.Hard:
                displayLevel = topPlayDataHard.displayLevel;
                break;
            case GameDifficulty.Hell:
                displayLevel = topPlayDataHell.displayLevel;
                break;
            case GameDifficulty.Inferno:
                displayLevel = topPlayDataInferno.displayLevel;
                break;
            default:
                displayLevel = 0;
                break;
        }
        return displayLevel;
    }

    public int GetDataPlayScore()
    {
        return currentPlayData.playScore;
    }

    /// <summary>
    /// Counts only in Playing. The score is added to the run, forwarded to MissionManager with the
    /// current difficulty, and the score display bounces.
    /// </summary>
    public void AddDataPlayScore(int _score)
    {
        if (gameState == Assets.Scripts.GameState.Playing)
        {
            currentPlayData.playScore += _score;
            MissionManager.instance.AddMissionScore(_score, GameManager.instance.GetGameDifficulty());
            UIPlayGameDataDisplay.instance.ScoreBounce();
        }
    }

    public float GetDataPlayTime()
    {
        return currentPlayData.playTime;
    }

    /// <summary>
    /// This counter and the ones below count only in Playing. Pickups or kills during training, at
    /// the continue prompt or after game over leave the run unchanged.
    /// </summary>
    public void AddDataBlockingCount(int _count = 1)
    {
        if (gameState == Assets.Scripts.GameState.Playing)
        {
            currentPlayData.blockingCount += _count;
        }
    }

    public void AddDataUseSkillCount(int _count = 1)
    {
        if (gameState == Assets.Scripts.GameState.Playing)
        {
            currentPlayData.useSkillCount += _count;
        }
    }

    public void AddDataKillEnemyCount(int _count = 1)
    {
        if (gameState == Assets.Scripts.GameState.Playing)
        {
            currentPlayData.killEnemyCount += _count;
        }
    }

    public void AddDataKillBossCount(int _count = 1)
    {
        if (gameState == Assets.Scripts.GameState.Playing)
        {
            currentPlayData.killBossCount += _count;
        }
    }

    public void AddDataPickCoinCount(int _count = 1)
    {
        if (gameState == Assets.Scripts.GameState.Playing)
        {
            currentPlayData.pickCoinCount += _count;
        }
    }

    /// <summary>
    /// SetAdditionalRewards reads this to size its coin reward.
    /// </summary>
    public int GetDataPickCoinCount()
    {
        return currentPlayData.pickCoinCount;
    }

    public void AddDataPickGoldKeyCount(int _count = 1)
    {
        if (gameState == Assets.Scripts.GameState.Playing)
        {
            currentPlayData.pickGoldKeyCount += _count;
        }
    }

    /// <summary>
    /// SetAdditionalRewards reads this to size its gold key reward.
    /// </summary>
    public int GetDataPickGoldKeyCount()
    {
        return currentPlayData.pickGoldKeyCount;
    }

    public void AddDataPickSkillPointCount(int _count = 1)
    {
        if (gameState == Assets.Scripts.GameState.Playing)
        {
            currentPlayData.pickSkillPointCount += _count;
        }
    }

    /// <summary>
    /// Recomputes first, so the value follows the latest playScore.
    /// </summary>
    public int GetTotalScore()
    {
        currentPlayData.TotalScoreCalculation();
        return currentPlayData.totalScore;
    }

    public int GetTopTotalScore(GameDifficulty _gameDifficulty)
    {
        if (_gameDifficulty == GameDifficulty.Easy)
        {
            return topPlayDataEasy.totalScore;
        }
        else if (_gameDifficulty == GameDifficulty.Normal)
        {
            return topPlayDataNormal.totalScore;
        }
        else if (_gameDifficulty == GameDifficulty.Hard)
        {
            return topPlayDataHard.totalScore;
        }
        else if (_gameDifficulty == GameDifficulty.Hell)
        {
            return topPlayDataHell.totalScore;
        }
        else if (_gameDifficulty == GameDifficulty.Inferno)
        {
            return topPlayDataInferno.totalScore;
        }
        else
        {
            // Difficulty values outside the five handled ones give 0.
            return 0;
        }
    }

    /// <summary>
    /// A balance equal to the cost is enough: with a cost of 1000, 1000 coins can open and 999
    /// cannot.
    /// </summary>
    public bool HasPrizeOpenChance()
    {
        if (publicData.coin >= numOfCoinToNormalPrize)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Draws a character for coins. A roll picks the class pool, eligible characters are gathered,
    /// one is chosen at random, coins are taken, the draw is shown and the character is unlocked.
    /// The open counter then rises.
    /// </summary>
    public void OpenPrize()
    {
        if (HasPrizeOpenChance())
        {
            var prob = Random.Range(0, 100.1f); // 확률 15% Unique, 85% Normal
            var characters = GameManager.instance.GetCharacterList();
            var getPlayers = new Player[0];
            var candidatePlayers = new List<Player>();
            if (prob <= 15f)
            {
                for (int i = 0; i < characters.Length; i++)
                {
                    // Only characters whose purchase condition is PrizeAndInAppPurchase can enter
                    // a pool.
                    if (characters[i].GetHeroClass() == HeroClass.Unique && characters[i].GetPurchaseCondition() == PurchaseCondition.PrizeAndInAppPurchase)
                    {
                        // During the first two coin prize opens, only characters the player does
                        // not own qualify. From the third open on, owned characters qualify too
                        // and can be drawn again.
                        if (publicData.normalPrizeOpenCount < 2)
                        {
                            if (!HasUnlockIndexName(characters[i].GetIndexName()))
                            {
                                candidatePlayers.Add(characters[i]);
                            }
                        }
                        else
                        {
                            candidatePlayers.Add(characters[i]);
                        }
                    }
                }
                if (candidatePlayers.Count == 0) // fail safe 보유한 캐릭터가 없거나, 이미 전부 획득한 경우
                {
                    // Refills the pool with the whole class regardless of ownership, so a player
                    // who owns every candidate still gets a draw.
                    for (int i = 0; i < characters.Length; i++)
                    {
                        if (characters[i].GetHeroClass() == HeroClass.Unique && characters[i].GetPurchaseCondition() == PurchaseCondition.PrizeAndInAppPurchase)
                        {
                            candidatePlayers.Add(characters[i]);
                        }
                    }
                }
                getPlayers = candidatePlayers.ToArray();
            }
            else
            {
                for (int i = 0; i < characters.Length; i++)
                {
                    if (characters[i].GetHeroClass() == HeroClass.Normal && characters[i].GetPurchaseCondition() == PurchaseCondition.PrizeAndInAppPurchase)
                    {
                        if (publicData.normalPrizeOpenCount < 2)
                        {
                            if (!HasUnlockIndexName(characters[i].GetIndexName()))
                            {
                                candidatePlayers.Add(characters[i]);
                            }
                        }
                        else
                        {
                            candidatePlayers.Add(characters[i]);
                        }
                    }
                }
                if (candidatePlayers.Count == 0) // fail safe 보유한 캐릭터가 없거나, 이미 전부 획득한 경우
                {
                    for (int i = 0; i < characters.Length; i++)
                    {
                        if (characters[i].GetHeroClass() == HeroClass.Normal && characters[i].GetPurchaseCondition() == PurchaseCondition.PrizeAndInAppPurchase)
                        {
                            candidatePlayers.Add(characters[i]);
                        }
                    }
                }
                getPlayers = candidatePlayers.ToArray();
            }
            // Integer Random.Range excludes its upper bound, so any index from 0 to Length - 1 can
            // be chosen.
            var candidatePlayer = getPlayers[Random.Range(0, getPlayers.Length)];
            if (candidatePlayer != null)
            {
                RemoveCoin(numOfCoinToNormalPrize);
                // Ownership is read before UnlockToCharacter runs, so the animation and the repeat
                // counter see whether this draw is new. Read after the unlock, every draw would
                // look owned.
                UIGiftManager.instance.SetPrizeAnimation(false, candidatePlayer, !HasUnlockIndexName(candidatePlayer.GetIndexName()), failCoinCountNormalPrize);
                if (HasUnlockIndexName(candidatePlayer.GetIndexName()))
                {
                    // Counts repeats in a row: after two repeats it is 2, and the next new
                    // character sets it back to 0.
                    publicData.normalPrizeSameCharGetCount++;
                    ObscuredPrefs.SetInt("normalPrizeSameCharGetCount", publicData.normalPrizeSameCharGetCount);
                }
                else
                {
                    publicData.normalPrizeSameCharGetCount = 0;
                    ObscuredPrefs.SetInt("normalPrizeSameCharGetCount", publicData.normalPrizeSameCharGetCount);
                }
                UnlockToCharacter(candidatePlayer.GetIndexName());
            }
            // Rises on every open that passed the balance check, and drives the first-two-opens
            // rule above.
            publicData.normalPrizeOpenCount++;
            ObscuredPrefs.SetInt("normalPrizeOpenCount", publicData.normalPrizeOpenCount);
        }
        else
        {
            PopupManager.instance.ShowNoticeNotEnoughtCoin(true);
        }
    }

    public bool HasSpecialPrizeOpenChance()
    {
        if (publicData.goldKey >= numOfGoldKeyToSpecialPrize)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same flow as OpenPrize, with gold keys as the cost, Legend and Unique pools, and its own
    /// open and repeat counters.
    /// </summary>
    public void OpenSpecialPrize()
    {
        if (HasSpecialPrizeOpenChance())
        {
            var prob = Random.Range(0, 100.1f); // 확률 8% Legend, 92% Unique
            var characters = GameManager.instance.GetCharacterList();
            var getPlayers = new Player[0];
            var candidatePlayers = new List<Player>();
            if (prob <= 8f)
            {
                for (int i = 0; i < characters.Length; i++)
                {
                    if (characters[i].GetHeroClass() == HeroClass.Legend && characters[i].GetPurchaseCondition() == PurchaseCondition.PrizeAndInAppPurchase)
                    {
                        // Reads specialPrizeOpenCount, so the first two gold key opens avoid owned
                        // characters regardless of how many coin prizes were opened.
                        if (publicData.specialPrizeOpenCount < 2)
                        {
                            if (!HasUnlockIndexName(characters[i].GetIndexName()))
                            {
                                candidatePlayers.Add(characters[i]);
                            }
                        }
                        else
                        {
                            candidatePlayers.Add(characters[i]);
                        }
                    }
                }
                if (candidatePlayers.Count == 0) // fail safe 보유한 캐릭터가 없거나, 이미 전부 획득한 경우
                {
                    for (int i = 0; i < characters.Length; i++)
                    {
                        if (characters[i].GetHeroClass() == HeroClass.Legend && characters[i].GetPurchaseCondition() == PurchaseCondition.PrizeAndInAppPurchase)
                        {
                            candidatePlayers.Add(characters[i]);
                        }
                    }
                }
                getPlayers = candidatePlayers.ToArray();
            }
            else
            {
                for (int i = 0; i < characters.Length; i++)
                {
                    if (characters[i].GetHeroClass() == HeroClass.Unique && characters[i].GetPurchaseCondition() == PurchaseCondition.PrizeAndInAppPurchase)
                    {
                        if (publicData.specialPrizeOpenCount < 2)
                        {
                            if (!HasUnlockIndexName(characters[i].GetIndexName()))
                            {
                                candidatePlayers.Add(characters[i]);
                            }
                        }
                        else
                        {
                            candidatePlayers.Add(characters[i]);
                        }
                    }
                }
                if (candidatePlayers.Count == 0) // fail safe 보유한 캐릭터가 없거나, 이미 전부 획득한 경우
                {
                    for (int i = 0; i < characters.Length; i++)
                    {
                        if (characters[i].GetHeroClass() == HeroClass.Unique && characters[i].GetPurchaseCondition() == PurchaseCondition.PrizeAndInAppPurchase)
                        {
                            candidatePlayers.Add(characters[i]);
                        }
                    }
                }
                getPlayers = candidatePlayers.ToArray();
            }
            var candidatePlayer = getPlayers[Random.Range(0, getPlayers.Length)];
            if (candidatePlayer != null)
            {
                // RemoveGoldKey also adds to usedGoldKey and is ignored in training.
                RemoveGoldKey(numOfGoldKeyToSpecialPrize);
                UIGiftManager.instance.SetPrizeAnimation(true, candidatePlayer, !HasUnlockIndexName(candidatePlayer.GetIndexName()), failCoinCountSpecialPrize);
                if (HasUnlockIndexName(candidatePlayer.GetIndexName()))
                {
                    publicData.specialPrizeSameCharGetCount++;
                    ObscuredPrefs.SetInt("specialPrizeSameCharGetCount", publicData.specialPrizeSameCharGetCount);
                }
                else
                {
                    publicData.specialPrizeSameCharGetCount = 0;
                    ObscuredPrefs.SetInt("specialPrizeSameCharGetCount", publicData.specialPrizeSameCharGetCount);
                }
                UnlockToCharacter(candidatePlayer.GetIndexName());
            }
            publicData.specialPrizeOpenCount++;
            ObscuredPrefs.SetInt("specialPrizeOpenCount", publicData.specialPrizeOpenCount);
        }
        else
        {
            PopupManager.instance.ShowNoticeNotEnoughtKey(true);
        }
    }

    /// <summary>
    /// Adds the name once, rebuilds and saves the joined string, and schedules the new character
    /// popup. A repeated name only prints a message. The play button group is refreshed in both
    /// cases.
    /// </summary>
    public void UnlockToCharacter(string _indexName)
    {
        if (!HasUnlockIndexName(_indexName))
        {
            unlockCharacterIndexNameList.Add(_indexName);
            publicData.retentiveCharacterIndexNames = string.Empty;
            for (int i = 0; i < unlockCharacterIndexNameList.Count; i++)
            {
                if (i != 0)
                {
                    publicData.retentiveCharacterIndexNames += delimiterChar;
                }
                publicData.retentiveCharacterIndexNames += unlockCharacterIndexNameList[i];
            }
            ObscuredPrefs.SetString("retentiveCharacterIndexNames", publicData.retentiveCharacterIndexNames);
            // CancelInvoke drops any popup still pending from an earlier unlock. Unlocks within 5
            // seconds of each other therefore produce a single popup, 5 seconds after the last
            // one.
            CancelInvoke();
            Invoke("UnlockNewCharacterPopupDelay", 5f);
        }
        else
        {
            print("===== already unlocked character =====");
        }
        GameManager.instance.CheckSelectCharacterPlayBtnGroup();
    }

    void UnlockNewCharacterPopupDelay()
    {
        PopupManager.instance.AddPopupListUnlockNewCharacter(true);
    }

    /// <summary>
    /// Linear search of the unlocked list. When the list is empty, it fills it with the first
    /// character of GameManager's list and still returns false for this call.
    /// </summary>
    public bool HasUnlockIndexName(string _indexName)
    {
        if (unlockCharacterIndexNameList.Count > 0)
        {
            for (int i = 0; i < unlockCharacterIndexNameList.Count; i++)
            {
                if (_indexName == unlockCharacterIndexNameList[i])
                {
                    return true;
                }
            }
        }
        else
        {
            unlockCharacterIndexNameList.Clear();
            unlockCharacterIndexNameList.Add(GameManager.instance.GetCharacterList()[0].GetIndexName());
        }
        return false;
    }

    /// <summary>
    /// Points count only in PVPPlaying. Any team other than PlayerTeam1 is credited to team two.
    /// </summary>
    public void AddDataPvpScore(int _score, Assets.Scripts.PlayerTeam _playerTeam)
    {
        if (gameState == Assets.Scripts.GameState.PVPPlaying)
        {
            if(_playerTeam == PlayerTeam.PlayerTeam1)
            {
                pvpData.teamScore1 += _score;
            }
            else
            {
                pvpData.teamScore2 += _score;
            }
        }
    }

    /// <summary>
    /// Any team other than PlayerTeam1 reads the team two score.
    /// </summary>
    public int GetPvpScore(Assets.Scripts.PlayerTeam _playerTeam)
    {
        if (_playerTeam == PlayerTeam.PlayerTeam1)
        {
            return pvpData.teamScore1;
        }
        else
        {
            return pvpData.teamScore2;
        }
    }
}
