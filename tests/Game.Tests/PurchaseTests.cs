/*
 * Walks the store panels of Scene1 and checks the purchase calls, the results shown and the ad,
 * pack and solve values saved in prefs. Full-game tests run the host as a separate process with
 * Host.Run. Free-install tests call RunFreeInProcess, which loads the host into this process so
 * the test can first set the store target and the billing answer in statics. Two in-process runs
 * can share one prefs folder, so the second starts from what the first saved.
 */
using System.Reflection;
using DataContracts;
using UnityEngine;

namespace Game.Tests;

// The in-process runs share the engine stand-in's statics: keep them in one collection.
[Collection("In-process host")]
public class PurchaseTests
{
	const string ToPacks = "wait 2\nclick Panel (Main Menu)/Button (Play)\nwait 1\n";
	/// <summary>
	/// Opens puzzle 2, then Solve Puzzle and Buy Solves, to reach the solve store.
	/// </summary>
	const string ToSolveStore = ToPacks + "click Panel (Puzzle Packs)/Button (Pack 1)\nwait 1\nclick Panel (Puzzle Starter 1)/Button2\nwait 3\n" +
		"click Panel (HUD)/Button (Solve Puzzle)\nwait 1\nclick Panel (Solve)/Button (Buy Solves)\nwait 1\n";

	// A free install that has started before: packs 4-6 locked, ads on.
	static string FreeInstall() => Host.NewPrefs(("ISU", 0), ("GameVersion", "Free"), ("Ads", 1),
		("Packs", "[{\"Name\":\"Pack 4\",\"Unlocked\":false},{\"Name\":\"Pack 5\",\"Unlocked\":false},{\"Name\":\"Pack 6\",\"Unlocked\":false}]"));

	// The host's own start run in this process, so that the test alone chooses the free target and a paying billing
	// stand-in; the scene stays loaded afterwards.
	static string RunFreeInProcess(string commands, string prefsDir, bool paid)
	{
		// The commands go in a file with quit appended, and its path is the second argument to the
		// entry point; standard input is not used.
		var file = Path.Combine(prefsDir, "commands.txt");
		File.WriteAllText(file, commands + "\nquit\n");
		// PREFS_DIR is set before Reload so PlayerPrefs reads this test's folder rather than one
		// from an earlier run.
		Environment.SetEnvironmentVariable("PREFS_DIR", prefsDir);
		PlayerPrefs.Reload();
		PurchaseItems.AppTartet = ApplicationTarget.GooglePlayFree;
		IABAndroid.TestAnswersPaid = paid;
		var output = new StringWriter();
		var console = Console.Out;
		Console.SetOut(output);
		// Output is captured by swapping Console.Out, and the entry point runs through the whole
		// script before returning.
		try { Assembly.Load("host").EntryPoint.Invoke(null, new object[] { new[] { "Scene1", file } }); }
		finally
		{
			Console.SetOut(console);
			// The finally block restores the console and puts the statics back to the full target
			// with unpaid answers and an empty StoreItems, even if the run throws, so later tests
			// in the collection start the same way.
			PurchaseItems.StoreItems.Clear();
			PurchaseItems.AppTartet = ApplicationTarget.GooglePlayFull;
			IABAndroid.TestAnswersPaid = false;
		}
		return output.ToString();
	}

	[Fact]
	public void BuyingSolvesIsCancelledAndTheStoreReturnsToTheSolvePanel()
	{
		var prefs = Host.NewPrefs();
		var output = Host.Run("Scene1", ToSolveStore + "click Panel (Purchases Solves)/Button (Solve 5)\nwait 4\nshow Panel (Purchase Process)\n" +
			"click Panel (Purchase Process)/Button (Back)\nshow Panel (Purchase Process)\nclick Panel (Purchases Solves)/Button (Back)\nwait 1\nshow Panel (Solve)", prefs);

		// The default full target asks for its five-solve product, and the purchase ends
		// cancelled.
		Assert.Contains("[IABAndroid] purchaseProduct com.zenvoro.vexpuzzles.5solve", output);
		Assert.Contains("Panel (Purchase Process) shown\n  Label shown: Purchase Cancelled.", output);
		// After Back, the process panel is off screen and its label reads Please Wait again.
		Assert.Contains("Panel (Purchase Process) off screen\n  Label off screen: Please Wait", output);
		Assert.Contains("Panel (Solve) shown", output);
		Assert.Contains("Solve Puzzle (5)", output);
		// Nothing was bought, so no solve count was saved.
		Assert.Null(Host.Pref(prefs, "PuzzleSolves"));
	}

	[Fact]
	public void AFullGameOwnsItsPacksShowsNoAdsAndRestoreFindsNoPurchases()
	{
		var prefs = Host.NewPrefs();
		// Pack 4 is already purchased and its button is disabled, so clicking it prints
		// "disabled"; Restore then gets 16 seconds to answer.
		var output = Host.Run("Scene1", ToPacks + "click Panel (Puzzle Packs)/Button (Store)\nwait 1\nshow Panel (Purchases 1)/Button (Pack 4)\n" +
			"click Panel (Purchases 1)/Button (Pack 4)\nclick Panel (Purchases 1)/Button (Restore)\nwait 16\nshow Panel (Purchase Process)\n" +
			"click Panel (Purchase Process)/Button (Back)\nclick Panel (Purchases 1)/Button (Back)\nwait 1\nshow Panel (Puzzle Packs)", prefs);

		Assert.Contains("Label Purchased shown: PURCHASED", output);
		Assert.Contains("disabled: Panel (Purchases 1)/Button (Pack 4)", output);
		Assert.Contains("Label shown: No purchases found.", output);
		Assert.Contains("Panel (Puzzle Packs) shown", output);
		Assert.DoesNotContain("createBanner", output);
		// Even from an empty prefs folder, the full game saves Pack 4 as unlocked.
		Assert.Contains("\"Name\":\"Pack 4\",\"Unlocked\":true", Host.Pref(prefs, "Packs"));
	}

