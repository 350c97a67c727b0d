/*
 * Drives the game host with HostRun.Run command scripts that begin at HostRun.Start or
 * HostRun.Menu, then checks the printed screens and the values its `call` commands return, which
 * the asserts compare as one space-separated string from Values. Saved state comes in through Data
 * as PlayerPrefs lines, and Ago backdates a stored Unix time so that a cooldown looks partly or
 * fully elapsed. Marked reads a to-do mark off the last menu screen.
 */
using Xunit;

// Issue 5: missions, the free and ad gifts, the character boxes, coupons and the to-do marks.
public class GiftTests
{
	const string Start = HostRun.Start, Menu = HostRun.Menu;
	/// <summary>
	/// Stored as retentiveCharacterIndexNames, these five '|'-separated names include both prizes
	/// seen in BoxesUnlockAPlayableCharacter, so those prizes count as already owned.
	/// </summary>
	const string All = "n_ch_0000_normal|a_ch_0003_normal|d_ch_0003_unique|i_ch_0003_legend|n_ch_0006_unique";

	// A --data folder standing for an earlier state: "type key value" lines (PlayerPrefs.txt).
	static string Data(params string[] prefs) => HostRun.Data(string.Concat(prefs.Select(p => p.Replace(' ', '\t') + "\n")));

	/// <summary>
	/// A string pref holding the Unix time that many seconds before now: Ago("adGiftOpenUtcTime",
	/// 240) gives "s adGiftOpenUtcTime" followed by now − 240.
	/// </summary>
	static string Ago(string key, double seconds) => "s " + key + " " + (DateTimeOffset.UtcNow.ToUnixTimeSeconds() - seconds);

	static string Values(string output) => HostRun.Values(output);

	// Whether the last `screen` shows the to-do mark on the given menu button.
	static bool Marked(string output, string button)
	{
		var lines = output.Split('\n');
		// If no line names the button, FindLastIndex gives -1 and the scan below starts at the
		// first line.
		int i = Array.FindLastIndex(lines, l => l.StartsWith(button + ": "));
		string[] next = { "NormalGiftBox:", "SpecialGiftBox:", "AdGift:", "FreeGift:", "menu0006:" };
		for (i++; i < lines.Length && !next.Any(lines[i].StartsWith); i++)
			if (lines[i].StartsWith("ToDo: [ToDo]")) return true;
		return false;
	}

	[Fact]
	public void MissionRewardIsClaimedOnceItsTotalIsReached()
	{
		var o = HostRun.Run(Start + "call GameManager.DifficultySelect; wait 1; screen; call GameManager.CharSelect; " +
			"call MissionManager.AddMissionScore 1500 Easy; call MissionManager.AddMissionScore 600 Easy; call MissionManager.GetMissionScore Easy; " +
			"call GameManager.DifficultySelect; wait 1; screen; call MissionManager.ReciveMissonScoreEasy; wait 2; screen; " +
			"call MissionManager.ReciveMissonScoreEasy; call DataManager.GetCoin");
		Assert.Contains("Guage: 0 / 2000", o);
		Assert.Contains("MissionNormal: [MissionNormal]\nLock: [Lock]", o);
		Assert.Contains("Recive: [Recive]", o);
		// 1500 + 600 = 2100 reads back as 2000, the total shown in the gauge; the second claim
		// pays nothing, so the coins stay 100.
		Assert.Equal("2000 100", Values(o));
		Assert.Contains("Count: +100", o);
		Assert.Contains("Time: 11:59:5", o);
	}

	[Fact]
	public void MissionCountsOnlyUnlockedDifficultiesAndWaitsTwelveHours()
	{
		var o = HostRun.Run(Start + "call MissionManager.AddMissionScore 500 Normal; call MissionManager.GetMissionScore Normal; " +
			"call MissionManager.ReciveMissonScoreEasy; call DataManager.GetCoin; call GameManager.DifficultySelect; wait 1; screen",
			data: Data("i missionScoreEasy 2000", Ago("missionScoreEasyReciveUtcTime", 41400)));
		// Normal, not unlocked in this data, keeps 0, and a claim 41400 s (11.5 h) ago is too
		// recent: 1800 s remain, shown as 29: minutes after the waits.
		Assert.Equal("0 0", Values(o));
		Assert.Contains("Time: 29:", o);
		o = HostRun.Run(Start + "call MissionManager.ReciveMissonScoreEasy; call DataManager.GetCoin",
			data: Data("i missionScoreEasy 2000", Ago("missionScoreEasyReciveUtcTime", 43210)));
		Assert.Equal("100", Values(o));
	}

	[Fact]
	public void FreeAndAdGiftsGiveCoinsThenCountDown()
	{
		var o = HostRun.Run(Menu + "call FreeGift.OpenGift; wait 1; screen; call DataManager.GetCoin; call UIGiftManager.CloseSelf; " +
			"call FreeGift.OpenGift; call AdGift.OpenGift; wait 2; screen; call DataManager.GetCoin; call UIGiftManager.CloseSelf; " +
			"call AdGift.OpenGift; wait 2; call DataManager.GetCoin; screen");
		// FreeGift pays 500 and AdGift 200; opened again within their cooldowns they pay nothing,
		// so the coins stay 700.
		Assert.Equal("500 700 700", Values(o));
		Assert.Contains("Count: +500", o);
		Assert.Contains("Count: +200", o);
		Assert.Contains("Info: 03:59:5", o);
		Assert.Contains("Info: 04:5", o);
	}

