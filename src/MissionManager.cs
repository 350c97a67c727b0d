/*
 * Tracks five difficulties, recording for each whether it was cleared, whether its one-time clear
 * reward was paid, a capped mission score, and when that score was last paid out. Every value is
 * mirrored into ObscuredPrefs under a key named after its MissionData field. Start subscribes to
 * the character-select and game-over events and loads the saved values before setting isReady. A
 * game over runs MissionCheck after a delay; it marks the current difficulty cleared and unlocks
 * the next one once the display level passes 5, then schedules LevelClearRewardCheck to pay any
 * unpaid clear rewards. Separately, AddMissionScore fills a score toward its cap, and a Recive
 * method pays coins once the cap is reached and the cooldown since the last payout has run out.
 */
using System;
using UnityEngine;

using Assets.Scripts;

/// <summary>
/// Awake overwrites the static instance unconditionally, so if more than one of these exists, the
/// last one to wake is the one others reach.
/// </summary>
public class MissionManager : MonoBehaviour
{
    public static MissionManager instance = null;
    /// <summary>
    /// Becomes true only after Start has loaded the saved data, and nothing here sets it back to
    /// false.
    /// </summary>
    public static bool isReady = false;
    /// <summary>
    /// These are per-difficulty UI receivers refreshed after a payout. Each must be assigned in the
    /// inspector, because the matching Recive method calls CheckMode on it without a null check.
    /// </summary>
    [SerializeField]
    private MissionScoreRecive easyMissonScoreRecive = null;

    [SerializeField]
    private MissionScoreRecive normalMissonScoreRecive = null;

    [SerializeField]
    private MissionScoreRecive hardMissonScoreRecive = null;

    [SerializeField]
    private MissionScoreRecive hellMissonScoreRecive = null;

    [SerializeField]
    private MissionScoreRecive infernoMissonScoreRecive = null;

    /// <summary>
    /// These are the score caps per difficulty. AddMissionScore clamps into 0..cap, so a score can
    /// reach its cap but never pass it, and the payout test of reaching the cap is met exactly at
    /// the cap.
    /// </summary>
    private int missionTotalScoreEasy = 2000;
    private int missionTotalScoreNormal = 4000;
    private int missionTotalScoreHard = 8000;
    private int missionTotalScoreHell = 16000;
    private int missionTotalScoreInferno = 30000;
    /// <summary>
    /// Cooldown between payouts, compared in GetNextMissionRemainingTime against the difference of
    /// two ConvertToUnixTimestamp values.
    /// </summary>
    private float missionScoreResetIntervalTime = 43200f;   // 12hour // 43200

    /// <summary>
    /// In-memory copy of the saved state. Every setter below writes a field and its matching pref
    /// together, so the two stay in step.
    /// </summary>
    private MissionData missionData = new MissionData();

    /// <summary>
    /// Holds four kinds of value with one field per difficulty for each, twenty fields in all.
    /// Their names double as the pref keys used in LoadDataLocal and the setters.
    /// </summary>
    public class MissionData
    {
        public bool levelClearEasy;
        public bool levelClearNormal;
        public bool levelClearHard;
        public bool levelClearHell;
        public bool levelClearInferno;

        public bool levelClearEasyReward;
        public bool levelClearNormalReward;
        public bool levelClearHardReward;
        public bool levelClearHellReward;
        public bool levelClearInfernoReward;

        public int missionScoreEasy;
        public int missionScoreNormal;
        public int missionScoreHard;
        public int missionScoreHell;
        public int missionScoreInferno;

        public double missionScoreEasyReciveUtcTime;
        public double missionScoreNormalReciveUtcTime;
        public double missionScoreHardReciveUtcTime;
        public double missionScoreHellReciveUtcTime;
        public double missionScoreInfernoReciveUtcTime;