	[Fact]
	public void WithAdsOnTheBannerAndInterstitialAreAskedForAndAPuzzleHidesTheBanner()
	{
		var output = Host.Run("Scene1", ToPacks + "click Panel (Puzzle Packs)/Button (Pack 1)\nwait 1\nclick Panel (Puzzle Starter 1)/Button2", FreeInstall());

		Assert.Contains("[MoPub] requestInterstitalAd YOUR_ANDROID_PHONE_FULLSCREEN_AD_UNIT_ID", output);
		Assert.Contains("[MoPub] createBanner YOUR_ANDROID_PHONE_BANNER_AD_UNIT_ID BottomCenter", output);
		// hideBanner True is the first line printed after the puzzle button echo.
		Assert.Contains("> click Panel (Puzzle Starter 1)/Button2\n[MoPub] hideBanner True", output);
		Assert.DoesNotContain("destroyBanner", output);
	}

	[Fact]
	public void InAFreeGameACancelledPackStaysLockedAndAPaidOneUnlocksItAndStopsTheAds()
	{
		var prefs = FreeInstall();
		var buyPack4 = "click Panel (Puzzle Packs)/Button (Pack 4)\nwait 4\nshow Panel (Purchase Process)\nclick Panel (Purchase Process)/Button (Back)\nwait 1\n";
		// In the first run the billing answer is unpaid, so the purchase is cancelled, Pack 4
		// still shows Buy and Ads stays 1.
		var cancelled = RunFreeInProcess(ToPacks + buyPack4 + "show Panel (Puzzle Packs)/Button (Pack 4)\nwait 3", prefs, false);
		Assert.Contains("Label shown: Purchase Cancelled.", cancelled);
		Assert.Contains("Label Buy shown: BUY", cancelled);
		Assert.Equal("1", Host.Pref(prefs, "Ads"));
		Assert.DoesNotContain("destroyBanner", cancelled);

		// The second run uses the same prefs with a paid answer: the purchase succeeds, the banner
		// is hidden then destroyed, and the next Pack 4 click opens a puzzle page.
		var paid = RunFreeInProcess(ToPacks + buyPack4 + "wait 3\nclick Panel (Puzzle Packs)/Button (Pack 4)\nwait 1", prefs, true);
		Assert.Contains("[IABAndroid] purchaseProduct com.zenvoro.vexpuzzlesfree.easypack", paid);
		Assert.Contains("Label shown: Purchase Successful!", paid);
		Assert.Contains("[MoPub] hideBanner True\n[MoPub] destroyBanner", paid);
		Assert.Contains("Panel (Puzzle Starter 1): shown", paid);
		// Only Pack 4 changes in the saved list, and Ads drops to 0.
		Assert.Equal("[{\"Name\":\"Pack 4\",\"Unlocked\":true},{\"Name\":\"Pack 5\",\"Unlocked\":false},{\"Name\":\"Pack 6\",\"Unlocked\":false}]", Host.Pref(prefs, "Packs"));
		Assert.Equal("0", Host.Pref(prefs, "Ads"));
	}

	[Fact]
	public void PaidSolvesAreAddedAndTheSamsungManagerAnswersCancelled()
	{
		var prefs = FreeInstall();
		// A paid five-solve purchase leaves PuzzleSolves at 10 and also turns Ads off.
		var output = RunFreeInProcess(ToSolveStore + "click Panel (Purchases Solves)/Button (Solve 5)\nwait 4\nshow Panel (Purchase Process)", prefs, true);
		Assert.Contains("[IABAndroid] purchaseProduct com.zenvoro.vexpuzzlesfree.5solve", output);
		Assert.Equal("10", Host.Pref(prefs, "PuzzleSolves"));
		Assert.Equal("0", Host.Pref(prefs, "Ads"));

		// The scene stays loaded after RunFreeInProcess returns, so its objects can be found and
		// driven directly; SceneRunner.Run(4f) is called between the purchase and DeactivateTools.
		var samsung = GameObject.Find("SamsungPurchaseManagerPlugin").GetComponent<SamsungPurchaseManager>();
		samsung.ActivateTools();
		samsung.MakePurchase("com.zenvoro.vexblockslite.coinpack10");
		SceneRunner.Run(4f);
		samsung.DeactivateTools();
		// This manager's purchase ends with the cancel text, and the saved solve count stays at
		// 10.
		Assert.Equal("Transaction canceled by user.\n\n\nTap Here \nto Close", GameObject.Find("Panel (Samsung Purchase Process)/Label").GetComponent<UILabel>().text);
		Assert.Equal("10", Host.Pref(prefs, "PuzzleSolves"));
	}
}
