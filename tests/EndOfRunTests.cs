using System.Globalization;
using System.Text.RegularExpressions;
using Xunit;

// Issue 4: the end of a run: pause and the back button, continue, game over, records, rewards, extra hp.
public class EndOfRunTests
{
	const string Mark = @"PlayGround \(\w+\)\n"; // what `call GameManager.GetPlayGround` prints
	// Runs into the right wall (1 hp: groggy) and waits until the continue panel shows.
	const string LoseHp = "axis Horizontal 1; wait 3; axis Horizontal 0; wait 2.5; ";
	// The continue panel's GiveUp button, then the wait for the result panel.
	const string GiveUp = "call GameManager.PlayerDead; wait 2.5; ";
	const string Easy = "call GameManager.PlayGameEasy; ";

	static string Data(string prefs = "") => HostRun.Played(prefs);

	static string Run(string commands, string data) => HostRun.Run("wait 8; " + commands, data: data);

	// The output cut at each `screen`: part i holds what the i-th screen and the commands after it printed.
	static string[] Screens(string commands, string data) =>
		Regex.Split(Run(commands.Replace("screen", "call GameManager.GetPlayGround; screen"), data), Mark);

	static float Last(string part) => float.Parse(part.TrimEnd().Split('\n').Last(), CultureInfo.InvariantCulture);

	[Fact]
	public void PauseStopsTimeAndResumeGoesOn()
	{
		var s = Screens(Easy + "wait 1; call GameManager.PauseGame; wait 1; screen; call DataManager.GetDataPlayTime; "
			+ "call GameManager.ResumeGame; wait 1; screen; call DataManager.GetDataPlayTime", Data());
		Assert.Contains("Resume: [Resume]", s[1]);                     // the pause panel, the pause button hidden
		Assert.DoesNotContain("PauseButton", s[1]);
		Assert.InRange(Last(s[1]), 0.9f, 1.1f);                        // no play time while paused
		Assert.DoesNotContain("Resume", s[2]);
		Assert.Contains("PauseButton: [PauseButton]", s[2]);
		Assert.InRange(Last(s[2]), 1.9f, 2.1f);
	}

	[Fact]
	public void BackButtonActsOnTheScreenShown()
	{
		var s = Screens("key Escape; screen; key Escape; screen; call UIManager.ShowMenuUI; key Escape; screen; "
			+ "click StartButton; key Escape; call GameManager.GetPlayer; click MenuButton; key Escape; screen; " + Easy + "wait 1; key Escape; screen; "
			+ "key Escape; screen; " + LoseHp + GiveUp + "key Escape; screen; key Escape; click BackToMain; click TrainingButton; wait 1; "
			+ "click FinishTraining; key Escape; screen", Data());
		Assert.Contains("Text: Quit the game?", s[1]);                 // character select: asks to quit
		Assert.DoesNotContain("Quit the game?", s[2]);                 // an open popup closes first
		Assert.Contains("StartButton: [StartButton]", s[3]);           // the menu closes
		Assert.DoesNotContain("CloseMenu", s[3]);
		Assert.Contains("n_ch_0000_normal(Clone) (Player)", s[3]);     // the difficulty screen is left for character select
		Assert.Contains("StartButton: [StartButton]", s[4]);           // and the menu closes back to it
		Assert.DoesNotContain("diff0012", s[4]);
		Assert.Contains("Resume: [Resume]", s[5]);                     // a run pauses
		Assert.DoesNotContain("Resume", s[6]);                         // and resumes
		Assert.Contains("PauseButton: [PauseButton]", s[6]);
		Assert.Contains("over0001: Game Over", s[7]);                  // game over: asks to quit
		Assert.Contains("Text: Quit the game?", s[7]);
		Assert.DoesNotContain("Finish training?", s[8]);               // a popup closes as No does: the joystick comes back
		Assert.Contains("Controller: [Controller]", s[8]);
	}

