/*
 * Runs scripted sessions through HostRun to check the first-start tutorial, guided training and
 * the free training area. Nums gathers the numbers that the script's getters print. DataDone turns
 * tab-separated type, key and value lines into saved data, so a run starts as a returning player
 * with those values. One test passes the same temporary data folder to two runs, so the second run
 * loads what the first one saved.
 */
using System.Text.RegularExpressions;
using Xunit;

// Issue 8: the first-start tutorial leads into guided training; the training area.
public class TrainingTests
{
	/// <summary>
	/// Numeric getter results such as hp, active-object counts, coins and keys, in call order.
	/// </summary>
	static string Nums(string output) => HostRun.Values(output, false);

	/// <summary>
	/// HostRun.Played builds saved data from these lines, e.g. "i\tcoin\t50" for 50 coins.
	/// </summary>
	static string DataDone(string prefs) => HostRun.Played(prefs);

	[Fact]
	public void TutorialStepsLeadIntoGuidedTrainingWithItsPopupsAndGroggyRevive()
	{
		// Holding Horizontal at 1 for 2.5 s walks out of bounds and drains hp; 30 damage then
		// defeats the boss.
		var output = HostRun.Run("wait 8; screen; call GuideTutorial.ShowGuide1; call GuideTutorial.ShowGuide2; call GuideTutorial.ShowGuide3; " +
			"call GuideTutorial.ShowGuide4; call GuideTutorial.ShowGuide5; call GuideTutorial.ShowGuideTraning; screen; call GuideTutorial.TraningStart; " +
			"wait 1.5; screen; axis Horizontal 1; wait 2.5; axis Horizontal 0; screen; call Player.GetHp; wait 3.5; call Player.GetHp; " +
			"wait 30; screen; call Boss.Damage 30; screen");
		Assert.Contains("guide0000: Select your language", output);
		Assert.Contains("guide0001: In a practice game", output);
		Assert.Contains("Label: Finish Training", output);
		Assert.Contains("Welcome to Training Area!", output);
		Assert.Contains("Moving out of bounds hurts stamina", output);
		Assert.Equal("0 1", Nums(output)); // groggy at 0 hp, revived 3 s later
		Assert.Contains("The Boss is here", output);
		Assert.Contains("Defeat the Boss to get coins", output);
		Assert.DoesNotContain("GameOverUI", output);
	}

	[Fact]
	public void LeavingGuidedTrainingGivesTheRewardAndMenuGuideOnlyOnce()
	{
		// A fresh folder for this test alone, shared by both runs below so the second loads the
		// first one's save.
		var data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		// Quitting training with Yes leads to character select and the reward; the menu guide
		// steps are then called out of order to check that a pending step is dropped.
		var first = HostRun.Run("wait 8; call GuideTutorial.TraningStart; wait 1; call PopupManager.ShowSelectionPopupTestQuit; call PopupManager.ClickYes; " +
			"wait 5; screen; call DataManager.GetCoin; call GuideMenu.ShowGuide4; call GuideMenu.ShowGuide2; wait 7.5; screen; " +
			"call GuideMenu.ShowGuide3; call GuideMenu.ShowGuide4; wait 7.5; screen; " +
			"call UIGuide.HideGuide", data: data);
		Assert.Contains("main0003: Select character", first);
		Assert.Contains("Tutorial complete reward", first);
		Assert.Contains("guide0008: Well done with training", first);
		Assert.Contains("guide0009", first);
		Assert.Single(Regex.Matches(first, "guide0011: Now shall we go play the game?")); // a step shown within the 7 s drops the pending step four
		// The tutorial reward is 1000 coins.
		Assert.Equal("1000", Nums(first));

		// Same data folder: the second run shows no tutorial and no second reward, and the coins
		// stay at 1000.
		var again = HostRun.Run("wait 8; screen; call DataManager.GetCoin", data: data);
		Assert.DoesNotContain("guide0000", again);
		Assert.DoesNotContain("guide0008", again);
		Assert.DoesNotContain("Tutorial complete reward", again);
		Assert.Equal("1000", Nums(again));
	}

	[Fact]
	public void TrainingAreaSpawnsTheDummyBossEnemiesAndSkillPointsAndKeepsCoinsAndKeys()
	{
		// Starts with 50 coins and 3 keys saved, to show training neither spends nor adds to them.
		var output = HostRun.Run("wait 8; call GameManager.TraningStart; wait 1.5; screen; call ObjectPoolManager.GetActiveSkillPointCount; " +
			"wait 3; call ObjectPoolManager.GetActiveEnemyCount; wait 23.5; call ObjectPoolManager.GetActiveBossCount; call Boss.Damage 30; " +
			"call ObjectPoolManager.GetActiveBossCount; call ObjectPoolManager.GetActiveGoldKeyCount; wait 0.5; call ObjectPoolManager.GetActiveGoldKeyCount; " +
			"call DataManager.GetCoin; call DataManager.GetGoldKey", "", DataDone("i\tcoin\t50\ni\tgoldKey\t3\n"));
		Assert.Contains("FinishTraining: [FinishTraining]", output);
		Assert.Contains("SkillPointIcon: [SkillPointIcon]", output);
		// Training stays in its own area and never returns to character select.
		Assert.DoesNotContain("main0003", output);
		// a skill point, an enemy, the dummy boss; it drops a gold key that the player picks up; coins and keys stay
		Assert.Equal("1 1 1 0 1 0 50 3", Nums(output));
	}

	[Fact]
	public void LeavingTrainingClearsThePlayGround()
	{
		// Quits through the popup after 22 s, then counts what is still active on the play ground.
		var output = HostRun.Run("wait 8; call GameManager.TraningStart; wait 22; call PopupManager.ShowSelectionPopupTestQuit; screen; " +
			"call PopupManager.ClickYes; wait 0.5; screen; call ObjectPoolManager.GetActiveBossCount; call ObjectPoolManager.GetActiveEnemyCount; " +
			"call GameManager.GetPlayer", "", DataDone(""));
		Assert.Contains("Finish training?", output);
		Assert.Contains("main0003: Select character", output);
		// No boss or enemy is left active, while the player object is still there.
		Assert.Equal("0 0", Nums(output));
		Assert.Contains("n_ch_0000_normal(Clone) (Player)", output);
	}
}
