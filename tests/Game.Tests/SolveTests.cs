/*
 * Plays pack 1 puzzles by script and checks the paid solve feature and the tutorial tooltips.
 * Spending a solve lowers the PuzzleSolves counter and adds the puzzle number to the
 * Casual_PackSolvePurchased list. A puzzle already in that list, or a tutorial puzzle, is expected
 * to show FREE and be solved without spending. Board dumps print rows of two-character cells with
 * ".." for empty, followed by a moves line. Tips and Steps turn the tooltip lines of a transcript
 * into a sequence that can be compared with the expected tutorial order.
 */
namespace Game.Tests;

public class SolveTests
{
	/// <summary>
	/// Seven rows of five empty cells followed by the moves line: the board expected once a
	/// replayed solve has finished.
	/// </summary>
	const string Cleared = ".. .. .. .. ..\n.. .. .. .. ..\n.. .. .. .. ..\n.. .. .. .. ..\n.. .. .. .. ..\n.. .. .. .. ..\n.. .. .. .. ..\nmoves";

	/// <summary>
	/// The puzzle number is appended to "Button", so Start(2) clicks Button2.
	/// </summary>
	static string Start(int puzzle) =>
		"wait 2\nclick Panel (Main Menu)/Button (Play)\nwait 1\nclick Panel (Puzzle Packs)/Button (Pack 1)\nwait 1\n" +
		$"click Panel (Puzzle Starter 1)/Button{puzzle}\nwait 3\n";

	/// <summary>
	/// Showing the Solve button prints its label, which holds either the remaining count or FREE,
	/// before it is clicked.
	/// </summary>
	const string Solve = "click Panel (HUD)/Button (Solve Puzzle)\nwait 1\nshow Panel (Solve)/Button (Solve)\nclick Panel (Solve)/Button (Solve)\n";

	static string Last(string output, string marker) => output.Substring(output.LastIndexOf(marker));

	// The tooltip lines the host printed: none at first, then each step's title and (none) once it is tapped away.
	static IEnumerable<string> Tips(string output) => output.Split('\n').Where(l => l.StartsWith("  tooltip: ")).Select(l => l.Substring(11));

	/// <summary>
	/// Starts with "(none)", then adds each title in markup with a trailing space followed by
	/// "(none)", so Steps("A") yields "(none)", "[A1C9DF]A[-] ", "(none)".
	/// </summary>
	static IEnumerable<string> Steps(params string[] titles) => new[] { "(none)" }.Concat(titles.SelectMany(t => new[] { "[A1C9DF]" + t + "[-] ", "(none)" }));

	[Fact]
	public void AFreeSolveSpendsOneSolveAndReplaysTheRecordedSolutionUntilTheBoardIsClear()
	{
		var prefs = Host.NewPrefs();
		// Carriage returns are removed so that the multi-line Contains checks match whatever line
		// endings the host wrote.
		var output = Host.Run("Scene1", Start(2) + Solve + "wait 12\nboard\nwait 30\nboard", prefs).Replace("\r", "");

		// With default prefs the label shows 5 solves; spending one leaves 4 and records puzzle 2
		// as "[2]".
		Assert.Contains("Label shown: Solve Puzzle (5)", output);
		var midway = output.Substring(output.IndexOf("> wait 12"));
		Assert.Contains(".. .. .. .. ..\ngM gS gT gC gD\n", midway);
		Assert.Contains(Cleared, Last(output, "> board"));
		Assert.Contains("Panel (Game Summary): shown", output);
		Assert.Contains("Summary Title text: Perfect", output);
		Assert.Equal("4", Host.Pref(prefs, "PuzzleSolves"));
		Assert.Equal("[2]", Host.Pref(prefs, "Casual_PackSolvePurchased"));
	}

