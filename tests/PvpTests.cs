using Xunit;

// Issues 9 and 13: two players on one device (--pvp): character select, ready, the match, time over by itself, a second match.
public class PvpTests
{
	static string Nums(string output) => HostRun.Values(output, false);

	// An earlier start that unlocked a_ch_0003_normal for 1P; i_ch_0003_legend stays locked.
	static string Data() => HostRun.Data("s\tretentiveCharacterIndexNames\tn_ch_0000_normal|a_ch_0003_normal\n");

	const string Scores = "call DataManager.GetPvpScore PlayerTeam1; call DataManager.GetPvpScore PlayerTeam2; ";

	const string Match = "wait 8; screen; call GameManager.SetCharacterIndex 1 1; call GameManager.SetCharacterIndex 2 2; " +
		"click Ready1; click Ready1; click Ready2; call GameManager.GetPlayer; " +
		"click Ready1; call GameManager.GetPlayer PlayerTeam1; call GameManager.GetPlayer PlayerTeam2; " +
		// the capture point appears 3 s in, above player 1; player 2 runs into the right wall
		"wait 3.1; axis Vertical 1; axis Horizontal2 1; wait 0.3; axis Vertical 0; wait 1.4; axis Horizontal2 0; " +
		Scores;

	// Player 2 pushes the right wall for 2.9 s from the start of a match.
	const string Push = "axis Horizontal2 1; wait 2.9; " + Scores + "axis Horizontal2 0; ";

	[Fact]
	public void TwoPlayersPickReadyPlayAndTheMatchEndsByItselfWithTheScoresShownAndKept()
	{
		var data = Data();
		var output = HostRun.Run(Match + "wait 50; screen; wait 7.5; screen; axis Horizontal2 1; wait 2; " + Scores, "--pvp", data);
		Assert.Contains("Ready1: [Ready1]", output);
		Assert.Contains("Ready2: [Ready2]", output);
		Assert.Contains("null\na_ch_0003_normal(Clone) (Player)\nd_ch_0003_unique(Clone) (Player)\n", output); // a second tap took ready back
		var scores = Nums(output).Split(' ');
		Assert.Equal("2 -1", scores[0] + " " + scores[1]); // point +1 to team 1; team 2 hit: -1 to it, +1 to team 1
		var screens = output.Split("\nCoinIcon: [CoinIcon]");
		Assert.DoesNotContain("over0001", screens[^2]); // 55 s in: still playing
		Assert.Contains("over0001: Game Over", screens[^1]); // after 60 s: over, and pushing the wall scores no more
		Assert.Contains($"Score1Icon: [Score1Icon]\nValue: {scores[2]}\nScore2Icon: [Score2Icon]\nValue: {scores[3]}\n", screens[^1]);

		var again = HostRun.Run("wait 8; " + Scores, "--pvp", data);
		Assert.Equal(scores[2] + " " + scores[3], Nums(again));
	}

	[Fact]
	public void ASecondMatchStartsCleanWithOneReadyEachAndALockedCharacterHasNoReady()
	{
		var output = HostRun.Run("wait 8; screen; call GameManager.SetCharacterIndex 0 1; call GameManager.SetCharacterIndex 2 2; click Ready1; click Ready2; " +
			Push + "axis Horizontal2 1; wait 60; axis Horizontal2 0; click BackToMain; click Ready1; click Ready2; " + Push +
			"wait 60; click BackToMain; call GameManager.SetCharacterIndex 3 1; click Ready1", "--pvp");
		Assert.DoesNotContain("guide0000", output);
		Assert.DoesNotContain("TrainingButton", output);
		Assert.Contains("main0003: Select character", output);
		var scores = Nums(output).Split(' ');
		Assert.Equal(4, scores.Length);
		Assert.Equal(scores[0] + " " + scores[1], scores[2] + " " + scores[3]); // two players again, not the last match's as well
		Assert.EndsWith("Ready1: not clickable", output.Trim());
	}
}
