/*
 * Drives the host through HostRun.Run with scripted commands and checks the settings toggles,
 * language switching, menu, popup queue, quit prompt, update popup, web links, debug panel and
 * saved preferences. Most tests put Mark between screens and cut the output with Parts, so each
 * part can be checked on its own. The persistence test reuses one --data folder across two host
 * runs, and the update-popup test seeds that folder before starting. Every script begins with
 * HostRun.Start or "wait 8" so that later commands act on the character select.
 */
using Xunit;

// Issue 7: settings, language, menu, popups, web links, debug panel and saved data, through the host's scene.
public class SettingsTests
{
	const string Start = HostRun.Start;
	// Prints a line of its own ("5", the play stage radius) between two screens.
	const string Mark = "; call GameManager.GetPlayStageRadiusWidth; ";

	/// <summary>
	/// The output is cut at every line that reads exactly 5, so the parts count is one more than
	/// the number of Marks.
	/// </summary>
	static string[] Parts(string commands, string args = "", string data = null) =>
		HostRun.Run(commands, args, data).Split("\n5\n");

	/// <summary>
	/// Trimming first keeps the trailing newline from counting as an empty last line; shorter
	/// output yields fewer than n lines, in their printed order.
	/// </summary>
	static string[] Last(string output, int n) => output.TrimEnd().Split('\n').TakeLast(n).ToArray();

	[Fact]
	public void SettingsButtonsShowTheToggledStateAndTheSpeedStaysBetween2And4()
	{
		// Three parts: defaults, everything toggled off, then vibration back on and the speed
		// slider at 30, 50 and 10.
		var p = Parts(Start + "call UIManager.ShowMenuUI; screen" + Mark + "call SoundManager.ToggleBgmOnOff; call SoundManager.ToggleEfsOnOff; "
			+ "call DataManager.ToggleUseVibrate; call DataManager.ToggleUseCameraShake; wait 0.1; screen" + Mark
			+ "call DataManager.ToggleUseVibrate; slide MoveSpeedSlider 30; call DataManager.GetPlayerMoveSpeed; slide MoveSpeedSlider 50; "
			+ "call DataManager.GetPlayerMoveSpeed; slide MoveSpeedSlider 10; call DataManager.GetPlayerMoveSpeed; call SoundManager.GetBgmMute; screen");
		foreach (var b in new[] { "Bgm: [BgmOn]", "EffectSound: [EffectSoundOn]", "Vibration: [VibrationOn]", "CameraShake: [CameraShakeOn]" })
			Assert.Contains(b, p[0]);
		foreach (var b in new[] { "Bgm: [BgmOff]", "EffectSound: [EffectSoundOff]", "Vibration: [VibrationOff]", "CameraShake: [CameraShakeOff]" })
			Assert.Contains(b, p[1]);
		Assert.DoesNotContain("Handheld.Vibrate", p[1]); // turning vibration off does not vibrate; turning it on does
		// Turning vibration on vibrates once; sliders 30, 50 and 10 print speeds 3, 4 and 2, so 50
		// is capped at 4 and 10 is raised to 2. Bgm stays muted from the second part, so True
		// follows.
		Assert.Contains("Handheld.Vibrate\n3\n4\n2\nTrue\n", p[2]);
		Assert.Contains("Speed: 2\n", p[2]);
	}

	[Fact]
	public void ChangingTheLanguageRedrawsTextsAndLanguageButtonsAtOnce()
	{
		// Index 2 turns out Chinese and index 0 Korean, as the assertions below show.
		var p = Parts(Start + "call LanguageManager.ChangeLanguage 2; screen" + Mark + "call UIManager.ShowMenuUI; wait 0.1; screen" + Mark
			+ "call LanguageManager.ChangeLanguage 0; screen");
		Assert.Contains("main0003: 选择角色", p[0]);
		Assert.Contains("menu0009: 游戏选项", p[1]); // a panel shown later is drawn in the new language
		Assert.Contains("Chinese: [LanguageSelected]", p[1]);
		Assert.Contains("menu0009: 게임 옵션", p[2]);
		Assert.Contains("Korean: [LanguageSelected]", p[2]);
		Assert.Contains("Chinese: [LanguageUnselected]", p[2]);
	}