        /// <summary>
        /// Returns every field to false or 0. ResetDataLocal calls this before reloading so stale
        /// in-memory values don't survive the wipe.
        /// </summary>
        public void Reset()
        {
            this.levelClearEasy = false;
            this.levelClearNormal = false;
            this.levelClearHard = false;
            this.levelClearHell = false;
            this.levelClearInferno = false;


            this.levelClearEasyReward = false;
            this.levelClearNormalReward = false;
            this.levelClearHardReward = false;
            this.levelClearHellReward = false;
            this.levelClearInfernoReward = false;

            this.missionScoreEasy = 0;
            this.missionScoreNormal = 0;
            this.missionScoreHard = 0;
            this.missionScoreHell = 0;
            this.missionScoreInferno = 0;

            this.missionScoreEasyReciveUtcTime = 0;
            this.missionScoreNormalReciveUtcTime = 0;
            this.missionScoreHardReciveUtcTime = 0;
            this.missionScoreHellReciveUtcTime = 0;
            this.missionScoreInfernoReciveUtcTime = 0;
        }
    }

    void Awake()
    {
        // Set in Awake so other objects can reach the manager early, though saved data is not
        // loaded until this object's Start runs.
        instance = this;
    }

    void Start()
    {
        // Removed again in OnDestroy; without that, the static events would keep calling a
        // destroyed object.
        GameEventManager.CharSelect += this.CharSelect;
        GameEventManager.GameOver += this.GameOver;


        // Loading happens before isReady flips, so any code that waits on isReady sees the saved
        // values rather than defaults.
        LoadDataLocal();

        isReady = true;
    }

    void OnDestroy()
    {
        GameEventManager.CharSelect -= this.CharSelect;
        GameEventManager.GameOver -= this.GameOver;
    }


    #region Event

    void CharSelect()
    {
        // Runs the check with no delay, using whatever difficulty and display level GameManager
        // reports at that moment.
        MissionCheck();
    }

    void GameOver()
    {
        // 게임 종료 시 일부 팝업이 잠시 후에 켜지고 순위 체크를 디레이해야 하므로..
        CancelInvoke();
        // CancelInvoke drops any pending MissionCheck or LevelClearRewardCheck, so back-to-back
        // game overs give a single check. The reward check then follows two seconds after this
        // one, about three seconds after the game over.
        Invoke("MissionCheck", 1f);
    }

    #endregion

    public void ResetDataLocal()
    {
        // DeleteAll wipes every key stored through ObscuredPrefs, not only the mission keys.
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.DeleteAll();
        this.missionData.Reset();
        // Reloading after the wipe reads each missing key back as its default, false or 0.
        LoadDataLocal();
    }

    private void LoadDataLocal()
    {
        // Keys match the MissionData field names and the keys used by the setters. Changing a key
        // in only one place would orphan the saved value.
        this.missionData.levelClearEasy = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool("levelClearEasy");
        this.missionData.levelClearNormal = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool("levelClearNormal");
        this.missionData.levelClearHard = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool("levelClearHard");
        this.missionData.levelClearHell = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool("levelClearHell");
        this.missionData.levelClearInferno = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool("levelClearInferno");

        this.missionData.levelClearEasyReward = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool("levelClearEasyReward");
        this.missionData.levelClearNormalReward = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool("levelClearNormalReward");
        this.missionData.levelClearHardReward = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool("levelClearHardReward");
        this.missionData.levelClearHellReward = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool("levelClearHellReward");
        this.missionData.levelClearInfernoReward = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool("levelClearInfernoReward");

        this.missionData.missionScoreEasy = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("missionScoreEasy");
        this.missionData.missionScoreNormal = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("missionScoreNormal");
        this.missionData.missionScoreHard = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("missionScoreHard");
        this.missionData.missionScoreHell = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("missionScoreHell");
        this.missionData.missionScoreInferno = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("missionScoreInferno");


        this.missionData.missionScoreEasyReciveUtcTime = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetDouble("missionScoreEasyReciveUtcTime");
        this.missionData.missionScoreNormalReciveUtcTime = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetDouble("missionScoreNormalReciveUtcTime");
        this.missionData.missionScoreHardReciveUtcTime = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetDouble("missionScoreHardReciveUtcTime");
        this.missionData.missionScoreHellReciveUtcTime = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetDouble("missionScoreHellReciveUtcTime");
        this.missionData.missionScoreInfernoReciveUtcTime = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetDouble("missionScoreInfernoReciveUtcTime");
    }

