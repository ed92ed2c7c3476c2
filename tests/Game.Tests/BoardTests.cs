/*
 * End-to-end tests that run a scene through Host.Run with a command script, sometimes with stored
 * preferences from Host.NewPrefs, and then assert on the text the run prints. Each script line is
 * echoed after "> ", so After cuts the output at the last echo of a command and later asserts see
 * only what followed it. A board prints top row first as five two-letter cells per row, with ".."
 * for an empty cell and "xx" for a dead block, followed by a moves line. Tap and drag coordinates
 * count columns from the left and rows from the bottom, as the traces below bear out.
 */
using System.Globalization;
using System.Text.RegularExpressions;

namespace Game.Tests;

// Packs, pages and the board of the first pack. Puzzle 2: rows of one colour (red at the bottom, green above);
// 4: a blue ring around a red block bottom-left; 5: bombs at (2,1) and (4,1); 7: glass at (2,4) and (4,4).
public class BoardTests
{
	/// <summary>
	/// Waits out the menu, then opens the first pack's page of puzzle buttons.
	/// </summary>
	const string ToPage = "wait 2\nclick Panel (Main Menu)/Button (Play)\nwait 1\nclick Panel (Puzzle Packs)/Button (Pack 1)\nwait 1\n";
	/// <summary>
	/// Taps the four left reds of puzzle 2's bottom row as one chain, then waits for the blast and
	/// the fall before printing.
	/// </summary>
	const string RedFour = "tap 1 1\ntap 2 1\ntap 3 1\ntap 4 1\nwait 3\nboard\n";
	/// <summary>
	/// Columns 1 to 4 drop one row, so greens reach the bottom, while column 5 keeps its red rC and
	/// is the only column still filled in the top row.
	/// </summary>
	const string AfterRedFour = ".. .. .. .. gD\ngM gS gT gC rC\nrD rM rS rT bT\nbC bD bM bS pS\npT pC pD pM yM\nyS yT yC yD gD\ngM gS gT gC rC\n";

	static string Start(int puzzle) => ToPage + "click Panel (Puzzle Starter 1)/Button" + puzzle + "\nwait 3\n";

	/// <summary>
	/// If the command was never echoed, LastIndexOf gives -1 and Substring throws, so a mistyped
	/// command ends the test with an exception rather than a false match.
	/// </summary>
	static string After(string output, string command) => output.Substring(output.LastIndexOf("> " + command));

	[Fact]
	public void PackPageShowsItsTitleStarsAndLockedPuzzlesAndPacks()
	{
		// Stored stars: entry Z 2 has S 1 and Z 3 has S 2, which the asserts below read as star
		// fills 0.33 on Button2 and 0.66 on Button3; Pack 6 is stored as not unlocked, so it shows
		// a BUY label.
		var prefs = Host.NewPrefs(("Casual_PackButtonData", "[{\"G\":1,\"Z\":1,\"S\":3},{\"G\":1,\"Z\":2,\"S\":1},{\"G\":1,\"Z\":3,\"S\":2}]"),
			("Packs", "[{\"Name\":\"Pack 4\",\"Unlocked\":true},{\"Name\":\"Pack 5\",\"Unlocked\":true},{\"Name\":\"Pack 6\",\"Unlocked\":false}]"));
		var output = Host.Run("Scene1", "wait 2\nclick Panel (Main Menu)/Button (Play)\nwait 1\nshow Panel (Puzzle Packs)/Button (Pack 6)\n"
			+ "click Panel (Puzzle Packs)/Button (Pack 1)\nwait 1\nshow Panel (Puzzle Starter 1)/Button2\nshow Panel (Puzzle Starter 1)/Button3\n"
			+ "click Panel (Puzzle Starter 1)/Button8\nclick Panel (HUD)/Button (Solve Puzzle)\nclick Panel (Puzzle Starter 1)/Button (Next Page)\nwait 1\nclick Panel (Puzzle Starter 2)/Button1", prefs);

		Assert.Contains("Button (Pack 6) shown\n  Label shown: Expert Pack 2\n  Label Buy shown: BUY\n", output);
		Assert.Contains("Panel (Puzzle Starter 1)/Label (Pack Title) text: Casual Pack", output);
		Assert.Contains("Button2 shown\n  Label shown: 2\n  Sprite (star) shown fill 0.33\n", output);
		Assert.Contains("Button3 shown\n  Label shown: 3\n  Sprite (star) shown fill 0.66\n", output);
		// Button8 is locked, so clicking it must not bring up the HUD.
		Assert.Contains("disabled: Panel (Puzzle Starter 1)/Button8", output);
		Assert.Contains("not shown: Panel (HUD)/Button (Solve Puzzle)", output);
		Assert.Contains("Panel (Puzzle Starter 2): shown", output);
		Assert.Contains("disabled: Panel (Puzzle Starter 2)/Button1", output);
	}

