/*
 * Drives the puzzle creator scene through Host.Run with typed command scripts and checks the
 * printed map grids, boards and button and panel states. Tests build their scripts from the shared
 * map and move constants or from their own draws. After narrows each assertion to what follows the
 * last use of a command. Draw takes a 0-based column and row while tap counts from 1, so draw 0 0
 * and tap 1 1 name the same bottom-left cell.
 */
namespace Game.Tests;

// The puzzle creator as a player uses it: draw a map, record a solution, replay it, reset, help.
public class EditorTests
{
	// Four red dots on the bottom row and a blue circle above the first; "Button (Record)" appears about 5 s after start.
	const string RedRowMap = "wait 1\nselect Popup List (Block) redDotBlock\ndraw 0 0\ndraw 1 0\ndraw 2 0\ndraw 3 0\n"
		+ "select Popup List (Block) blueCircleBlock\ndraw 0 1\nselect Popup List (PowerUp1) Nuke\nwait 5\nclick Button (Record)\nwait 1\n";
	/// <summary>
	/// Taps the four reds of RedRowMap as one chain, fires it with Explode, prints the board, then
	/// uses the Nuke slot and gives it 8 seconds.
	/// </summary>
	const string ClearRedsThenNuke = "tap 1 1\ntap 2 1\ntap 3 1\ntap 4 1\nclick Button (Explode)\nwait 2\nboard\nclick Button (Powerup 1)\nwait 8\n";

	/// <summary>
	/// Cuts the output at the last "&gt; command" echo, so a repeated command such as board yields
	/// only its final result; a command missing from the output gives -1, and Substring then
	/// throws.
	/// </summary>
	static string After(string output, string command) => output.Substring(output.LastIndexOf("> " + command));

	[Fact]
	public void DrawingTheMapShowsTheTilesOnAGridOfTheChosenSizeAndTheBackground()
	{
		// The script draws cell 3 4 twice and the assertions expect it empty, so a second draw on
		// a filled cell clears it; deadBlock prints as xx.
		var output = Host.Run("PuzzleCreator", "wait 1\nselect Popup List (Col) 7\nselect Popup List (Row) 9\nselect Popup List (Block) redDotBlock\n"
			+ "select Popup List (Background) Red\ndraw 0 0\ndraw 6 8\ndraw 3 4\ndraw 3 4\nselect Popup List (Block) deadBlock\ndraw 1 0\nmap\nshow Background");

		// Skip(1) drops the echoed "> map" line, and the next nine lines are the rows with the top
		// row first: row 8 is map[0] and row 0 is map[8].
		var map = After(output, "map").Split('\n').Skip(1).Take(9).ToArray();
		Assert.Equal(".. .. .. .. .. .. rD", map[0]);
		// The range 1..8 covers indices 1 to 7, which includes row 4, where the double draw
		// landed.
		Assert.All(map[1..8], row => Assert.Equal(".. .. .. .. .. .. ..", row));
		Assert.Equal("rD xx .. .. .. .. ..", map[8]);
		Assert.DoesNotContain("Error:", output);
		Assert.Contains("red shown", output);
		Assert.Contains("blue hidden", output);
	}

	[Fact]
	public void RecordingBuildsTheBoardFromTheMapAndClearingItOffersTheReplay()
	{
		var output = Host.Run("PuzzleCreator", RedRowMap + "board\n" + ClearRedsThenNuke + "board");

		Assert.Contains("Button (Powerup 1)/Label text: Nuke", output);
		// This is the board printed right after Record: blue sits above the first red on the
		// bottom row, the grid is five columns wide and no move has been made.
		Assert.Contains("bC .. .. .. ..\nrD rD rD rD ..\nmoves: 0", output);
		Assert.Contains("bC .. .. .. ..\nmoves: 5", output);
		// Replay appears only once the nuke has cleared the board, and the final board is empty
		// with the move count still at 5.
		Assert.Contains("Button (Replay): shown", After(output, "click Button (Powerup 1)"));
		Assert.Contains(".. .. .. .. ..\nmoves: 5", After(output, "board"));
	}

	[Fact]
	public void ReplayPlaysTheRecordingBackOnAFreshBoardUntilItIsClear()
	{
		var output = Host.Run("PuzzleCreator", RedRowMap + ClearRedsThenNuke + "click Button (Replay)\nwait 2\nboard\nwait 25\nboard");

		var replay = After(output, "click Button (Replay)");
		// While the recording plays back, Replay is hidden and the board starts over from the map.
		Assert.Contains("Button (Replay): hidden", replay);
		Assert.Contains("bC .. .. .. ..\nrD rD rD rD ..", replay);
		// After 25 seconds the playback has ended and Replay shows again.
		Assert.Contains("Button (Replay): shown", After(output, "wait 25"));
		Assert.Contains(".. .. .. .. ..\nmoves:", After(output, "board"));
	}

	[Fact]
	public void ResetReturnsToTheEditorWithTheMapKept()
	{
		// The script draws at 4 0 with blueCircleBlock, the last block chosen in RedRowMap, which
		// is why the kept map ends its bottom row with bC.
		var output = Host.Run("PuzzleCreator", RedRowMap + "tap 1 1\ntap 2 1\nclick Button (Reset)\nwait 1\ndraw 4 0\nmap\nshow Panel (GUI)");

		var reset = After(output, "click Button (Reset)");
		Assert.Contains("Button (Record): shown", reset);
		Assert.Contains("Button (Reset): hidden", reset);
		Assert.Contains("bC .. .. .. ..\nrD rD rD rD bC", reset);
		// After reset the editing controls are back and the play controls are hidden.
		Assert.Contains("Popup List (Block) shown", reset);
		Assert.Contains("Button (Explode) hidden", reset);
		Assert.Contains("Button (Powerup 1): hidden", reset);
	}