    /// <summary>
    /// Only the difficulty currently being played is examined. Passing display level 5 on it sets
    /// and saves its clear flag and unlocks the next difficulty; Inferno has no next difficulty to
    /// unlock. Example: playing Hard and reaching level 6 marks Hard cleared and unlocks Hell,
    /// while reaching only level 5 changes nothing.
    /// </summary>
    public void MissionCheck()
    {
        if (GameManager.instance.GetGameDifficulty() == GameDifficulty.Easy)
        {
            if (GameManager.instance.GetDisplayLevel() > 5)
            {
                this.missionData.levelClearEasy = true;
                CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("levelClearEasy", true);

                DataManager.instance.UnlockDifficultyLevel(GameDifficulty.Normal);
            }
        }
        else if (GameManager.instance.GetGameDifficulty() == GameDifficulty.Normal)
        {
            if (GameManager.instance.GetDisplayLevel() > 5)
            {
                this.missionData.levelClearNormal = true;
                CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("levelClearNormal", true);

                DataManager.instance.UnlockDifficultyLevel(GameDifficulty.Hard);
            }
        }
        else if (GameManager.instance.GetGameDifficulty() == GameDifficulty.Hard)
        {
            if (GameManager.instance.GetDisplayLevel() > 5)
            {
                this.missionData.levelClearHard = true;
                CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("levelClearHard", true);

                DataManager.instance.UnlockDifficultyLevel(GameDifficulty.Hell);
            }
        }
        else if (GameManager.instance.GetGameDifficulty() == GameDifficulty.Hell)
        {
            if (GameManager.instance.GetDisplayLevel() > 5)
            {
                this.missionData.levelClearHell = true;
                CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("levelClearHell", true);

                DataManager.instance.UnlockDifficultyLevel(GameDifficulty.Inferno);
            }
        }
        else if (GameManager.instance.GetGameDifficulty() == GameDifficulty.Inferno)
        {
            if (GameManager.instance.GetDisplayLevel() > 5)
            {
                this.missionData.levelClearInferno = true;
                CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("levelClearInferno", true);
            }
        }

        // Clears every pending Invoke on this component before scheduling, so several calls within
        // two seconds lead to a single reward check.
        CancelInvoke();
        Invoke("LevelClearRewardCheck", 2f);

    }