	[Fact]
	public void MenuOpensOverCharacterSelectAndClosesBackToIt()
	{
		// The click sound is played before hiding, and the second part must still print no error.
		var p = Parts(Start + "call UIManager.ShowMenuUI; screen" + Mark + "call UIButtonManager.UIBtnClickSound; call UIManager.HideMenuUI; screen");
		Assert.Contains("CloseMenu: [CloseMenu]", p[0]);
		Assert.DoesNotContain("MenuButton", p[0]);
		Assert.DoesNotContain("main0003", p[0]);
		Assert.Matches(@"Copyright: .* \(V0\.0\)  BY  .*\nCOPYRIGHT 2017", p[0]);
		Assert.DoesNotContain("error", p[1]);
		Assert.Contains("MenuButton: [MenuButton]", p[1]);
		Assert.Contains("main0003: Select character", p[1]);
		Assert.DoesNotContain("CloseMenu", p[1]);
	}

	[Fact]
	public void PopupsQueueOneAtATimeAndNoticesShowAtOnce()
	{
		// Normal is added twice and Hard once. The first screen shows only Normal, each
		// NextPopupCheck moves one step, and the not-enough-coin notice needs no check call.
		var p = Parts(Start + "call PopupManager.AddPopupListUnlockNormalDifficulty true; call PopupManager.AddPopupListUnlockNormalDifficulty true; "
			+ "call PopupManager.AddPopupListUnlockHardDifficulty true; screen" + Mark + "call PopupManager.NextPopupCheck; screen" + Mark
			+ "call PopupManager.NextPopupCheck; screen" + Mark + "call PopupManager.ShowNoticeNotEnoughtCoin; screen");
		Assert.Contains("Text: NORMAL round unlocked!", p[0]);
		Assert.DoesNotContain("HARD", p[0]);
		Assert.Contains("Text: HARD round unlocked!", p[1]);
		Assert.DoesNotContain("TopBarPopup", p[2]); // the duplicate was not queued
		Assert.Contains("Text: <color=#FF0000>Not enough coin</color>", p[3]);
	}

	[Fact]
	public void BackAsksToQuitNoCancelsAndYesQuits()
	{
		// Escape opens the quit question and No closes it. Yes on a fresh question quits, so the
		// GetCoin after it never prints.
		var p = Parts(Start + "key Escape; screen" + Mark + "call PopupManager.ClickNo; screen" + Mark
			+ "call PopupManager.ShowSelectionPopupGameQuit; call PopupManager.ClickYes; wait 1; call DataManager.GetCoin");
		Assert.Contains("Text: Quit the game?", p[0]);
		Assert.DoesNotContain("Quit the game?", p[1]);
		Assert.Contains("Application.Quit", p[2]);
		Assert.DoesNotContain("\n0", p[2]); // the host ended at the quit
	}

	[Theory]
	[InlineData(15, true)]
	[InlineData(13, false)]
	public void TheUpdatePopupComesEvery14DaysAndYesOpensTheStorePage(int daysAgo, bool shown)
	{
		// Builds the folder by hand, like HostRun.Data, because the saved time is now minus
		// daysAgo in Unix seconds. With 15 days the popup shows and with 13 it does not, so the
		// 14-day limit lies between them.
		var data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(data);
		File.WriteAllText(Path.Combine(data, "PlayerPrefs.txt"),
			"s\tshowLocalUpdatePopupUtcTime\t" + DateTimeOffset.UtcNow.AddDays(-daysAgo).ToUnixTimeSeconds() + "\n");
		// ClickYes opens the store page only when the update popup is up; otherwise nothing is
		// opened.
		var output = HostRun.Run("wait 8; screen; call PopupManager.ClickYes", "", data);
		Assert.Equal(shown, output.Contains("Text: Let me check if there is any new update? :D"));
		Assert.Equal(shown, output.Contains("Application.OpenURL: market://details?id="));
	}