	[Fact]
	public void GiftsOpenOnlyAfterTheirCooldown()
	{
		const string open = "call FreeGift.OpenGift; wait 1; call UIGiftManager.CloseSelf; call DataManager.GetCoin; " +
			"call AdGift.OpenGift; wait 2; call DataManager.GetCoin";
		// Opened 5 h and 240 s ago, only the free gift pays; opened 3 h and 360 s ago, only the ad
		// gift does, so the cooldowns lie between 3 and 5 hours and between 240 and 360 s.
		Assert.Equal("500 500", Values(HostRun.Run(Menu + open, data: Data(Ago("freeGiftOpenUtcTime", 5 * 3600), Ago("adGiftOpenUtcTime", 240)))));
		Assert.Equal("0 200", Values(HostRun.Run(Menu + open, data: Data(Ago("freeGiftOpenUtcTime", 3 * 3600), Ago("adGiftOpenUtcTime", 360)))));
	}

	[Fact]
	public void BoxesUnlockAPlayableCharacter()
	{
		var o = HostRun.Run(Menu + "call NormalGiftBox.OpenGift; wait 1; call DataManager.GetCoin; call UIGiftManager.ShowPrize; screen; call UIGiftManager.CloseSelf; " +
			"call SpecialGiftBox.OpenGift; wait 1; call DataManager.GetGoldKey; call UIGiftManager.ShowPrize; screen; call UIGiftManager.CloseSelf; " +
			"call UIManager.HideMenuUI; call GameManager.SetCharacterIndex 3; wait 1; screen",
			data: Data("i coin 1000", "i goldKey 1"));
		// The normal box takes the 1000 coins and the special box the gold key, each giving a new
		// character.
		Assert.Equal("0 0", Values(o));
		Assert.Contains("PrizeBox: [NormalPrizeBox]\nPrizeCharacter: [a_ch_0003_normal]", o);
		Assert.Contains("PrizeBox: [SpecialPrizeBox]\nPrizeCharacter: [i_ch_0003_legend]", o);
		Assert.Contains("New: [New]", o);
		Assert.Contains("StartButton: [StartButton]", o.Substring(o.LastIndexOf("title:")));
	}

	[Fact]
	public void BoxesNeedTheirPrice()
	{
		var o = HostRun.Run(Menu + "call NormalGiftBox.OpenGift; call SpecialGiftBox.OpenGift; wait 1; screen; call DataManager.GetCoin; call DataManager.GetGoldKey",
			data: Data("i coin 999"));
		Assert.Equal("999 0", Values(o));
		Assert.DoesNotContain("PrizeBox:", o);
	}

	[Fact]
	public void CharacterAlreadyOwnedPaysCoinsBack()
	{
		var o = HostRun.Run(Menu + "click NormalGiftBox; wait 1; click Close; click PrizeBox; screen; call DataManager.GetCoin; click Close; " +
			"call SpecialGiftBox.OpenGift; wait 1; call UIGiftManager.ShowPrize; call DataManager.GetCoin",
			data: Data("i coin 1000", "i goldKey 1", "s retentiveCharacterIndexNames " + All));
		// With every character owned, the normal box costs 1000 and pays back 300, leaving 300;
		// the special box costs the key and pays back 1000, giving 1300.
		Assert.Equal("300 1300", Values(o));
		Assert.Contains("Close: not clickable", o); // no Close over the shut box, where the coins are not paid back yet
		Assert.Contains("gift0001: Characters already possessed", o);
		Assert.Contains("Count: +300", o);
	}

	[Fact]
	public void CouponsGiveTheirRewardOnce()
	{
		var data = Data();
		var o = HostRun.Run(Menu + "type CouponInput hellommzzuu; call DataManager.GetCoin; screen; type CouponInput hellommzzuu; screen; " +
			"type CouponInput Show Me The Gift; call DataManager.GetCoin; call DataManager.GetGoldKey; type CouponInput nothing; screen; " +
			"type CouponInput ; call DataManager.GetCoin", data: data);
		// hellommzzuu gives 1000 coins; the second code gives 1000 more and a gold key; an invalid
		// or empty code leaves the coins at 2000.
		Assert.Equal("1000 2000 1 2000", Values(o));
		Assert.Contains("Text: <color=#00FF00>Code verification</color>", o);
		Assert.Contains("Already used code", o);
		Assert.Contains("Invalid code", o);
		// Over the same folder, the code without spaces and in lower case is still a used code:
		// the use is kept in the data and the match ignores those differences.
		o = HostRun.Run(Menu + "type CouponInput showmethegift; screen; call DataManager.GetCoin", data: data);
		Assert.Contains("Already used code", o);
		Assert.Equal("2000", Values(o));
	}

	[Fact]
	public void ToDoMarksWhatCanBeOpenedNow()
	{
		var o = HostRun.Run(Menu + "wait 1; screen", data: Data("i coin 1000"));
		// With 1000 coins the normal box and both timed gifts can be opened; the special box, with
		// no gold key, cannot.
		Assert.True(Marked(o, "NormalGiftBox") && Marked(o, "AdGift") && Marked(o, "FreeGift"));
		Assert.False(Marked(o, "SpecialGiftBox"));
		o = HostRun.Run(Menu + "call FreeGift.OpenGift; call UIGiftManager.CloseSelf; call NormalGiftBox.OpenGift; call UIGiftManager.CloseSelf; wait 2; screen",
			data: Data("i coin 1000"));
		// Once opened, the free gift waits out its cooldown and the box has spent the coins, so
		// only the ad gift, never opened, keeps its mark.
		Assert.False(Marked(o, "FreeGift") || Marked(o, "NormalGiftBox"));
		Assert.True(Marked(o, "AdGift"));
	}
}