	[Fact]
	public void WithNoSolvesLeftTheSolveOpensThePurchasePanelAndPausesTheGame()
	{
		var prefs = Host.NewPrefs(("PuzzleSolves", 0));
		// The tap made after the purchase panel opens must not change the board, so moves stays 0.
		var output = Host.Run("Scene1", Start(2) + Solve + "wait 3\nstatus\ntap 1 1\nboard", prefs).Replace("\r", "");

		Assert.Contains("Label shown: Solve Puzzle (0)", output);
		Assert.Contains("Panel (Purchases Solves): shown", output);
		Assert.Contains("volume 0, quality Good, time scale 0", output);
		Assert.Contains("gM gS gT gC gD\nrD rM rS rT rC\nmoves: 0", Last(output, "> board"));
		Assert.Equal("0", Host.Pref(prefs, "PuzzleSolves"));
		Assert.Null(Host.Pref(prefs, "Casual_PackSolvePurchased"));
	}

	[Fact]
	public void APuzzleSolvedBeforeIsSolvedAgainForFree()
	{
		// Puzzle 2 is found in the list "[7,2]" even though it is not first, and the list is left
		// unchanged.
		var prefs = Host.NewPrefs(("PuzzleSolves", 0), ("Casual_PackSolvePurchased", "[7,2]"));
		var output = Host.Run("Scene1", Start(2) + Solve + "wait 40\nboard", prefs).Replace("\r", "");

		Assert.Contains("Label shown: Solve Puzzle FREE", output);
		Assert.DoesNotContain("Panel (Purchases Solves): shown", output);
		Assert.Contains(Cleared, Last(output, "> board"));
		Assert.Equal("0", Host.Pref(prefs, "PuzzleSolves"));
		Assert.Equal("[7,2]", Host.Pref(prefs, "Casual_PackSolvePurchased"));
	}

	[Fact]
	public void TheFirstPuzzleTeachesStepByStepUntilEachTipIsTappedAwayThenTheGameBegins()
	{
		var steps = new[] { "Time Circle", "Solve Button", "Reset Button", "Pause Button", "FPS Low", "Chains" };
		// One click and wait dismisses each of the six tutorial steps in turn; only after that do
		// the five taps along row 1 play.
		var commands = Start(1) + string.Concat(steps.Select(_ => "click ToolTip\nwait 1\n")) + "tap 1 1\ntap 2 1\ntap 3 1\ntap 4 1\ntap 5 1\nwait 4\nboard";
		var output = Host.Run("Scene1", commands).Replace("\r", "");

		Assert.Equal(Steps(steps), Tips(output));
		Assert.Contains("ToolTip/Label text: [A1C9DF]Chains[-] \n\nYou must select a [A1C9DF]MINIMUM of FOUR blocks[-]", output);
		Assert.Contains("Label Vex text: Begin", output);
		Assert.Contains(".. .. .. .. ..\nrM rS rT rC rD\n", Last(output, "> board"));
	}

	[Fact]
	public void ATutorialHoldsTheBoardUntilItEndsAndItsPuzzleIsSolvedFree()
	{
		var prefs = Host.NewPrefs(("PuzzleSolves", 0));
		// Four taps are made while the tutorial is showing; the board printed afterwards must
		// still be in its start state with moves 0.
		var commands = Start(3) + "tap 1 1\ntap 2 1\ntap 3 1\ntap 4 1\nwait 4\nboard\nclick ToolTip\nwait 1\nclick ToolTip\nwait 1\n" + Solve + "wait 3";
		var output = Host.Run("Scene1", commands, prefs).Replace("\r", "");

		Assert.Equal(Steps("Matching Blocks", "Linking Blocks"), Tips(output));
		Assert.Contains("pS pT pC pD pM\nyM yS yT yC yD\ngD gM gS gT gC\nmoves: 0", output);
		Assert.Contains("Label Vex text: Begin", output);
		Assert.Contains("Label shown: Solve Puzzle FREE", output);
		Assert.DoesNotContain("Panel (Purchases Solves): shown", output);
		Assert.Equal("0", Host.Pref(prefs, "PuzzleSolves"));
		// A free tutorial solve must neither spend a solve nor create the purchased list.
		Assert.Null(Host.Pref(prefs, "Casual_PackSolvePurchased"));
	}
}