	[Fact]
	public void NewRecordFlashesOnTheGameOverScreen()
	{
		// seed 4: the player scores 2 before dying on Easy
		var p = Parts(Start + "call GameManager.DifficultySelect; call GameManager.PlayGameEasy; wait 18; call GameManager.PlayerDead; wait 3; screen"
			+ Mark + "wait 0.3; screen" + Mark + "wait 0.3; screen" + Mark + "wait 0.3; screen", "--seed 4");
		Assert.All(p, s => Assert.Contains("over0001: Game Over", s));
		Assert.Contains(p, s => s.Contains("Label: NEW\nRECORD")); // shown and hidden every 0.5 s
		Assert.Contains(p, s => !s.Contains("NEW"));
	}

	[Fact]
	public void WebLinksOpenTheirAddresses()
	{
		var output = HostRun.Run("wait 8; call WebLinkManager.OpenHompage; call WebLinkManager.OpenFacebook; call WebLinkManager.OpenTwitter; "
			+ "call WebLinkManager.OpenInstagram; call WebLinkManager.OpenNaverCafe; call WebLinkManager.OpenRateUs");
		// The six links print one line each in call order, so index 1 is Facebook and index 5 is
		// rate-us.
		var urls = Last(output, 6);
		Assert.All(urls, u => Assert.StartsWith("Application.OpenURL: ", u));
		Assert.Equal(6, urls.Distinct().Count());
		Assert.Contains("facebook.com", urls[1]);
		Assert.StartsWith("Application.OpenURL: market://", urls[5]);
	}

	[Fact]
	public void DebugPanelUnlocksAndResetsInDebugMode()
	{
		// Expected values in order: coin 10000 and gold key 10 from the debug gift, the unique
		// character unlocked but the legend not, then after UnlockAll the legend, Inferno and
		// remove-ads all True. After the local reset, coin is 0 and Inferno is False. Lines
		// starting with ===== are dropped before taking the last nine.
		var p = Parts(Start + "screen; call UIDebug.AddCoinAndGoldKeyForDebug; call DataManager.GetCoin; call DataManager.GetGoldKey; "
			+ "call GameManager.SetCharacterIndex 2; wait 1.5; call UIDebug.UnlockCurrentCharacter; call DataManager.HasUnlockIndexName d_ch_0003_unique; "
			+ "call DataManager.HasUnlockIndexName i_ch_0003_legend; call UIDebug.UnlockAll; call DataManager.HasUnlockIndexName i_ch_0003_legend; "
			+ "call DataManager.GetUnlockedDifficultyLevel Inferno; call DataManager.GetRemoveAds; call UIDebug.ResetDataLocal; call DataManager.GetCoin; "
			+ "call DataManager.GetUnlockedDifficultyLevel Inferno" + Mark + "call GameManager.DifficultySelect; screen", "--debug");
		Assert.Contains("FPS: ", p[0]);
		Assert.Contains("UnlockAll: [UnlockAll]", p[0]);
		Assert.Contains("\n coin : 0\n", p[0]);
		Assert.Equal(new[] { "10000", "10", "True", "False", "True", "True", "True", "0", "False" },
			Last(p[0], 10).Where(l => !l.StartsWith("=====")).TakeLast(9)); // UnlockAll: "already unlocked" for the one above
		Assert.DoesNotContain("UnlockAll: [UnlockAll]", p[1]); // the buttons hide off the character select
	}