    /// <summary>
    /// Pays each clear reward not yet paid, from Easy to Inferno, summing coins and gold keys and
    /// building one colored label per paid difficulty. Every branch also needs the current display
    /// level to exceed 5, so even clears saved in an earlier session are paid only during a run
    /// past level 5. Each reward flag is set and saved before anything is granted, so a clear is
    /// paid at most once. Example: Easy and Normal cleared but unpaid give 1500 coins, 0 keys, and
    /// two labels.
    /// </summary>
    private void LevelClearRewardCheck()
    {
        int totalCoinReward = 0; int totalGoldKeyReward = 0;
        string text = string.Empty;

        if (this.missionData.levelClearEasy && !this.missionData.levelClearEasyReward && GameManager.instance.GetDisplayLevel() > 5)    // 보상 기본 난이도 완료
        {
            this.missionData.levelClearEasyReward = true;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("levelClearEasyReward", true);

            totalCoinReward += 500;
            text += "<color=" + GameManager.instance.GetGameDifficultyColor(GameDifficulty.Easy).ToRGBHex() + ">" + LanguageManager.instance.GetLanguage("diff0006") + "</color>";
        }
        if (this.missionData.levelClearNormal && !this.missionData.levelClearNormalReward && GameManager.instance.GetDisplayLevel() > 5)    // 보상 평범한 난이도 완료
        {
            this.missionData.levelClearNormalReward = true;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("levelClearNormalReward", true);

            totalCoinReward += 1000;
            // The space separator goes only between labels and never before the first one.
            if (text != string.Empty)
            {
                text += " ";
            }
            text += "<color=" + GameManager.instance.GetGameDifficultyColor(GameDifficulty.Normal).ToRGBHex() + ">" + LanguageManager.instance.GetLanguage("diff0007") + "</color>";
        }
        if (this.missionData.levelClearHard && !this.missionData.levelClearHardReward && GameManager.instance.GetDisplayLevel() > 5)    // 보상 힘든 난이도 완료 
        {
            this.missionData.levelClearHardReward = true;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("levelClearHardReward", true);

            totalCoinReward += 1500;
            if (text != string.Empty)
            {
                text += " ";
            }
            text += "<color=" + GameManager.instance.GetGameDifficultyColor(GameDifficulty.Hard).ToRGBHex() + ">" + LanguageManager.instance.GetLanguage("diff0008") + "</color>";
        }
        if (this.missionData.levelClearHell && !this.missionData.levelClearHellReward && GameManager.instance.GetDisplayLevel() > 5)    // 보상 지옥 난이도 완료 
        {
            this.missionData.levelClearHellReward = true;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("levelClearHellReward", true);

            totalCoinReward += 2000;
            // Hell is the first tier that also grants a gold key; Inferno grants two.
            totalGoldKeyReward += 1;
            if (text != string.Empty)
            {
                text += " ";
            }
            text += "<color=" + GameManager.instance.GetGameDifficultyColor(GameDifficulty.Hell).ToRGBHex() + ">" + LanguageManager.instance.GetLanguage("diff0009") + "</color>";
        }
        if (this.missionData.levelClearInferno && !this.missionData.levelClearInfernoReward && GameManager.instance.GetDisplayLevel() > 5)    // 보상 극악 난이도 완료
        {
            this.missionData.levelClearInfernoReward = true;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("levelClearInfernoReward", true);

            totalCoinReward += 3000;
            totalGoldKeyReward += 2;
            if (text != string.Empty)
            {
                text += " ";
            }
            text += "<color=" + GameManager.instance.GetGameDifficultyColor(GameDifficulty.Inferno).ToRGBHex() + ">" + LanguageManager.instance.GetLanguage("diff0010") + "</color>";
        }

        // Nothing is shown or granted when no branch fired, which is the usual case once every
        // cleared difficulty has been paid.
        if (totalCoinReward > 0 || totalGoldKeyReward > 0)
        {
            // The localized pop0033 line goes on its own line under the difficulty labels.
            text = text + "\n" + LanguageManager.instance.GetLanguage("pop0033");


            // The gift animation receives both totals even when one of them is zero, while the Add
            // calls below skip zero amounts.
            UIGiftManager.instance.SetGiftAnimation(totalCoinReward, totalGoldKeyReward);
            
            if (totalCoinReward > 0)
            {
                DataManager.instance.AddCoin(totalCoinReward);
            }

            if (totalGoldKeyReward > 0)
            {
                DataManager.instance.AddGoldKey(totalGoldKeyReward);
            }

            PopupManager.instance.ShowGuidePopup(text, true);
        }
    }


    /// <summary>
    /// Sends a score to the adder for its difficulty and ignores an unknown difficulty. Each adder
    /// changes the score only when DataManager reports that difficulty unlocked.
    /// </summary>
    public void AddMissionScore(int _score, GameDifficulty _gd)
    {
        switch (_gd)
        {
            case GameDifficulty.Easy:
                AddMissionScoreEasy(_score);
                break;
            case GameDifficulty.Normal:
                AddMissionScoreNormal(_score);
                break;
            case GameDifficulty.Hard:
                AddMissionScoreHard(_score);
                break;
            case GameDifficulty.Hell:
                AddMissionScoreHell(_score);
                break;
            case GameDifficulty.Inferno:
                AddMissionScoreInferno(_score);
                break;
            default:
                break;
        }
    }

