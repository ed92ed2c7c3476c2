/*
 * Plays puzzle 8, or the puzzle behind Button11 on the second page, in Scene1 with saved progress
 * that unlocks it. Each test fires power-ups from the HUD and checks the board, the move count,
 * the name shown and what each slot holds. LastBoard cuts out the final printed board, and Slots
 * prints each slot's holder.
 */
namespace Game.Tests;

// Puzzle 8 of the first pack fills the HUD slots with Clear Color, Black Hole and X Block; puzzle 31 with Blast and Nuke.
public class PowerUpTests
{
	/// <summary>
	/// The script ends inside puzzle 8 after a 3-second wait for the board.
	/// </summary>
	const string Start = "wait 2\nclick Panel (Main Menu)/Button (Play)\nwait 1\nclick Panel (Puzzle Packs)/Button (Pack 1)\nwait 1\nclick Panel (Puzzle Starter 1)/Button8\nwait 3\n";
	/// <summary>
	/// One show per HUD slot; each lists the power-up objects in that slot's holder with their
	/// visibility.
	/// </summary>
	const string Slots = "show Panel (HUD)/Button (Powerup 1)/Powerup Holder\nshow Panel (HUD)/Button (Powerup 2)/Powerup Holder\nshow Panel (HUD)/Button (Powerup 3)/Powerup Holder\n";

	// Puzzle 4 done unlocks puzzles up to 8 on the first page.
	static string Prefs() => Host.NewPrefs(("Casual_PackButtonData", "[{\"G\":1,\"Z\":4,\"S\":3}]"));

	static string LastBoard(string output)
	{
		// The offset 8 is the length of "> board\n", so the cut starts at the board's first row.
		int from = output.LastIndexOf("> board\n") + 8;
		// The cut ends 8 characters after "moves:", which keeps "moves: 1" whole; a two-digit
		// count would lose its last digit.
		return output.Substring(from, output.IndexOf("moves:", from) + 8 - from);
	}

	[Fact]
	public void ClearColourTakesTheTappedColourAndTheOtherSlotsSlideAlong()
	{
		// The second click comes while Clear Color waits for its block, so the Black Hole must not start.
		var output = Host.Run("Scene1", Start + "click Panel (HUD)/Button (Powerup 1)\nclick Panel (HUD)/Button (Powerup 2)\nwait 1\ntap 1 1\nwait 4\nboard\n" + Slots, Prefs());

		// Only the first slot's name appears, so the second click did not start the Black Hole.
		Assert.Contains("Label Vex text: Clear Color", output);
		Assert.DoesNotContain("Label Vex text: Black Hole", output);
		var board = LastBoard(output);
		// The leading space lets " r" also catch a red tile at the very start of the board, so no
		// red tile may remain anywhere.
		Assert.DoesNotContain(" r", " " + board);
		Assert.StartsWith(".. .. .. .. ..\n.. .. .. .. ..\ngM gS gT gC gD\n", board);
		Assert.Contains("moves: 1", board);
		// The used Clear Color is hidden, Black Hole and X Block each move up one slot, and slot 3
		// is left empty.
		Assert.Contains("Button (Powerup 1)/Powerup Holder shown\n  PowerUpClearColor(Clone) hidden\n  PowerUpBlackHole(Clone) shown\n", output);
		Assert.Contains("Button (Powerup 2)/Powerup Holder shown\n  PowerUpXBlock(Clone) shown\n", output);
		Assert.Contains("Button (Powerup 3)/Powerup Holder shown\n>", output);
	}

