using Xunit;

// Issue 2: the start runs the intro into the game and shows the character-select screen.
public class StartTests
{
	[Fact]
	public void IntroLoadsTheGameAndShowsCharacterSelect()
	{
		var output = HostRun.Run("wait 8; screen; call UIGuide.HideGuide; call GameManager.GetPlayer");
		Assert.Contains("Manager All Ready", output);
		Assert.Contains("main0003: Select character", output);
		Assert.Contains("n_ch_0000_normal(Clone) (Player)", output);
	}
}