	[Fact]
	public void LastHpAsksToContinueAndCoinsContinue()
	{
		var s = Screens(Easy + LoseHp + "screen; call DataManager.ContinueGameByCoin; wait 0.5; screen; call DataManager.GetCoin", Data("i\tcoin\t150\n"));
		Assert.Contains("GeneralShareManager: TakeScreenShot", s[0]);
		Assert.Contains("ContinueByCoin: [ContinueByCoin]", s[1]);
		Assert.Contains("ContinueByAd: [ContinueByAd]", s[1]);
		Assert.Contains("GiveUp: [GiveUp]", s[1]);
		Assert.Contains("Hp0: [HpBlank]", s[1]);
		Assert.DoesNotContain("ContinueByCoin", s[2]);                 // back in play with full hp
		Assert.Contains("Hp0: [HpFill]", s[2]);
		Assert.Contains("PauseButton: [PauseButton]", s[2]);
		Assert.Equal(50, Last(s[2]));                                  // 100 coins spent
	}

	[Fact]
	public void OneContinueARunByAd()
	{
		var s = Screens(Easy + LoseHp + "call DataManager.ContinueGameByCoin; screen; call AdsManager.ShowContinueAd; wait 0.5; screen; "
			+ "axis Horizontal -1; wait 8; axis Horizontal 0; wait 3; screen; call DataManager.ContinueGameByCoin; screen", Data("i\tcoin\t50\n"));
		Assert.Contains("Not enough coin", s[1]);                      // 50 coins: a notice, still asking
		Assert.Contains("ContinueByAd: [ContinueByAd]", s[1]);
		Assert.Contains("Hp0: [HpFill]", s[2]);                        // the ad finished: revived
		Assert.Contains("PauseButton: [PauseButton]", s[2]);
		Assert.Contains("over0001: Game Over", s[3]);                  // the next loss ends the run, no asking (it would take 7 s)
		Assert.DoesNotContain("ContinueByAd", s[3]);
		Assert.Contains("부활기회가 없습니다", s[4]);                    // no second continue
	}

	[Fact]
	public void TimerRunsOutIntoGameOverThatShowsAndSavesTheRun()
	{
		var data = Data();
		var s = Screens(Easy + "wait 0.5; call DataManager.AddDataPlayScore 7; call DataManager.AddDataPickCoinCount 3; "
			+ "call DataManager.AddDataPickGoldKeyCount 1; " + LoseHp + "screen; wait 7.5; screen; call DataManager.GetTopTotalScore Easy; "
			+ "call MissionManager.GetMissionScore Easy; call GameManager.CharSelect; wait 0.5; screen", data);
		Assert.Contains("ContinueByCoin", s[1]);                       // the continue timer still counts
		Assert.DoesNotContain("SendBoardScore", s[0]);
		Assert.Contains("GameServiceManager: SendBoardScore", s[1]);   // timer out: dead, the score sent
		Assert.Contains("over0001: Game Over", s[2]);
		Assert.Contains("Label: NEW\nRECORD", s[2]);
		Assert.Contains("SCORE\nValue: 7\n", s[2]);
		Assert.Contains("Value: Top Score : 7\n", s[2]);
		Assert.Contains("PickCoinIcon: [PickCoinIcon]\nValue: 3\n", s[2]);
		Assert.Contains("PickGoldKeyIcon: [PickGoldKeyIcon]\nValue: 1\n", s[2]);
		Assert.EndsWith("\n7\n7\n", s[2]);                             // the top record and the mission score
		Assert.Contains("i\ttotalScoreEasy\t7", File.ReadAllText(Path.Combine(data, "PlayerPrefs.txt")));
		Assert.Contains("StartButton: [StartButton]", s[3]);           // back to character select
		Assert.DoesNotContain("over0001", s[3]);
	}

