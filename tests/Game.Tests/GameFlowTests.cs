/*
 * Plays first-pack puzzles in Scene1 through Host.Run and checks the summary, saved stars, ads on
 * the way to the next puzzle, reset, play again and pause. Start walks the menus into a puzzle and
 * ClearRows clears it. Tests that pass a prefs folder read saved values back with Host.Pref after
 * the run. Status matches printed status lines, and Count counts repeated panel lines.
 */
using System.Text.RegularExpressions;

namespace Game.Tests;

// Puzzles 2 and 3 of the first pack are rows of one colour: each row goes with five taps and the chain timer.
// Puzzle 3 holds a recorded solution of 42 moves and opens with two tutorial tips.
public class GameFlowTests
{
	/// <summary>
	/// Walks the menus to pack 1 and the chosen puzzle button; only puzzle 3 adds two ToolTip
	/// clicks to dismiss its tips before play.
	/// </summary>
	static string Start(int puzzle) => "wait 2\nclick Panel (Main Menu)/Button (Play)\nwait 1\nclick Panel (Puzzle Packs)/Button (Pack 1)\nwait 1\nclick Panel (Puzzle Starter 1)/Button" + puzzle + "\nwait 3\n"
		+ (puzzle == 3 ? "click ToolTip\nwait 1\nclick ToolTip\nwait 1\n" : "");

	/// <summary>
	/// Seven passes of five taps along the bottom row, each followed by a 2-second wait, then 3
	/// more seconds for the summary.
	/// </summary>
	static readonly string ClearRows = string.Concat(Enumerable.Repeat("tap 1 1\ntap 2 1\ntap 3 1\ntap 4 1\ntap 5 1\nwait 2\n", 7)) + "wait 3\n";

	/// <summary>
	/// True when a status echo is followed by the given volume and time scale with any one-word
	/// quality; for example "volume 0, quality Fast, time scale 0," matches volume 0 and time scale
	/// 0.
	/// </summary>
	static bool Status(string output, int volume, int timeScale) => Regex.IsMatch(output, $"> status\nvolume {volume}, quality \\w+, time scale {timeScale},");

	/// <summary>
	/// Counts non-overlapping occurrences by how far the text shrinks when they are removed: "abab"
	/// with "ab" loses 4 characters, and 4 / 2 = 2.
	/// </summary>
	static int Count(string text, string part) => (text.Length - text.Replace(part, "").Length) / part.Length;

	[Fact]
	public void ClearingTheBoardShowsThePerfectSummaryAndThePackPageShowsTheStars()
	{
		var prefs = Host.NewPrefs();
		// After the summary the run goes back through the main menu to the pack page, so Button3
		// is printed with its star from saved data.
		var output = Host.Run("Scene1", Start(3) + ClearRows + "show Panel (Game Summary)\nclick Panel (Game Summary)/Button (Main Menu)\nwait 2\n"
			+ "click Panel (Main Menu)/Button (Play)\nwait 1\nclick Panel (Puzzle Packs)/Button (Pack 1)\nwait 1\nshow Panel (Puzzle Starter 1)/Button3", prefs);

		Assert.Contains("  Sprite (3star) shown fill 1\n  Summary Title shown: Perfect\n  Subtitle shown: Excellent job\n", output);
		Assert.Contains("Panel (Main Menu): shown", output);
		Assert.Contains("Button3 shown\n  Label shown: 3\n  Sprite (star) shown fill 1\n", output);
		// The saved list holds a single entry, for this puzzle with three stars.
		Assert.Equal("[{\"G\":1,\"Z\":3,\"S\":3}]", Host.Pref(prefs, "Casual_PackButtonData"));
	}

	// Each turn of the device counts a move; a saved better score is never lowered.
	[Theory]
	[InlineData(4, "Good", "but not quite perfect", "0.66")]
	[InlineData(5, "Complete", "but you can complete it in fewer moves", "0.33")]
	public void ExtraMovesCostStarsAndTheSavedBestStays(int turns, string title, string subtitle, string fill)
	{
		var prefs = Host.NewPrefs(("Casual_PackButtonData", "[{\"G\":1,\"Z\":3,\"S\":3}]"));
		// Each tilt left and back to portrait adds a move before the rows are cleared: four turns
		// give fill 0.66 and five give 0.33.
		var output = Host.Run("Scene1", Start(3) + string.Concat(Enumerable.Repeat("tilt left\ntilt portrait\n", turns)) + ClearRows + "show Panel (Game Summary)", prefs);

		Assert.Contains($"  Sprite (3star) shown fill {fill}\n  Summary Title shown: {title}\n  Subtitle shown: {subtitle}\n", output);
		// The prefs start with three stars for this puzzle and still hold them after the worse
		// result.
		Assert.Equal("[{\"G\":1,\"Z\":3,\"S\":3}]", Host.Pref(prefs, "Casual_PackButtonData"));
	}