    private void AddMissionScoreEasy(int _score)
    {
        if (DataManager.instance.GetUnlockedDifficultyLevel(GameDifficulty.Easy))
        {
            // Clamped to 0..2000, so 1900 plus 300 becomes 2000 and 100 plus -500 becomes 0; a
            // negative score lowers progress but never below zero.
            this.missionData.missionScoreEasy = Mathf.Clamp(this.missionData.missionScoreEasy + _score, 0, this.missionTotalScoreEasy);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("missionScoreEasy", this.missionData.missionScoreEasy);
        }
    }
    private void AddMissionScoreNormal(int _score)
    {
        if (DataManager.instance.GetUnlockedDifficultyLevel(GameDifficulty.Normal))
        {
            // Same rule with a 4000 cap, so 3900 plus 300 stops at 4000.
            this.missionData.missionScoreNormal = Mathf.Clamp(this.missionData.missionScoreNormal + _score, 0, this.missionTotalScoreNormal);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("missionScoreNormal", this.missionData.missionScoreNormal);
        }
    }
    private void AddMissionScoreHard(int _score)
    {
        if (DataManager.instance.GetUnlockedDifficultyLevel(GameDifficulty.Hard))
        {
            this.missionData.missionScoreHard = Mathf.Clamp(this.missionData.missionScoreHard + _score, 0, this.missionTotalScoreHard);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("missionScoreHard", this.missionData.missionScoreHard);
        }
    }
    private void AddMissionScoreHell(int _score)
    {
        if (DataManager.instance.GetUnlockedDifficultyLevel(GameDifficulty.Hell))
        {
            this.missionData.missionScoreHell = Mathf.Clamp(this.missionData.missionScoreHell + _score, 0, this.missionTotalScoreHell);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("missionScoreHell", this.missionData.missionScoreHell);
        }
    }
    private void AddMissionScoreInferno(int _score)
    {
        if (DataManager.instance.GetUnlockedDifficultyLevel(GameDifficulty.Inferno))
        {
            this.missionData.missionScoreInferno = Mathf.Clamp(this.missionData.missionScoreInferno + _score, 0, this.missionTotalScoreInferno);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("missionScoreInferno", this.missionData.missionScoreInferno);
        }
    }

    /// <summary>
    /// Stamps the payout time that GetNextMissionRemainingTime measures the cooldown from.
    /// </summary>
    private void SetMissionScoreEasyReciveTimeNow()
    {
        this.missionData.missionScoreEasyReciveUtcTime = Utility.ConvertToUnixTimestamp(DateTime.UtcNow);
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetDouble("missionScoreEasyReciveUtcTime", this.missionData.missionScoreEasyReciveUtcTime);
    }
    private void SetMissionScoreNormalReciveTimeNow()
    {
        this.missionData.missionScoreNormalReciveUtcTime = Utility.ConvertToUnixTimestamp(DateTime.UtcNow);
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetDouble("missionScoreNormalReciveUtcTime", this.missionData.missionScoreNormalReciveUtcTime);
    }
    private void SetMissionScoreHardReciveTimeNow()
    {
        this.missionData.missionScoreHardReciveUtcTime = Utility.ConvertToUnixTimestamp(DateTime.UtcNow);
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetDouble("missionScoreHardReciveUtcTime", this.missionData.missionScoreHardReciveUtcTime);
    }
    private void SetMissionScoreHellReciveTimeNow()
    {
        this.missionData.missionScoreHellReciveUtcTime = Utility.ConvertToUnixTimestamp(DateTime.UtcNow);
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetDouble("missionScoreHellReciveUtcTime", this.missionData.missionScoreHellReciveUtcTime);
    }
    private void SetMissionScoreInfernoReciveTimeNow()
    {
        this.missionData.missionScoreInfernoReciveUtcTime = Utility.ConvertToUnixTimestamp(DateTime.UtcNow);
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetDouble("missionScoreInfernoReciveUtcTime", this.missionData.missionScoreInfernoReciveUtcTime);
    }

