/*
 * Debug panel that shows its button group only on the character-select event and hides it on
 * difficulty select, training start and PVP character select. Once per second it fills three text
 * panels with values read directly from ObscuredPrefs. The button handlers change save data
 * through DataManager and act only when GameManager reports debug mode.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts;
using CodeStage.AntiCheat.ObscuredTypes;
using Assets.Scripts.Managers;

public class UIDebug : MonoBehaviour {

	/// <summary>
	/// Holds the debug buttons; the game events show and hide it whether or not debug mode is on.
	/// </summary>
	[SerializeField]
	private GameObject buttonGroup;

	[SerializeField]
	private Text debugText;

	[SerializeField]
	private Text debugText1;

	[SerializeField]
	private Text debugText2;

	void Start () {
		// These handlers are added to static events, so they must be removed in OnDestroy; a
		// destroyed panel left subscribed would still be called, with missing references.
		GameEventManager.CharSelect += ShowUI;
		GameEventManager.DifficultySelect += HideUI;
		GameEventManager.TraningStart += HideUI;
		GameEventManager.PVPCharSelect += HideUI;

		// Clears any earlier repeat so the readout runs on one schedule, starting one second after
		// Start and then every second.
		CancelInvoke ();
		InvokeRepeating ("CheckDebugData", 1f, 1f);
	}

	/// <summary>
	/// Removes the same four handlers added in Start; keep both lists in step when adding events.
	/// </summary>
	void OnDestroy () {
		GameEventManager.CharSelect -= ShowUI;
		GameEventManager.DifficultySelect -= HideUI;
		GameEventManager.TraningStart -= HideUI;
		GameEventManager.PVPCharSelect -= HideUI;
	}

	/// <summary>
	/// The events change only the button group's visibility; the readout keeps updating while the
	/// group is hidden.
	/// </summary>
	void ShowUI () {
		buttonGroup.SetActive (true);
	}

	void HideUI () {
		buttonGroup.SetActive (false);
	}

	/// <summary>
	/// Each public handler below does nothing outside debug mode, so pressing the buttons in a
	/// normal build changes nothing.
	/// </summary>
	public void ResetDataLocal() {
		if (GameManager.instance.GetIsDebugMode ()) {
			DataManager.instance.ResetDataLocal ();
		}
	}

	public void AddCoinAndGoldKeyForDebug() {
		if (GameManager.instance.GetIsDebugMode ()) {
			// Each press adds 10000 coins and 10 gold keys.
			DataManager.instance.AddCoin (10000);
			DataManager.instance.AddGoldKey (10);
		}
	}

	public void UnlockCurrentCharacter() {
		if (GameManager.instance.GetIsDebugMode ()) {
			// Unlocks whichever character is currently assigned to the first team's player.
			Player player = GameManager.instance.GetPlayer (PlayerTeam.PlayerTeam1);
			DataManager.instance.UnlockToCharacter (player.GetIndexName ());
		}
	}

	public void UnlockAllCharacter() {
		if (GameManager.instance.GetIsDebugMode ()) {
			Player[] players = GameManager.instance.GetCharacterList ();
			// The loop starts at 1, so list entry 0 is not passed to UnlockToCharacter.
			for (int i = 1; i < players.Length; i++) {
				DataManager.instance.UnlockToCharacter (players [i].GetIndexName ());
			}
		}
	}

	public void UnlockAllDifficultyLevel() {
		if (GameManager.instance.GetIsDebugMode ()) {
			// Unlocks the five difficulties one by one; a new GameDifficulty value would need its
			// own call here.
			DataManager.instance.UnlockDifficultyLevel (GameDifficulty.Easy);
			DataManager.instance.UnlockDifficultyLevel (GameDifficulty.Normal);
			DataManager.instance.UnlockDifficultyLevel (GameDifficulty.Hard);
			DataManager.instance.UnlockDifficultyLevel (GameDifficulty.Hell);
			DataManager.instance.UnlockDifficultyLevel (GameDifficulty.Inferno);
		}
	}

	public void UnlockAll() {
		// Unlocks difficulties, then characters, then sets the remove-ads flag; each of the first
		// two calls applies its own debug-mode check.
		UnlockAllDifficultyLevel ();
		UnlockAllCharacter ();
		DataManager.instance.SetRemoveAds ();
	}

	void CheckDebugData () {
		// Rebuilds all three readouts from scratch on each call by string concatenation, reading
		// values from ObscuredPrefs by key rather than through DataManager, so they show the
		// stored values.
		string str = string.Empty;

		// Each line pairs a key name with its value; the key strings must match the ones used
		// where the data is saved, or the line shows the getter's default instead.
		str+= "\n ########## PublicData #########";
		str+= "\n removeAds : " + ObscuredPrefs.GetBool("removeAds");
		str+= "\n moveSpeed : " + ObscuredPrefs.GetFloat("moveSpeed");
		str+= "\n coin : " + ObscuredPrefs.GetInt("coin");
		str+= "\n goldKey : " + ObscuredPrefs.GetInt("goldKey");
		// The selected character is stored as an index name string, not a list position.
		str+= "\n selectCharacterIndexName : " + ObscuredPrefs.GetString("selectCharacterIndexName");
		str+= "\n muteBgm : " + ObscuredPrefs.GetBool("muteBgm");
		str+= "\n muteEffectSound : " + ObscuredPrefs.GetBool("muteEffectSound");
		str+= "\n useVibrate : " + ObscuredPrefs.GetBool("useVibrate");
		str+= "\n usedCoin : " + ObscuredPrefs.GetInt("usedCoin");
		str+= "\n usedGoldKey : " + ObscuredPrefs.GetInt("usedGoldKey");
		// Total play time is a float and is printed with default float formatting.
		str+= "\n totalPlayTime : " + ObscuredPrefs.GetFloat("totalPlayTime");
		str+= "\n addHp : " + ObscuredPrefs.GetBool("addHp");
		str+= "\n hasContinueChance : " + ObscuredPrefs.GetBool("hasContinueChance");
		str+= "\n hasAddRewardsChance : " + ObscuredPrefs.GetBool("hasAddRewardsChance");
		str+= "\n unlockEasy : " + ObscuredPrefs.GetBool("unlockEasy");
		str+= "\n unlockNormal : " + ObscuredPrefs.GetBool("unlockNormal");
		str+= "\n unlockHard : " + ObscuredPrefs.GetBool("unlockHard");
		str+= "\n unlockHell : " + ObscuredPrefs.GetBool("unlockHell");
		str+= "\n unlockInferno : " + ObscuredPrefs.GetBool("unlockInferno");
		// The two gift open times are read as doubles and printed raw, not converted to dates.
		str+= "\n adGiftOpenUtcTime : " + ObscuredPrefs.GetDouble("adGiftOpenUtcTime");
		str+= "\n freeGiftOpenUtcTime : " + ObscuredPrefs.GetDouble("freeGiftOpenUtcTime");
		str+= "\n normalPrizeOpenCount : " + ObscuredPrefs.GetInt("normalPrizeOpenCount");
		str+= "\n specialPrizeOpenCount : " + ObscuredPrefs.GetInt("specialPrizeOpenCount");
		str+= "\n normalPrizeSameCharGetCount : " + ObscuredPrefs.GetInt("normalPrizeSameCharGetCount");
		str+= "\n specialPrizeSameCharGetCount : " + ObscuredPrefs.GetInt("specialPrizeSameCharGetCount");
		str+= "\n freeGiftOpenCount : " + ObscuredPrefs.GetInt("freeGiftOpenCount");
		str+= "\n adGiftOpenCount : " + ObscuredPrefs.GetInt("adGiftOpenCount");
		str+= "\n addHpCoinUseCount : " + ObscuredPrefs.GetInt("addHpCoinUseCount");
		str+= "\n addHpAdUseCount : " + ObscuredPrefs.GetInt("addHpAdUseCount");
		str+= "\n continueGameCoinUseCount : " + ObscuredPrefs.GetInt("continueGameCoinUseCount");
		str+= "\n continueGameAdUseCount : " + ObscuredPrefs.GetInt("continueGameAdUseCount");

		// The first panel gets the values that do not depend on difficulty.
		debugText.text = str;


		// Plain assignment here, not +=, discards the first panel's text before the second panel
		// is built.
		str = "########## Easy #########";
		// Per-difficulty keys share one set of stems with the difficulty name appended, for
		// example totalScore plus Easy gives totalScoreEasy; every difficulty block repeats the
		// same thirteen lines.
		str+= "\n playCharacterIndexNameEasy : " + ObscuredPrefs.GetString("playCharacterIndexNameEasy");
		str+= "\n totalScoreEasy : " + ObscuredPrefs.GetInt("totalScoreEasy");
		str+= "\n difficultyEasy : " + ObscuredPrefs.GetInt("difficultyEasy");
		str+= "\n levelEasy : " + ObscuredPrefs.GetInt("levelEasy");
		str+= "\n displayLevelEasy : " + ObscuredPrefs.GetInt("displayLevelEasy");
		str+= "\n playTimeEasy : " + ObscuredPrefs.GetFloat("playTimeEasy");
		str+= "\n blockingCountEasy : " + ObscuredPrefs.GetInt("blockingCountEasy");
		str+= "\n useSkillCountEasy : " + ObscuredPrefs.GetInt("useSkillCountEasy");
		str+= "\n killEnemyCountEasy : " + ObscuredPrefs.GetInt("killEnemyCountEasy");
		str+= "\n killBossCountEasy : " + ObscuredPrefs.GetInt("killBossCountEasy");
		str+= "\n pickCoinCountEasy : " + ObscuredPrefs.GetInt("pickCoinCountEasy");
		str+= "\n pickGoldKeyCountEasy : " + ObscuredPrefs.GetInt("pickGoldKeyCountEasy");
		str+= "\n pickSkillPointCountEasy : " + ObscuredPrefs.GetInt("pickSkillPointCountEasy");

		// A leading blank line separates the difficulty blocks within one panel.
		str+= "\n\n ########## Normal #########";
		str+= "\n playCharacterIndexNameNormal : " + ObscuredPrefs.GetString("playCharacterIndexNameNormal");
		str+= "\n totalScoreNormal : " + ObscuredPrefs.GetInt("totalScoreNormal");
		str+= "\n difficultyNormal : " + ObscuredPrefs.GetInt("difficultyNormal");
		str+= "\n levelNormal : " + ObscuredPrefs.GetInt("levelNormal");
		str+= "\n displayLevelNormal : " + ObscuredPrefs.GetInt("displayLevelNormal");
		str+= "\n playTimeNormal : " + ObscuredPrefs.GetFloat("playTimeNormal");
		str+= "\n blockingCountNormal : " + ObscuredPrefs.GetInt("blockingCountNormal");
		str+= "\n useSkillCountNormal : " + ObscuredPrefs.GetInt("useSkillCountNormal");
		str+= "\n killEnemyCountNormal : " + ObscuredPrefs.GetInt("killEnemyCountNormal");
		str+= "\n killBossCountNormal : " + ObscuredPrefs.GetInt("killBossCountNormal");
		str+= "\n pickCoinCountNormal : " + ObscuredPrefs.GetInt("pickCoinCountNormal");
		str+= "\n pickGoldKeyCountNormal : " + ObscuredPrefs.GetInt("pickGoldKeyCountNormal");
		str+= "\n pickSkillPointCountNormal : " + ObscuredPrefs.GetInt("pickSkillPointCountNormal");

		str+= "\n\n ########## Hard #########";
		str+= "\n playCharacterIndexNameHard : " + ObscuredPrefs.GetString("playCharacterIndexNameHard");
		str+= "\n totalScoreHard : " + ObscuredPrefs.GetInt("totalScoreHard");
		str+= "\n difficultyHard : " + ObscuredPrefs.GetInt("difficultyHard");
		str+= "\n levelHard : " + ObscuredPrefs.GetInt("levelHard");
		str+= "\n displayLevelHard : " + ObscuredPrefs.GetInt("displayLevelHard");
		str+= "\n playTimeHard : " + ObscuredPrefs.GetFloat("playTimeHard");
		str+= "\n blockingCountHard : " + ObscuredPrefs.GetInt("blockingCountHard");
		str+= "\n useSkillCountHard : " + ObscuredPrefs.GetInt("useSkillCountHard");
		str+= "\n killEnemyCountHard : " + ObscuredPrefs.GetInt("killEnemyCountHard");
		str+= "\n killBossCountHard : " + ObscuredPrefs.GetInt("killBossCountHard");
		str+= "\n pickCoinCountHard : " + ObscuredPrefs.GetInt("pickCoinCountHard");
		str+= "\n pickGoldKeyCountHard : " + ObscuredPrefs.GetInt("pickGoldKeyCountHard");
		str+= "\n pickSkillPointCountHard : " + ObscuredPrefs.GetInt("pickSkillPointCountHard");
		// The second panel holds Easy, Normal and Hard.
		debugText1.text = str;

		// The third panel starts fresh with Hell and Inferno.
		str = "########## Hell #########";
		str+= "\n playCharacterIndexNameHell : " + ObscuredPrefs.GetString("playCharacterIndexNameHell");
		str+= "\n totalScoreHell : " + ObscuredPrefs.GetInt("totalScoreHell");
		str+= "\n difficultyHell : " + ObscuredPrefs.GetInt("difficultyHell");
		str+= "\n levelHell : " + ObscuredPrefs.GetInt("levelHell");
		str+= "\n displayLevelHell : " + ObscuredPrefs.GetInt("displayLevelHell");
		str+= "\n playTimeHell : " + ObscuredPrefs.GetFloat("playTimeHell");
		str+= "\n blockingCountHell : " + ObscuredPrefs.GetInt("blockingCountHell");
		str+= "\n useSkillCountHell : " + ObscuredPrefs.GetInt("useSkillCountHell");
		str+= "\n killEnemyCountHell : " + ObscuredPrefs.GetInt("killEnemyCountHell");
		str+= "\n killBossCountHell : " + ObscuredPrefs.GetInt("killBossCountHell");
		str+= "\n pickCoinCountHell : " + ObscuredPrefs.GetInt("pickCoinCountHell");
		str+= "\n pickGoldKeyCountHell : " + ObscuredPrefs.GetInt("pickGoldKeyCountHell");
		str+= "\n pickSkillPointCountHell : " + ObscuredPrefs.GetInt("pickSkillPointCountHell");

		str+= "\n\n ########## Inferno #########";
		str+= "\n playCharacterIndexNameInferno : " + ObscuredPrefs.GetString("playCharacterIndexNameInferno");
		str+= "\n totalScoreInferno : " + ObscuredPrefs.GetInt("totalScoreInferno");
		str+= "\n difficultyInferno : " + ObscuredPrefs.GetInt("difficultyInferno");
		str+= "\n levelInferno : " + ObscuredPrefs.GetInt("levelInferno");
		str+= "\n displayLevelInferno : " + ObscuredPrefs.GetInt("displayLevelInferno");
		str+= "\n playTimeInferno : " + ObscuredPrefs.GetFloat("playTimeInferno");
		str+= "\n blockingCountInferno : " + ObscuredPrefs.GetInt("blockingCountInferno");
		str+= "\n useSkillCountInferno : " + ObscuredPrefs.GetInt("useSkillCountInferno");
		str+= "\n killEnemyCountInferno : " + ObscuredPrefs.GetInt("killEnemyCountInferno");
		str+= "\n killBossCountInferno : " + ObscuredPrefs.GetInt("killBossCountInferno");
		str+= "\n pickCoinCountInferno : " + ObscuredPrefs.GetInt("pickCoinCountInferno");
		str+= "\n pickGoldKeyCountInferno : " + ObscuredPrefs.GetInt("pickGoldKeyCountInferno");
		str+= "\n pickSkillPointCountInferno : " + ObscuredPrefs.GetInt("pickSkillPointCountInferno");
		// Adding a difficulty means adding its block to one of these panels as well as its unlock
		// call above.
		debugText2.text = str;
	}
}
