using System.Globalization;
using Xunit;

// Issue 3: a run — choose a character and a difficulty, play, move, get hit, block, pick up, level up, use skills.
public class PlayTests
{
	const string Easy = "call GameManager.DifficultySelect; wait 0.1; call GameManager.PlayGameEasy; wait 0.1";
	// Two bosses killed (level 3, where a boss shoots), then a third boss above the player; no ghost comes meanwhile.
	const string Level3Boss = "call SpawnManager.SpawnBoss; call SpawnManager.SetNextGhostSpawnTime 60; wait 0.1; call Boss.Damage 10; wait 0.1; "
		+ "call SpawnManager.SpawnBoss; wait 0.1; call Boss.Damage 20; wait 0.1; call SpawnManager.SpawnBoss; wait 0.1";

	static string Run(string commands, string args = "") => HostRun.Run(HostRun.Start + commands, args);

	// The numbers that `call` printed, in order.
	static double[] Nums(string output) => output.Split('\n')
		.Where(l => double.TryParse(l, NumberStyles.Float, CultureInfo.InvariantCulture, out _))
		.Select(l => double.Parse(l, CultureInfo.InvariantCulture)).ToArray();

	static string Shown(string name, object value) => name + "Icon: [" + name + "Icon]\nValue: " + value + "\n";

	[Fact]
	public void ChoosingACharacterPreviewsItAndShowsItsButtonGroup()
	{
		var o = Run("call GameManager.SetCharacterIndex 4; wait 3.5; call GameManager.GetPlayer; call TimeManager.GetEnemyLifeTime; screen; "
			+ "wait 4.5; call TimeManager.GetEnemyLifeTime; wait 2.5; call TimeManager.GetEnemyLifeTime; "
			+ "call UIDebug.UnlockCurrentCharacter; wait 4; screen", "--debug");
		Assert.Contains("n_ch_0006_unique(Clone) (Player)", o);
		Assert.Equal(new[] { 0.5, 1, 0.5 }, Nums(o)); // its skill (time changer) every 7 s
		var locked = o.Split("main0003: Select character")[1];
		Assert.Contains("HeroClass: <color=#FFFFFF>★★</color>", locked);
		Assert.Contains("BuyCharacter: [BuyCharacter]", locked);
		Assert.DoesNotContain("StartButton", locked);
		var unlocked = o.Split("main0003: Select character")[2];
		Assert.Contains("StartButton: [StartButton]", unlocked);
		Assert.Contains("New: [New]", unlocked);
	}

	[Fact]
	public void TheButtonGroupFollowsPurchaseConditionAndHeroClass()
	{
		var o = Run("screen; call GameManager.SetCharacterIndex 1; screen; call GameManager.SetCharacterIndex 2; screen; "
			+ "call GameManager.SetCharacterIndex 3; screen; call GameManager.SetCharacterIndex 4; screen");
		var s = o.Split("main0003: Select character").Skip(1).Select(x => x.Substring(x.IndexOf("AddHpCoin"))).ToArray();
		Assert.Contains("StartButton", s[0]);
		Assert.Matches("menu0002.*\n.*\nBuyCharacter", s[1]); // normal class: the normal gift box or buy
		Assert.Matches("menu0002.*\n.*\nmenu0003.*\n.*\nBuyCharacter", s[2]); // unique: both boxes or buy
		Assert.Matches("AddHpCoin.*\n.*\nmenu0003.*\n.*\nBuyCharacter", s[3]); // legend: the special box or buy
		Assert.Matches("AddHpCoin.*\n.*\nBuyCharacter", s[4]); // only in-app purchase
		Assert.All(s.Skip(1), x => Assert.DoesNotContain("StartButton", x));
	}

	[Fact]
	public void AClickReachesOnlyAButtonThatIsShownAndInteractable()
	{
		var o = Run("call GameManager.SetCharacterIndex 3; wait 2; click StartButton; call GameManager.SetCharacterIndex 0; wait 2; "
			+ "click StartButton; wait 0.1; click Hard; click Easy; wait 0.1; call GameManager.GetLevel");
		Assert.Contains("StartButton: not clickable\nHard: not clickable\n", o); // a locked character's START, a locked difficulty
		Assert.Equal(new double[] { 1 }, Nums(o));
	}

	[Fact]
	public void TheDifficultyPanelOpensEasyAndTheRestWhenUnlocked()
	{
		var o = Run("call GameManager.DifficultySelect; wait 0.1; screen; call DataManager.UnlockDifficultyLevel Normal; "
			+ "key Escape; call GameManager.DifficultySelect; wait 0.1; screen");
		var first = o.Split("diff0012")[1];
		var second = o.Split("diff0012")[2];
		Assert.Equal(8, first.Split("Lock: [Lock]").Length - 1); // four buttons and their missions
		Assert.Matches("Label: EASY\nLabel: Best Score\nValue: 0\nMissionEasy", first);
		Assert.Equal(6, second.Split("Lock: [Lock]").Length - 1);
		Assert.Matches("Label: NORMAL\nLabel: Best Score\nValue: 0\nMissionNormal: \\[MissionNormal\\]\nmission0001: Score\nGuage: 0 / 4000", second);
	}