	[Fact]
	public void NewRecordOnlyAboveTheTopScore()
	{
		const string run = Easy + "wait 0.5; call DataManager.AddDataPlayScore {0}; " + LoseHp + GiveUp + "screen; call GameManager.CharSelect; wait 0.5; ";
		var s = Screens(string.Format(run, 4) + string.Format(run, 12) + "call DataManager.GetTopTotalScore Easy; call DataManager.GetDisplayLevel Easy",
			Data("i\ttotalScoreEasy\t10\ni\tdisplayLevelNormal\t4\n"));
		Assert.Contains("Value: Top Score : 10\n", s[1]);
		Assert.DoesNotContain("RECORD", s[1]);
		Assert.Contains("Value: Top Score : 12\n", s[2]);
		Assert.Contains("Label: NEW\nRECORD", s[2]);
		Assert.EndsWith("\n12\n1\n", s[2]); // the top score and, per difficulty, its run's level
	}

	[Fact]
	public void InterstitialAtACharacterSelectAfterFourToSevenGameOvers()
	{
		var run = Easy + LoseHp + GiveUp + "call GameManager.GetPlayGround; call GameManager.CharSelect; wait 0.5; ";
		var output = Run(string.Concat(Enumerable.Repeat(run, 7)), Data());
		Assert.Single(Regex.Matches(output, "AdMob: interstitial shown"));
		Assert.Matches(Mark + "AdMob: interstitial shown", output);
		Assert.InRange(Regex.Matches(output.Split("AdMob: interstitial")[0], "SendBoardScore").Count, 4, 7);
	}

	[Fact]
	public void ExtraRewardsGiveThePickedCoinsAndKeysAgainOnce()
	{
		// the first run picks nothing (the button hides itself), the second picks 3 coins and a key
		var s = Screens(Easy + LoseHp + GiveUp + "screen; call GameManager.CharSelect; " + Easy + "wait 0.5; call DataManager.AddCoin 3; "
			+ "call DataManager.AddDataPickCoinCount 3; call DataManager.AddGoldKey 1; call DataManager.AddDataPickGoldKeyCount 1; "
			+ LoseHp + GiveUp + "screen; call UIAdAdditionalRewordsButton.ShowAdVideo; wait 1; screen; call DataManager.GetCoin; "
			+ "call DataManager.GetGoldKey; call AdsManager.ShowAdditionalRewardsAd; wait 1; screen; call DataManager.GetCoin", Data());
		Assert.DoesNotContain("AdditionalRewards", s[1]);
		Assert.Contains("AdditionalRewards: [AdditionalRewards]", s[2]);
		Assert.DoesNotContain("AdditionalRewards", s[3]);
		Assert.EndsWith("\n6\n2\n", s[3]);                             // 3 coins and a key again
		Assert.Contains("추가보상 기회가 없습니다", s[4]);                // once a run
		Assert.Equal(6, Last(s[4]));
	}

	[Fact]
	public void ExtraHpForTheNextRunOnly()
	{
		var s = Screens("call DataManager.SetAdditionalHpByCoin; wait 0.5; screen; call DataManager.GetCoin; call DataManager.SetAdditionalHpByCoin; "
			+ Easy + "wait 0.5; screen; call Player.GetMaxHp; call GameManager.CharSelect; wait 0.5; screen; call DataManager.SetAdditionalHpByCoin; "
			+ Easy + "wait 0.5; call Player.GetMaxHp; call GameManager.CharSelect; call AdsManager.ShowAddHpAd; wait 1; screen", Data("i\tcoin\t150\n"));
		Assert.DoesNotContain("AddHpCoin", s[1]);                      // bought: the buttons hide
		Assert.DoesNotContain("AddHpAd", s[1]);
		Assert.EndsWith("\n50\n", s[1]);
		Assert.Contains("You already have added life", s[2]);
		Assert.Contains("Hp1: [HpFill]", s[2]);                        // this run: one more hp
		Assert.Equal(2, Last(s[2]));
		Assert.Contains("AddHpCoin: [AddHpCoin]", s[3]);               // used up: the buttons are back
		Assert.Contains("Not enough coin", s[4]);                      // 50 coins left
		Assert.EndsWith("\n1\n", s[3]);                                // the run after it: no extra hp
		Assert.DoesNotContain("AddHpAd", s[4]);                        // bought by the ad
	}
}
