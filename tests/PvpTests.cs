using Xunit;

// Issue 9: two players on one device (--pvp): character select, ready, the match, time over.
public class PvpTests
{
	static string Nums(string output) => HostRun.Values(output, false);

	const string Match = "wait 8; screen; call GameManager.PVPCharSelect; call GameManager.SetCharacterIndex 1 1; call GameManager.SetCharacterIndex 2 2; " +
		"call GameManager.PVPPlayerReadyToggle 1; call GameManager.PVPPlayerReadyToggle 1; call GameManager.PVPPlayerReadyToggle 2; call GameManager.GetPlayer; " +
		"call GameManager.PVPPlayerReadyToggle 1; call GameManager.GetPlayer PlayerTeam1; call GameManager.GetPlayer PlayerTeam2; " +
		// the capture point appears 3 s in, above player 1; player 2 runs into the right wall
		"wait 3.1; axis Vertical 1; axis Horizontal2 1; wait 0.3; axis Vertical 0; wait 1.4; axis Horizontal2 0; " +
		"call DataManager.GetPvpScore PlayerTeam1; call DataManager.GetPvpScore PlayerTeam2; ";

	[Fact]
	public void TwoPlayersPickReadyPlayAndTimeOverWithTheScoresShownAndKept()
	{
		var data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		var output = HostRun.Run(Match + "call GameManager.PVPTimeOver; wait 2.5; screen", "--pvp", data);
		Assert.Contains("Ready1: [Ready1]", output);
		Assert.Contains("Ready2: [Ready2]", output);
		Assert.Contains("null\na_ch_0003_normal(Clone) (Player)\nd_ch_0003_unique(Clone) (Player)\n", output); // a second tap took ready back
		Assert.Equal("2 -1", Nums(output)); // point +1 to team 1; team 2 hit: -1 to it, +1 to team 1
		Assert.Contains("over0001: Game Over", output);
		Assert.Contains("Score1Icon: [Score1Icon]\nValue: 2\nScore2Icon: [Score2Icon]\nValue: -1\n", output);

		var again = HostRun.Run("wait 8; call DataManager.GetPvpScore PlayerTeam1; call DataManager.GetPvpScore PlayerTeam2", "--pvp", data);
		Assert.Equal("2 -1", Nums(again));
	}

	[Fact]
	public void FirstStartInPvpShowsNoTutorialAndScoresStopAtTimeOver()
	{
		var output = HostRun.Run(Match + "call GameManager.PVPTimeOver; axis Horizontal2 1; wait 2; " +
			"call DataManager.GetPvpScore PlayerTeam1; call DataManager.GetPvpScore PlayerTeam2", "--pvp");
		Assert.DoesNotContain("guide0000", output);
		Assert.DoesNotContain("TrainingButton", output);
		Assert.Contains("main0003: Select character", output);
		Assert.Equal("2 -1 2 -1", Nums(output));
	}
}