	[Fact]
	public void NextPuzzleWaitsBehindTheLocalAdThenLoadsTheNextPuzzle()
	{
		var prefs = Host.NewPrefs(("ISU", 0), ("Ads", 1), ("GameVersion", "Free"));
		// The seed fixes the random choice made on Next, so the run repeats the same pause-ad
		// path; status is read while that panel is up and again after Resume.
		var output = Host.Run("Scene1", Start(2) + ClearRows + "seed 9\nclick Panel (Game Summary)/Button (Next)\nwait 2\nstatus\n"
			+ "click Panel (Pause Ad)/Button (Resume)\nwait 3\nstatus\nboard", prefs);

		Assert.Contains("Panel (Pause Ad): shown", output);
		// Volume and time scale are both 0 while the ad panel is up and both 1 after Resume.
		Assert.True(Status(output, 0, 0));
		Assert.True(Status(output, 1, 1));
		// The next puzzle's first printed row and its tutorial tooltip confirm that it was loaded.
		Assert.Contains("> board\nyM yS yT yC yD\n", output);
		Assert.Contains("tooltip: [A1C9DF]Matching Blocks", output);
	}

	// The other two ways to the next puzzle: the interstitial when not ad-free, and no ad at all when ad-free.
	[Theory]
	[InlineData(1, 41, true)]
	[InlineData(0, 9, false)]
	public void NextPuzzleWithTheInterstitialOrNoAd(int ads, int seed, bool interstitial)
	{
		// Ads on goes with the Free version and ads off with Full; each row's seed fixes the
		// random ad choice.
		var prefs = Host.NewPrefs(("ISU", 0), ("Ads", ads), ("GameVersion", ads == 1 ? "Free" : "Full"));
		var output = Host.Run("Scene1", Start(2) + ClearRows + "seed " + seed + "\nclick Panel (Game Summary)/Button (Next)\nwait 3\nboard", prefs);

		// The interstitial call is printed only in the ads-on row.
		Assert.Equal(interstitial, output.Contains("[MoPub] showInterstitalAd"));
		Assert.DoesNotContain("Panel (Pause Ad): shown", output);
		Assert.Contains("> board\nyM yS yT yC yD\n", output);
	}

	[Fact]
	public void PlayAgainRebuildsThePuzzleAndItsSummaryShowsAgain()
	{
		var output = Host.Run("Scene1", Start(2) + ClearRows + "click Panel (Game Summary)/Button (Play Again)\nwait 4\nboard\n" + ClearRows);

		// After Play Again the board starts as the puzzle began, and clearing it again brings a
		// second summary with a second Next button.
		Assert.Contains("> board\ngM gS gT gC gD\nrD rM rS rT rC\n", output);
		Assert.Equal(2, Count(output, "Panel (Game Summary): shown"));
		Assert.Equal(2, Count(output, "Panel (Game Summary)/Button (Next): shown"));
		Assert.DoesNotContain("Exception", output);
	}

	[Fact]
	public void ResetRebuildsTheBoardAsItStarted()
	{
		var output = Host.Run("Scene1", Start(2) + "board\ntap 1 1\ntap 2 1\ntap 3 1\ntap 4 1\ntap 5 1\nwait 2\ntap 1 1\ntap 2 1\n"
			+ "click Panel (HUD)/Button (Reset Puzzle)\nwait 3\nboard");

		// The text from the first board echo up to its move count is the starting board.
		int first = output.IndexOf("> board\n");
		var start = output.Substring(first, output.IndexOf("moves:", first) - first);
		// Searching from first + 1 drops the ">" of that first echo, so the match must come from
		// the board printed after Reset, with its count back at 0.
		Assert.Contains(start + "moves: 0", output.Substring(first + 1));
		// Reset also shows the first power-up button again.
		Assert.Contains("Panel (HUD)/Button (Powerup 1): shown", output.Substring(output.IndexOf("Reset Puzzle)\n")));
	}

	[Fact]
	public void PauseResumeAndQuitToTheMainMenu()
	{
		var output = Host.Run("Scene1", Start(2) + "click Panel (HUD)/Button (Pause)\nwait 1\nstatus\nclick Panel (Pause)/Button (Resume)\nwait 1\nstatus\n"
			+ "click Panel (HUD)/Button (Pause)\nwait 1\nclick Panel (Pause)/Button (Main Menu)\nwait 10\nstatus\nshow Panel (Main Menu)");

		Assert.True(Status(output, 0, 0));
		// Only the status after the first Resume click is checked for volume 1 and time scale 1.
		Assert.True(Status(output.Substring(output.IndexOf("Button (Resume)\n")), 1, 1));
		Assert.Contains("Panel (Parent)/Panel (Main Menu) shown\n", output);
		// After leaving through the pause panel and waiting 10 seconds, the main menu's Play
		// button appears in the last show listing.
		Assert.Contains("  Button (Play) shown\n", output.Substring(output.LastIndexOf("> show")));
	}

	[Fact]
	public void ResumeKeepsTheSoundOffWhenTheSettingIsOff()
	{
		var output = Host.Run("Scene1", Start(2) + "click Panel (HUD)/Button (Pause)\nwait 1\nclick Panel (Pause)/Button (Resume)\nwait 1\nstatus", Host.NewPrefs(("SoundToggle", 1)));

		// With the saved sound setting at 1, Resume brings the time scale back to 1 but leaves the
		// volume at 0.
		Assert.True(Status(output, 0, 1));
	}
}