    /// <summary>
    /// Pays out only when the cooldown has ended and the score is at its cap. It then grants 100
    /// coins, plays the gift animation, zeroes and saves the score, stamps the time, and refreshes
    /// the Easy receiver. Any other call does nothing.
    /// </summary>
    public void ReciveMissonScoreEasy()
    {
        if (GetNextMissionRemainingTime(GameDifficulty.Easy) <= 0f && this.missionData.missionScoreEasy >= this.missionTotalScoreEasy)
        {
            DataManager.instance.AddCoin(100);
            UIGiftManager.instance.SetGiftAnimation(100, 0);

            this.missionData.missionScoreEasy = 0;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("missionScoreEasy", 0);
            SetMissionScoreEasyReciveTimeNow();

            this.easyMissonScoreRecive.CheckMode();
        }
    }

    /// <summary>
    /// Same flow as the Easy version, with a 4000 cap and 200 coins.
    /// </summary>
    public void ReciveMissonScoreNormal()
    {
        if (GetNextMissionRemainingTime(GameDifficulty.Normal) <= 0f && this.missionData.missionScoreNormal >= this.missionTotalScoreNormal)
        {
            DataManager.instance.AddCoin(200);
            UIGiftManager.instance.SetGiftAnimation(200, 0);

            this.missionData.missionScoreNormal = 0;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("missionScoreNormal", 0);
            SetMissionScoreNormalReciveTimeNow();

            this.normalMissonScoreRecive.CheckMode();
        }
    }

    /// <summary>
    /// Same flow, with an 8000 cap and 400 coins.
    /// </summary>
    public void ReciveMissonScoreHard()
    {
        if (GetNextMissionRemainingTime(GameDifficulty.Hard) <= 0f && this.missionData.missionScoreHard >= this.missionTotalScoreHard)
        {
            DataManager.instance.AddCoin(400);
            UIGiftManager.instance.SetGiftAnimation(400, 0);

            this.missionData.missionScoreHard = 0;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("missionScoreHard", 0);
            SetMissionScoreHardReciveTimeNow();

            this.hardMissonScoreRecive.CheckMode();
        }
    }

    /// <summary>
    /// Same flow, with a 16000 cap and 800 coins.
    /// </summary>
    public void ReciveMissonScoreHell()
    {
        if (GetNextMissionRemainingTime(GameDifficulty.Hell) <= 0f && this.missionData.missionScoreHell >= this.missionTotalScoreHell)
        {
            DataManager.instance.AddCoin(800);
            UIGiftManager.instance.SetGiftAnimation(800, 0);

            this.missionData.missionScoreHell = 0;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("missionScoreHell", 0);
            SetMissionScoreHellReciveTimeNow();

            this.hellMissonScoreRecive.CheckMode();

        }
    }

    /// <summary>
    /// Same flow, with a 30000 cap and 1200 coins.
    /// </summary>
    public void ReciveMissonScoreInferno()
    {
        if (GetNextMissionRemainingTime(GameDifficulty.Inferno) <= 0f && this.missionData.missionScoreInferno >= this.missionTotalScoreInferno)
        {
            DataManager.instance.AddCoin(1200);
            UIGiftManager.instance.SetGiftAnimation(1200, 0);

            this.missionData.missionScoreInferno = 0;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("missionScoreInferno", 0);
            SetMissionScoreInfernoReciveTimeNow();

            this.infernoMissonScoreRecive.CheckMode();
        }
    }

