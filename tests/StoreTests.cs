/*
 * Drives the game with semicolon-separated HostRun scripts and checks the store screen, purchases,
 * restores and interstitial ads against the captured output. Every test but the last runs in its
 * own process without paid billing, so each purchase there fails. The last test sets
 * UnityPurchasing.Paid and uses RunHere so that the flag reaches the running game. Values gathers
 * what the script's getters print, and After narrows a check to the last screen dump that follows
 * a marker.
 */
using Xunit;

// Issue 6: the in-app store on the billing stand-in: prices, purchases, restore, remove-ads.
public class StoreTests
{
	/// <summary>
	/// Script prefixes from HostRun that bring the game to where a test starts; tests append
	/// commands straight after them.
	/// </summary>
	const string Start = HostRun.Start, Menu = HostRun.Menu;
	/// <summary>
	/// Matched exactly, colour tags included, so any change to the on-screen error text breaks
	/// these checks.
	/// </summary>
	const string Failed = "Text: <color=#FF0000>Purchase failed: unknown item code</color>";
	// Seven games, each ended at once and back to character select: the interstitial's count (4 to 7) runs out.
	static readonly string Games = string.Concat(Enumerable.Repeat("call GameManager.PlayGameEasy; wait 0.5; call GameManager.PlayerDead; wait 3; call GameManager.CharSelect; wait 0.5; ", 7));

	/// <summary>
	/// Space-separated results of the script's getters, in call order, e.g. four getters giving "0
	/// 0 False False".
	/// </summary>
	static string Values(string output) => HostRun.Values(output);

	/// <summary>
	/// LastIndexOf keeps only the final dump from the marker on; a missing marker gives -1, and
	/// Substring then throws.
	/// </summary>
	static string After(string output, string marker) => output.Substring(output.LastIndexOf(marker));

	[Fact]
	public void StoreShowsEachProductsPriceAndDescription()
	{
		// The first dump shows the menu store and the second the character screen for index 4,
		// where the buy button's price is written as "$ 0.99" with a space.
		var o = HostRun.Run(Menu + "screen; call UIManager.HideMenuUI; call GameManager.SetCharacterIndex 4; wait 1; screen");
		Assert.Contains("Store_coin2: [Store_coin2]\nDescription: 4000<color=#FF0000> +1000</color>\nPrice: $0.99", o);
		Assert.Contains("Store_goldkey4: [Store_goldkey4]\nDescription: 8<color=#FF0000> +3</color>\nPrice: $0.99", o);
		Assert.Contains("Store_removeads: [Store_removeads]\nLabel: Remove Ads\nDescription: \nPrice: $0.99", o);
		Assert.Contains("BuyCharacter: [BuyCharacter]\nPrice: $ 0.99", o);
	}

	[Fact]
	public void UnpaidPurchaseFailsAndGrantsNothing()
	{
		var o = HostRun.Run(Start + "call GameManager.SetCharacterIndex 4; wait 1; call InAppPurchaser.BuyCharacter; " +
			"call InAppPurchaser.BuyCoinTier 1; call InAppPurchaser.BuyKeyTier 4; call InAppPurchaser.BuyRemoveAds; screen; " +
			"call DataManager.GetCoin; call DataManager.GetGoldKey; call DataManager.GetRemoveAds; call DataManager.HasUnlockIndexName n_ch_0006_unique");
		// No coins, no keys, ads still on, and the character still locked.
		Assert.Equal("0 0 False False", Values(o));
		Assert.Contains(Failed, o);
		// The buy button is still on the last character-select screen, so the character was not
		// unlocked.
		Assert.Contains("BuyCharacter: [BuyCharacter]", After(o, "main0003"));
		// "Count: +" is the text of a granted reward, so no reward was shown.
		Assert.DoesNotContain("Count: +", o);
	}

	[Fact]
	public void RestoreFindsNoReceiptAndAndroidRestoresByItself()
	{
		var o = HostRun.Run(Start + "call InAppPurchaser.NonConsumableRestorePurchase; screen; call DataManager.GetRemoveAds; " +
			"call InAppPurchaser.RestorePurchase; screen");
		Assert.Contains("Text: <color=#00FF00>Restore Purchase Success</color>", o);
		// The restore reports success yet finds no receipt, so remove-ads stays False.
		Assert.Equal("False", Values(o));
		Assert.Contains("RestorePurchases FAIL. Not supported on this platform. Current = Android", o);
	}

	[Fact]
	public void InterstitialShowsEveryFewGamesWhileAdsAreOn()
	{
		Assert.Contains("AdMob: interstitial shown and closed", HostRun.Run(Start + Games));
	}

	// The only run inside the test process: the billing stand-in switched to paid.
	[Fact]
	public void PaidPurchasesGrantWhatTheyAreFor()
	{
		// A static flag, set before RunHere because only the in-process run reads it.
		UnityEngine.Purchasing.UnityPurchasing.Paid = true;
		var o = HostRun.RunHere(Menu + "call InAppPurchaser.BuyCoinTier 1; call InAppPurchaser.BuyCoinTier 2; call InAppPurchaser.BuyCoinTier 3; " +
			"call InAppPurchaser.BuyCoinTier 4; screen; call DataManager.GetCoin; call InAppPurchaser.BuyKeyTier 1; call InAppPurchaser.BuyKeyTier 2; " +
			"call InAppPurchaser.BuyKeyTier 3; call InAppPurchaser.BuyKeyTier 4; screen; call DataManager.GetGoldKey; " +
			"call InAppPurchaser.BuyRemoveAds; call DataManager.GetRemoveAds; call InAppPurchaser.BuyRemoveAds; screen; " +
			"call UIManager.HideMenuUI; call GameManager.SetCharacterIndex 4; wait 1; call InAppPurchaser.BuyCharacter; " +
			"call DataManager.HasUnlockIndexName n_ch_0006_unique; call InAppPurchaser.NonConsumableRestorePurchase; screen; call DataManager.GetCoin; " +
			"call GameManager.CharSelect; wait 0.5; " + Games);
		// The four coin tiers add up to 26000 and the four key tiers to 26; remove-ads and the
		// unlock are True, and the restore leaves coins at 26000.
		Assert.Equal("26000 26 True True 26000", Values(o));
		Assert.Contains("Count: +11000", o);
		Assert.Contains("Count: +11\n", o);
		// The second remove-ads purchase hits an item that is already owned.
		Assert.Contains("Text: <color=#FF0000>You already purchased this.</color>", o);
		// After the character is bought, the start button replaces the buy button.
		Assert.Contains("StartButton: [StartButton]", After(o, "main0003"));
		Assert.Contains("Restore Purchase Success", o);
		// With ads removed, the seven games that otherwise trigger the interstitial show none.
		Assert.DoesNotContain("interstitial", o);
	}
}