	[Fact]
	public void PlayingSpawnsEnemiesItemsABossThenGhostsUnderTheHud()
	{
		var o = Run(Easy + "; screen; call Player.SetGhost 99 true; wait 4; call ObjectPoolManager.GetActiveEnemyCount; "
			+ "wait 17; call ObjectPoolManager.GetActiveBossCount; call ObjectPoolManager.GetActiveGhostCount; "
			+ "wait 30; call ObjectPoolManager.GetActiveGhostCount; call ObjectPoolManager.GetActiveCoinCount; call ObjectPoolManager.GetActiveSkillPointCount; screen");
		Assert.Contains("PauseButton: [PauseButton]\nHp0: [HpFill]\nSkillGuage: [SkillGuage]\n" + Shown("SkillPoint", 0) + Shown("Score", 0) + Shown("Level", 1)
			+ Shown("PlayTime", "0.10") + "Label: EASY", o);
		var n = Nums(o);
		Assert.True(n[0] >= 1, "enemies");
		Assert.Equal(new double[] { 1, 0, 1 }, n[1..4]); // a boss at 20 s, a ghost 30 s later
		Assert.True(n[4] >= 1 && n[5] == 1, "coins and a skill point");
		Assert.Contains(Shown("PlayTime", "51.10"), o);
	}

	[Fact]
	public void LaserComesUpOnlyFromHellsLevel()
	{
		string Lasers(string play, int seconds) => string.Concat(Nums(Run("call GameManager.DifficultySelect; wait 0.1; call GameManager." + play
			+ "; wait 0.1; call Player.SetGhost 99 true" + string.Concat(Enumerable.Repeat("; wait 1; call ObjectPoolManager.GetActiveLaserAimCount", seconds)))));
		Assert.DoesNotContain("1", Lasers("PlayGameHard", 60)); // below level 16 enemies shoot up to Homing (and this run's boss, charms)
		Assert.Contains("1", Lasers("PlayGameHell", 12));
	}

	[Fact]
	public void MovingIntoTheWallCostsHpThenTheGhostTimeProtects()
	{
		var o = Run("call AdsManager.ShowAddHpAd; wait 1; " + Easy
			+ "; call Player.GetHp; axis Horizontal 1; wait 1.7; call Player.GetHp; screen; wait 1.5; call Player.GetHp; wait 3; screen");
		Assert.Equal(new double[] { 2, 1, 1 }, Nums(o));
		Assert.Contains("Hp0: [HpFill]\nHp1: [HpBlank]", o);
		Assert.Contains("cont0001: Will you be resurrected?", o); // the next wall hit after the ghost time
	}

	[Fact]
	public void AHitAfterTheGhostTimeEndsTheRunWithoutASecondContinue()
	{
		var o = Run(Easy + "; call Player.Damage 1; wait 2.5; screen; call AdsManager.ShowContinueAd; wait 0.1; call Player.GetHp; "
			+ "wait 4.5; call Player.Damage 1; call Player.GetHp; wait 1; call Player.Damage 1; wait 2.5; screen");
		Assert.Contains("cont0001: Will you be resurrected?", o);
		Assert.Equal(new double[] { 1, 1 }, Nums(o)); // revived with 5 s of ghost time
		Assert.Contains("over0001: Game Over", o);
	}

	[Fact]
	public void TheShieldTurnsBulletsOnTheBossAndABossAtZeroHpLevelsUp()
	{
		var o = Run(Easy + "; call SpawnManager.SpawnBoss; call SpawnManager.SetNextGhostSpawnTime 60; wait 0.1; call Boss.Damage 10; wait 0.1; "
			+ "call GameManager.GetLevel; call ObjectPoolManager.GetActiveBossCount; call ObjectPoolManager.GetActiveCoinCount; screen; "
			+ "call SpawnManager.SpawnBoss; wait 0.1; call Boss.Damage 20; wait 0.1; call SpawnManager.SpawnBoss; wait 0.1; call Boss.Shoot; wait 3; "
			+ "call DataManager.GetDataPlayScore; call Player.GetHp; call GameManager.PlayerDead; call DataManager.GetTotalBlockingCount");
		Assert.Contains(Shown("Score", 100) + Shown("Level", 2), o);
		var n = Nums(o);
		Assert.Equal(new double[] { 2, 0, 2 }, n[..3]); // the boss drops its bonus coin and one for its level
		Assert.Equal(new double[] { 306, 1, 6 }, n[3..]); // 100 + 200 for the bosses, 1 for each of six blocked bullets
		Assert.Contains("CombatText: 1 at", o); // the blocked bullets hit the boss
	}