	[Fact]
	public void BlackHoleFiresAtOnceAndEmptiesItsSlot()
	{
		// Black Hole needs no tap; 6 seconds after the click the board is printed.
		var output = Host.Run("Scene1", Start + "click Panel (HUD)/Button (Powerup 2)\nwait 6\nboard\n" + Slots, Prefs());

		Assert.Contains("Label Vex text: Black Hole", output);
		Assert.StartsWith(".. .. .. .. ..\ngM .. .. .. gD\n", LastBoard(output));
		Assert.Contains("Button (Powerup 1)/Powerup Holder shown\n  PowerUpClearColor(Clone) shown\n", output);
		// Slot 2 shows the used Black Hole hidden with X Block moved into it, while Clear Color
		// stays in slot 1.
		Assert.Contains("Button (Powerup 2)/Powerup Holder shown\n  PowerUpBlackHole(Clone) hidden\n  PowerUpXBlock(Clone) shown\n", output);
	}

	[Fact]
	public void XBlockClearsBothDiagonalsThroughTheTappedBlock()
	{
		// The tap at 3 4 aims X Block at column 3, row 4, both counted from 1 at the bottom left.
		var output = Host.Run("Scene1", Start + "click Panel (HUD)/Button (Powerup 3)\nwait 1\ntap 3 4\nwait 4\nboard\n", Prefs());

		// The whole final board is compared, move count included.
		Assert.Equal(
			".. .. .. .. ..\n" +
			".. .. gT .. ..\n" +
			"gM gS rS gC gD\n" +
			"bC rM bM rT bT\n" +
			"pT pC yC pM pS\n" +
			"yS gS gT gC yM\n" +
			"rD rM rS rT rC\n" +
			"moves: 1", LastBoard(output));
	}

	[Fact]
	public void APowerUpNobodyAimsIsCancelledAndKeepsItsSlot()
	{
		// No tap follows the click; after 11 seconds the board is as it began with moves: 0, and
		// Clear Color is still in slot 1.
		var output = Host.Run("Scene1", Start + "click Panel (HUD)/Button (Powerup 1)\nwait 11\nboard\n" + Slots, Prefs());

		Assert.Contains("rD rM rS rT rC\nmoves: 0", LastBoard(output));
		Assert.Contains("Button (Powerup 1)/Powerup Holder shown\n  PowerUpClearColor(Clone) shown\n>", output);
		Assert.Contains("Button (Powerup 3)/Powerup Holder shown\n  PowerUpXBlock(Clone) shown\n", output);
	}

	[Fact]
	public void ThePowerUpTutorialOffersBlastThenNukeAndEachClearsBlocks()
	{
		// Thirty three-star entries, twenty with G 1 and ten with G 2, make the second page
		// playable.
		var pages = string.Join(",", Enumerable.Range(1, 20).Select(z => $"{{\"G\":1,\"Z\":{z},\"S\":3}}").Concat(Enumerable.Range(1, 10).Select(z => $"{{\"G\":2,\"Z\":{z},\"S\":3}}")));
		// Replaces the Button8 click with Next Page and Button11 on the second page, then
		// dismisses three tooltips.
		var start = Start.Replace("Button8", "Button (Next Page)\nwait 1\nclick Panel (Puzzle Starter 2)/Button11") + "click ToolTip\nwait 1\nclick ToolTip\nwait 1\nclick ToolTip\nwait 1\n";
		// Blast is aimed with tap 2 1; the Nuke that then fills the same first slot needs no tap
		// and gets 8 seconds.
		var output = Host.Run("Scene1", start + "click Panel (HUD)/Button (Powerup 1)\nwait 1\ntap 2 1\nwait 4\nboard\nclick Panel (HUD)/Button (Powerup 1)\nwait 8\nboard\n",
			Host.NewPrefs(("Casual_PackButtonData", "[" + pages + "]")));

		Assert.Contains("Label Vex text: Blast", output);
		Assert.Contains("gD gM gS pT pC\nbD bM bS yT yC\npD pM pS rT rC\nyD yM yS gM gD\nmoves: 1", output);
		Assert.Contains("Label Vex text: N U K E", output);
		Assert.Contains(".. .. .. .. ..\nmoves:", LastBoard(output));
		// The nuke empties the board, which ends the puzzle and shows the summary.
		Assert.Contains("Panel (Game Summary): shown", output);
	}
}