	[Fact]
	public void StartingAPuzzleBuildsTheBoardFromItsAsset()
	{
		var output = Host.Run("Scene1", Start(4) + "board");

		Assert.Contains("Panel (HUD): shown", output);
		Assert.Contains("> board\npM pS pT pC pD\nyD yM yS yT yC\ngC gD gM gS gT\nrT rC rD rM rS\nbT bC bD gS yS\nbS rC bC gM yM\nbM bS bT gD yD\nmoves: 0", output);
	}

	[Fact]
	public void TappedChainExplodesAndTheBlocksAboveFallAMismatchTurnsDeadAndAFarTapIsIllegal()
	{
		// After RedFour, gM at (1,1) and yT at (2,2) differ in both letters, so (2,2) turns dead
		// as xx; (5,6) is far from (1,1), so that tap gets Illegal Move and moves stays 5.
		var output = Host.Run("Scene1", Start(2) + RedFour + "tap 1 1\ntap 2 2\nwait 1\ntap 1 1\ntap 5 6\nwait 2\nboard");

		Assert.Contains(AfterRedFour + "moves: 5", output);
		Assert.Contains("Label Vex text: Illegal Move", After(output, "tap 5 6"));
		Assert.Contains("yS xx yC yD gD\ngM gS gT gC rC\nmoves: 5", After(output, "board"));
	}

	[Fact]
	public void InDrawModeADraggedChainExplodesOnReleaseAndDraggingOntoAMismatchTurnsItDead()
	{
		// SelectionModeToggle 1 switches to drag selection; the same chain and the same mismatch
		// must leave the same boards as the tap test.
		var output = Host.Run("Scene1", Start(2) + "drag 1,1 2,1 3,1 4,1\nwait 3\nboard\ndrag 1,1 2,2\nwait 1\nboard", Host.NewPrefs(("SelectionModeToggle", 1)));

		Assert.Contains(AfterRedFour + "moves: 5", output);
		Assert.Contains("yS xx yC yD gD\ngM gS gT gC rC\nmoves: 5", After(output, "board"));
	}