	[Fact]
	public void TouchingACoinAGoldKeyAndASkillPointCollectsThem()
	{
		// seed 7 puts the key just below the player and the skill point to the right; the boss's coins drop above
		var o = Run(Easy + "; call Player.SetGhost 10 true; call SpawnManager.SpawnGoldKey; call SpawnManager.SpawnSkillPoint; "
			+ "call SpawnManager.SpawnBoss; call SpawnManager.SetNextGhostSpawnTime 60; wait 0.1; call Boss.Damage 10; "
			+ "axis Vertical 1; wait 1; axis Vertical -1; wait 1.3; axis Vertical 0; axis Horizontal 1; wait 1.3; axis Horizontal 0; screen; "
			+ "call DataManager.GetCoin; call DataManager.GetGoldKey; call Player.GetSkillPoint; call GameManager.PlayerDead; wait 2.5; screen");
		Assert.Contains(Shown("Coin", 6) + Shown("GoldKey", 1), o);
		Assert.Contains(Shown("SkillPoint", 10), o);
		Assert.Equal(new double[] { 6, 1, 10 }, Nums(o));
		Assert.Contains(Shown("PickCoin", 6) + Shown("PickGoldKey", 1), o);
	}

	[Fact]
	public void ABossCoinIsWorthTheDifficultysBonusPlusOneCoinAThirdOfTheLevel()
	{
		var o = Run("call GameManager.DifficultySelect; wait 0.1; call GameManager.PlayGameHard; call Player.SetGhost 10 true; call SpawnManager.SpawnBoss; "
			+ "call SpawnManager.SetNextGhostSpawnTime 60; wait 0.1; call Boss.Damage 110; call ObjectPoolManager.GetActiveCoinCount; axis Vertical 1; wait 1.2; "
			+ "call DataManager.GetCoin; call DataManager.GetDataPickCoinCount");
		Assert.Equal(new double[] { 5, 24, 24 }, Nums(o)); // level 11: 20 + 4 coins (a third of 11, rounded up)
	}

	[Fact]
	public void SkillPointsFillTheGaugeByTenAndAFullGaugeFiresTheSkill()
	{
		var o = Run("call GameManager.SetCharacterIndex 4; wait 1.5; " + Easy + "; call TimeManager.GetEnemyLifeTime; "
			+ "call Player.AddSkillPoint 10; call Player.AddSkillPoint 10; call Player.AddSkillPoint 10; call Player.AddSkillPoint 10; wait 0.1; screen; "
			+ "call Player.GetSkillPoint; call TimeManager.GetEnemyLifeTime; call Player.AddSkillPoint 10; call Player.GetSkillPoint; call TimeManager.GetEnemyLifeTime; "
			+ "wait 4.5; call Player.Damage 1; call Player.AddSkillPoint 50; call Player.GetSkillPoint; call TimeManager.GetEnemyLifeTime");
		Assert.Contains(Shown("SkillPoint", 40), o);
		Assert.Equal(new double[] { 1, 40, 1, 0, 0.5, 0, 1 }, Nums(o)); // nothing fills the gauge of a groggy player
	}

	[Theory]
	[InlineData(0, Easy + "; wait 0.4; call Player.AddSkillPoint 50; wait 1; call ObjectPoolManager.GetActiveBulletCount", "24")] // bullets for 3 s, before any enemy
	[InlineData(1, Easy + "; call SpawnManager.SpawnBoss; call SpawnManager.SetNextGhostSpawnTime 60; call Player.SetGhost 9 true; wait 2; "
		+ "call Player.AddSkillPoint 50; wait 2.5; call GameManager.GetLevel", "2")] // the trap kills the boss that came near
	[InlineData(2, Easy + "; " + Level3Boss + "; axis Vertical -1; wait 0.05; axis Vertical 0; call Player.AddSkillPoint 50; call Boss.Shoot; wait 2.2; "
		+ "call DataManager.GetDataPlayScore; call Player.GetHp", "303,0")] // three blocks, then the fourth bullet hits
	[InlineData(3, Easy + "; " + Level3Boss + "; call Player.AddSkillPoint 50; call Boss.Shoot; wait 2.1; call ObjectPoolManager.GetActiveCoinCount", "5")] // two coins from each boss killed, and a slowed bullet bombed into a coin
	[InlineData(4, "call AdsManager.ShowAddHpAd; wait 1; " + Easy + "; call Player.Damage 1; call Player.AddSkillPoint 50; call Player.GetHp; "
		+ "call TimeManager.GetEnemyLifeTime", "2,0.5")] // healed, enemies at half speed
	public void EachCharactersSkillDoesItsWork(int character, string commands, string expected)
	{
		var o = Run("call GameManager.SetCharacterIndex " + character + "; wait 1.5; " + commands);
		Assert.Equal(expected, string.Join(",", Nums(o).Select(v => v.ToString(CultureInfo.InvariantCulture))));
	}
}