	[Fact]
	public void DebugPanelCountsTheAddLifeAdAndShowsTheFrameRateAfterAPause()
	{
		// Clicks go through the real buttons: the add-life ad, START, Easy, then pause and resume
		// before the screen.
		var output = HostRun.Run(Start + "click AddHpAd; wait 1.5; click StartButton; click Easy; wait 1; click PauseButton; wait 1; click Resume; wait 1; screen", "--debug");
		Assert.Contains("\n addHpAdUseCount : 1\n", output);
		Assert.Matches(@"FPS: \d+ FPS", output);
	}

	[Fact]
	public void WithoutDebugModeThereIsNoDebugPanel()
	{
		var output = HostRun.Run(Start + "screen; call UIDebug.AddCoinAndGoldKeyForDebug; call UIDebug.UnlockAll; call DataManager.GetCoin; "
			+ "call DataManager.GetUnlockedDifficultyLevel Inferno");
		Assert.DoesNotContain("FPS", output);
		Assert.DoesNotContain("DebugText", output);
		// Without --debug the debug calls change nothing, so coin stays 0 and Inferno stays
		// locked.
		Assert.Equal(new[] { "0", "False" }, Last(output, 2));
	}

	[Fact]
	public void SavedDataIsTheSameOnTheNextStart()
	{
		// The folder is not created here; the first run makes it, and the second run reads it
		// back.
		var data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		const string values = "call DataManager.GetCoin; call DataManager.GetGoldKey; call DataManager.HasUnlockIndexName n_ch_0006_unique; "
			+ "call DataManager.GetUnlockedDifficultyLevel Inferno; call DataManager.GetTopTotalScore Easy; call MissionManager.GetMissionScore Easy; "
			+ "call SoundManager.GetBgmMute; call SoundManager.GetEffectSoundMute; call DataManager.GetUseVibrate; call DataManager.GetUseCameraShake; "
			+ "call DataManager.GetPlayerMoveSpeed; call LanguageManager.GetLanguageIndexNum; call DataManager.GetRemoveAds";
		// The first run plays and dies on Easy, then changes coins, unlocks, language 3, bgm,
		// vibration, speed (slider 25) and opens the free gift before printing the thirteen
		// values.
		var first = HostRun.Run(Start + "call GameManager.DifficultySelect; call GameManager.PlayGameEasy; wait 18; call GameManager.PlayerDead; wait 2; "
			+ "call UIDebug.AddCoinAndGoldKeyForDebug; call UIDebug.UnlockAll; call LanguageManager.ChangeLanguage 3; call SoundManager.ToggleBgmOnOff; "
			+ "call DataManager.ToggleUseVibrate; slide MoveSpeedSlider 25; call FreeGift.OpenGift; " + values, "--seed 4 --debug", data);
		// The last 13 lines are exactly the values printout. The coin count can exceed 10000 by
		// what was earned in play, so only a lower bound is checked.
		var before = Last(first, 13);
		Assert.Equal(new[] { "10", "True", "True", "2", "2", "True", "False", "False", "True", "2.5", "3", "True" }, before.Skip(1));
		Assert.True(int.Parse(before[0]) >= 10000);
		// The second run has no --debug, yet it must print the same thirteen lines in one block.
		var second = HostRun.Run("wait 8; " + values + "; call DataManager.GetFreeGiftOpenRemainingTime; call UIManager.ShowMenuUI; wait 0.1; screen", "", data);
		var block = "\n" + string.Join("\n", before) + "\n";
		Assert.Contains(block, second);
		// The line right after that block is the free gift's remaining wait; 14000 s is just under
		// 4 hours, which is 14400 s.
		var freeGiftWait = second.Substring(second.IndexOf(block) + block.Length).Split('\n')[0];
		Assert.True(float.Parse(freeGiftWait, System.Globalization.CultureInfo.InvariantCulture) > 14000); // the free gift waits 4 hours
		// Language 3, saved by the first run, shows the menu title in Japanese.
		Assert.Contains("menu0009: オプション", second);
		Assert.Contains("Bgm: [BgmOff]", second);
		Assert.Contains("Speed: 2.5", second);
	}
}