    /// <summary>
    /// True only when the cooldown is over and the score has reached its cap, the same two
    /// conditions the Recive methods test. An unknown difficulty gets a remaining gap of 1 and so
    /// always returns false.
    /// </summary>
    public bool HasReciveMissionScoreChance(GameDifficulty _gd)
    {
        if (GetNextMissionRemainingTime(_gd) > 0f) return false;

        int missionLeftChance = 0;
        switch (_gd)
        {
            case GameDifficulty.Easy:
                // The gap is the cap minus the score; with clamped scores it is 0 at the cap and
                // positive below it.
                missionLeftChance = this.missionTotalScoreEasy - this.missionData.missionScoreEasy;
                break;
            case GameDifficulty.Normal:
                missionLeftChance = this.missionTotalScoreNormal - this.missionData.missionScoreNormal;
                break;
            case GameDifficulty.Hard:
                missionLeftChance = this.missionTotalScoreHard - this.missionData.missionScoreHard;
                break;
            case GameDifficulty.Hell:
                missionLeftChance = this.missionTotalScoreHell - this.missionData.missionScoreHell;
                break;
            case GameDifficulty.Inferno:
                missionLeftChance = this.missionTotalScoreInferno - this.missionData.missionScoreInferno;
                break;
            default:
                missionLeftChance = 1;
                break;
        }

        if (missionLeftChance <= 0) return true;

        return false;
    }

    /// <summary>
    /// Remaining cooldown is the interval minus the time since the last payout, clamped to
    /// 0..interval. Example: a payout stamped 1000 before now leaves 42200. A never-paid difficulty
    /// has a stored time of 0, so the elapsed value is huge and the result is 0. A stored time
    /// later than now gives the full interval rather than more.
    /// </summary>
    public float GetNextMissionRemainingTime(GameDifficulty _gd)
    {
        double reciveUtcTime = 0;
        switch (_gd)
        {
            case GameDifficulty.Easy:
                reciveUtcTime = this.missionData.missionScoreEasyReciveUtcTime;
                
                break;
            case GameDifficulty.Normal:
                reciveUtcTime = this.missionData.missionScoreNormalReciveUtcTime;
                break;
            case GameDifficulty.Hard:
                reciveUtcTime = this.missionData.missionScoreHardReciveUtcTime;
                break;
            case GameDifficulty.Hell:
                reciveUtcTime = this.missionData.missionScoreHellReciveUtcTime;
                break;
            case GameDifficulty.Inferno:
                reciveUtcTime = this.missionData.missionScoreInfernoReciveUtcTime;
                break;
            default:
                // An unknown difficulty is treated like a never-paid one, so it reports 0.
                reciveUtcTime = 0f;
                break;
        }

        // The subtraction happens in double before the cast, so only the small elapsed value is
        // narrowed to float.
        return Mathf.Clamp(this.missionScoreResetIntervalTime - (float)(Utility.ConvertToUnixTimestamp(DateTime.UtcNow) - reciveUtcTime), 0, this.missionScoreResetIntervalTime);
    }

    public int GetMissionScore(GameDifficulty _gd)
    {
        // An unknown difficulty reports a score of 0.
        int missionScore = 0;
        switch (_gd)
        {
            case GameDifficulty.Easy:
                missionScore = this.missionData.missionScoreEasy;
                break;
            case GameDifficulty.Normal:
                missionScore = this.missionData.missionScoreNormal;
                break;
            case GameDifficulty.Hard:
                missionScore = this.missionData.missionScoreHard;
                break;
            case GameDifficulty.Hell:
                missionScore = this.missionData.missionScoreHell;
                break;
            case GameDifficulty.Inferno:
                missionScore = this.missionData.missionScoreInferno;
                break;
            default:
                break;
        }

        return missionScore;
    }

    public int GetMissionTotalScore(GameDifficulty _gd)
    {
        // An unknown difficulty falls back to 999999 instead of 0.
        int totalScore = 999999;
        switch (_gd)
        {
            case GameDifficulty.Easy:
                totalScore = this.missionTotalScoreEasy;
                break;
            case GameDifficulty.Normal:
                totalScore = this.missionTotalScoreNormal;
                break;
            case GameDifficulty.Hard:
                totalScore = this.missionTotalScoreHard;
                break;
            case GameDifficulty.Hell:
                totalScore = this.missionTotalScoreHell;
                break;
            case GameDifficulty.Inferno:
                totalScore = this.missionTotalScoreInferno;
                break;
            default:
                break;
        }

        return totalScore;
    }
}