	[Fact]
	public void HelpSlidesTheInfoPanelOnAndOffScreen()
	{
		var output = Host.Run("PuzzleCreator", "wait 1\nshow Panel (Splash Info)\nclick Button (Help)\nclick Button (Close Help)");

		// The panel is already off screen before any click; Help brings it on and Close Help moves
		// it off again.
		Assert.Contains("Panel (Splash Info) off screen", output);
		Assert.Contains("Panel (Splash Info): shown", After(output, "click Button (Help)"));
		Assert.Contains("Panel (Splash Info): off screen", After(output, "click Button (Close Help)"));
	}

	[Fact]
	public void ChangingTheColumnsOrRowsErasesTheDrawnTiles()
	{
		// Changing Col to 6 clears the tiles at 0 0 and 4 6 and keeps the default seven rows;
		// changing Row to 8 then clears the tile at 5 6.
		var output = Host.Run("PuzzleCreator", "wait 1\ndraw 0 0\ndraw 4 6\nselect Popup List (Col) 6\nmap\ndraw 5 6\nselect Popup List (Row) 8\nmap");

		// This is seven empty rows of six cells each.
		var empty = string.Join("\n", Enumerable.Repeat(".. .. .. .. .. ..", 7));
		Assert.Contains("> map\n" + empty + "\n> draw 5 6", output);
		// The second map has eight rows and is the last output before the quit that Host.Run
		// appends.
		Assert.Contains("> map\n" + empty + "\n.. .. .. .. .. ..\n> quit", output);
	}

	[Fact]
	public void RotatingWithAChainSelectedUndoesTheChainSoTheReplayStillClears()
	{
		// Two full rows, red below blue: the first red chain is cancelled by Rotate Flip and a
		// second flip turns the board back. The reds are then tapped right to left and exploded,
		// and the blues, now on the bottom row, are tapped and exploded.
		var output = Host.Run("PuzzleCreator", "wait 1\nselect Popup List (Block) redDotBlock\ndraw 0 0\ndraw 1 0\ndraw 2 0\ndraw 3 0\n"
			+ "select Popup List (Block) blueCircleBlock\ndraw 0 1\ndraw 1 1\ndraw 2 1\ndraw 3 1\nwait 5\nclick Button (Record)\nwait 1\n"
			+ "tap 1 1\ntap 2 1\ntap 3 1\ntap 4 1\nclick Button (Rotate Flip)\nwait 2\nboard\nclick Button (Rotate Flip)\nwait 2\n"
			+ "tap 4 1\ntap 3 1\ntap 2 1\ntap 1 1\nclick Button (Explode)\nwait 2\ntap 1 1\ntap 2 1\ntap 3 1\ntap 4 1\nclick Button (Explode)\nwait 3\n"
			+ "click Button (Replay)\nwait 30\nboard");

		// The board after the first flip still has both rows and moves: 0, so the undone chain
		// left neither removed tiles nor a move; the board has seven rows in all.
		Assert.Contains("bC bC bC bC ..\nrD rD rD rD ..\n" + string.Concat(Enumerable.Repeat(".. .. .. .. ..\n", 5)) + "moves: 0", output);
		Assert.Contains("Button (Replay): shown", After(output, "click Button (Replay)"));
		Assert.Contains(".. .. .. .. ..\nmoves:", After(output, "board"));
	}

	[Fact]
	public void PowerUpsThatTakeABlockAndBombExplosionsAreRecordedAndReplayed()
	{
		// Red is drawn at columns 0 and 2, blue at 1 and 3, and a bomb above the first red; C
		// Clear goes in slot 1 and X Block in slot 2.
		var output = Host.Run("PuzzleCreator", "wait 1\nselect Popup List (Block) redDotBlock\ndraw 0 0\ndraw 2 0\nselect Popup List (Block) blueCircleBlock\ndraw 1 0\ndraw 3 0\n"
			+ "select Popup List (Block) BombBlock\ndraw 0 1\nselect Popup List (PowerUp1) C Clear\nselect Popup List (PowerUp2) X Block\nwait 5\nclick Button (Record)\nwait 1\n"
			+ "click Button (Powerup 1)\nwait 1\ntap 1 1\nwait 3\nboard\nclick Button (Explode Bomb Blocks)\nwait 4\nboard\nclick Button (Powerup 2)\nwait 1\ntap 4 1\nwait 4\n"
			+ "click Button (Replay)\nwait 40\nboard");

		// Clearing the reds with tap 1 1 drops the bomb to the bottom row after one move; Explode
		// Bomb Blocks then leaves xx in the first two cells, making two moves.
		Assert.Contains("BB bC .. bC ..\nmoves: 1", output);
		Assert.Contains("xx xx .. bC ..\nmoves: 2", output);
		// Replay shows after the X Block tap, and after the replay the final board is empty with
		// three moves.
		Assert.Contains("Button (Replay): shown", After(output, "tap 4 1"));
		Assert.Contains("Button (Replay): shown", After(output, "click Button (Replay)"));
		Assert.Contains(".. .. .. .. ..\nmoves: 3", After(output, "board"));
	}
}