	[Fact]
	public void SelectionTimeoutSliderRunsDownAndAChainTooShortIsDroppedWithoutCost()
	{
		const string slider = "show Panel (HUD)/Progress Bar (Selection Timeout)\n";
		var output = Host.Run("Scene1", Start(2) + "tap 1 1\ntap 2 1\ntap 3 1\n" + slider + "wait 0.5\n" + slider + "wait 1\n" + slider + "board");

		// Pulls out the three slider readings; the E and minus in the pattern let a tiny value
		// printed like 1E-05 still parse.
		var values = Regex.Matches(output, @"Selection Timeout\) shown value ([0-9.E-]+)").Select(m => float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture)).ToArray();
		Assert.Equal(3, values.Length);
		Assert.InRange(values[0], 0.8f, 1f);
		Assert.InRange(values[1], 0.2f, 0.6f);
		Assert.Equal(0f, values[2]);
		// Three reds are too short a chain: the bottom three rows are unchanged and moves stays 0.
		Assert.Contains("yS yT yC yD yM\ngM gS gT gC gD\nrD rM rS rT rC\nmoves: 0", After(output, "board"));
	}

	[Fact]
	public void DeadBlocksNextToAChainOfTenAreTakenWithIt()
	{
		// The first pair, yS then gM, turns (1,2) dead. The ten taps run rD rM rS rT rC, gC, gD,
		// yD, yC, yT, each link keeping either the colour or the second letter, with diagonal
		// steps allowed, and the dead block beside (1,1) is cleared with them.
		var output = Host.Run("Scene1", Start(2) + "tap 1 3\ntap 1 2\nwait 1\nboard\n"
			+ "tap 1 1\ntap 2 1\ntap 3 1\ntap 4 1\ntap 5 1\ntap 4 2\ntap 5 2\ntap 4 3\ntap 3 3\ntap 2 3\nwait 4\nboard");

		Assert.Contains("xx gS gT gC gD\nrD rM rS rT rC\nmoves: 0", output);
		Assert.Contains(".. .. .. .. ..\n.. .. .. .. ..\ngM gS gT .. gD\nrD rM rS gC rC\nbC bD bM rT bT\npT pC pD bS pS\nyS gS gT pM yM\nmoves: 11", After(output, "board"));
	}

	[Fact]
	public void ClosingALoopClearsTheEnclosedBlockWithTheRing()
	{
		// Nine taps go round the ring and end back on (1,1); the asserted board has the top three
		// rows of columns 1 to 3 empty, so the ring and the block it enclosed, nine cells in all,
		// are gone and moves is 9.
		var output = Host.Run("Scene1", Start(4) + "tap 1 1\ntap 2 1\ntap 3 1\ntap 3 2\ntap 3 3\ntap 2 3\ntap 1 3\ntap 1 2\ntap 1 1\nwait 3\nboard");

		Assert.Contains(".. .. .. pC pD\n.. .. .. yT yC\n.. .. .. gS gT\npM pS pT rM rS\nyD yM yS gS yS\ngC gD gM gM yM\nrT rC rD gD yD\nmoves: 9", output);
	}

	[Fact]
	public void BombsPassThroughTheirStagesThenTurnTheirSurroundingsDead()
	{
		const string pieces = "show GamePieceContainer\n";
		// Snapshots of the piece container at 0, 16 and 31 seconds, then the board at 46 seconds:
		// each bomb shows its next stage at each snapshot, and at the end the bottom two rows are
		// all dead.
		var output = Host.Run("Scene1", Start(5) + pieces + "wait 16\n" + pieces + "wait 15\n" + pieces + "wait 15\nboard");

		// Splitting on the echo puts the output before the first show at index 0, and what
		// followed each show at indexes 1 to 3.
		var shown = output.Split("> " + pieces);
		Assert.Contains("  bomb1 shown\n", shown[1]);
		Assert.Contains("  bomb2 shown\n", shown[1]);
		Assert.Contains("  BombGamePiece2(Clone) shown\n  BombGamePiece2(Clone) shown\n", shown[2]);
		Assert.Contains("  BombGamePiece3(Clone) shown\n  BombGamePiece3(Clone) shown\n", shown[3]);
		Assert.Contains("bM bS bT bC bD\npD pM pS pT pC\nyC yD yM yS yT\ngT gC gD gM gS\nrS rT rC rD rM\nxx xx xx xx xx\nxx xx xx xx xx\nmoves: 2", output);
	}

	[Fact]
	public void AnEditorReplayOfABombBlastThatTurnedItsNeighbourBombDeadRunsWithoutError()
	{
		// Places two neighbouring bombs in the editor, records, sets them off, then replays the
		// recording.
		var output = Host.Run("PuzzleCreator", "wait 1\nselect Popup List (Block) BombBlock\ndraw 1 0\ndraw 2 0\nwait 5\nclick Button (Record)\nwait 1\n"
			+ "click Button (Explode Bomb Blocks)\nwait 4\nclick Button (Replay)\nwait 20");

		var replay = After(output, "click Button (Replay)");
		Assert.Contains("Button (Replay): shown", replay);
		// SceneRunner.Report writes a caught exception as "in Type.Method", so this checks that
		// nothing thrown inside a BombBlock method was reported during the replay.
		Assert.DoesNotContain("in BombBlock", replay);
	}

	[Fact]
	public void TappingGlassBreaksItAndTheBlocksAboveFall()
	{
		// Tapping the glass at (2,4) costs one move, and the blocks above it fall one row, leaving
		// a gap only at the top of column 2.
		var output = Host.Run("Scene1", Start(7) + "board\ntap 2 4\nwait 2\nboard", Host.NewPrefs(("Casual_PackButtonData", "[{\"G\":1,\"Z\":3,\"S\":3}]")));

		Assert.Contains("yT GG yD GG yS\n", output);
		Assert.Contains("rM .. rT rC rD\nbD rS bS bT bC\nyC bM yM yS yT\nyT yD yD GG yS\ngS gT gC gD gM\nrM rS rT rC rD\nbD bM bS bT bC\nmoves: 1", After(output, "board"));
	}

	[Fact]
	public void AGlassBlockTouchedInALitChainIsPassedOverInTapAndDrawMode()
	{
		const string unlocked = "[{\"G\":1,\"Z\":3,\"S\":3}]";
		// The same chain is entered once by taps and once by drag; both runs must print no error
		// and keep the glass in place at (2,4) and (4,4).
		var tapped = Host.Run("Scene1", Start(7) + "tap 1 4\ntap 2 4\ntap 2 3\ntap 3 3\ntap 4 3\nwait 3\nboard", Host.NewPrefs(("Casual_PackButtonData", unlocked)));
		var dragged = Host.Run("Scene1", Start(7) + "drag 1,4 2,4 2,3 3,3 4,3\nwait 3\nboard", Host.NewPrefs(("Casual_PackButtonData", unlocked), ("SelectionModeToggle", 1)));

		foreach (var output in new[] { tapped, dragged })
		{
			Assert.DoesNotContain("Error:", output);
			Assert.Contains("yC GG yM GG yS\ngS .. yD .. gM\n", output);
		}
	}

	[Fact]
	public void APuzzleStartsOnlyInPortraitAndTurningTheDeviceTurnsGravityAndTheBackground()
	{
		// The device is turned left before a puzzle starts, so the splash asks for portrait;
		// turning back starts loading. Turning left during play moves the lone top block gD over
		// to column 1, makes moves 6 and turns the background by 270.
		var output = Host.Run("Scene1", ToPage + "tilt left\nclick Panel (Puzzle Starter 1)/Button2\nwait 3\ntilt portrait\nwait 1\n" + RedFour + "tilt left\nwait 3\nboard\nshow Background");

		Assert.Contains("Panel (Splash 2)/Button/Label text: Please Rotate Device to PORTRAIT position.", output);
		Assert.Contains("Panel (Splash 2)/Button/Label text: LOADING", After(output, "tilt portrait"));
		Assert.Contains(AfterRedFour + "moves: 5", output);
		Assert.Contains("> board\ngD .. .. .. ..\ngM gS gT gC rC\n", output);
		Assert.Contains("moves: 6", After(output, "board"));
		Assert.Contains("Background shown turned 270\n", output);
	}
}
