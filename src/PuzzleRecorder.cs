/*
 * Keeps in-memory lists of recorded puzzle moves, rotations, power-ups and explosions, and after
 * every add it re-serializes the whole affected list with ServiceStack.Text into a matching static
 * JSON string, so each string always holds a full snapshot. All action kinds share one counter,
 * GameState.CurrentRecorderMove, so their Move values form a single interleaved sequence across
 * the separate lists. ClearRecorder creates the lists and must run before any Add call; Start runs
 * it. AddPuzzleSetup stores the board setup once as its own JSON string.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DataContracts;
using ServiceStack.Text;
// ServiceStack.Text json serialization is used instead of UnityEngine json serialization

/// <summary>
/// Records the user game actions.
/// </summary>
public class PuzzleRecorder : MonoBehaviour
{
    /// <summary>
    /// Stay null until the first ClearRecorder call, so any Add call made before it throws.
    /// </summary>
    static List<RecorderPiece> _gamePiecesRecord;
    static List<RecorderPowerup> _powerupsRecord;
    static List<RecorderRotate> _rotationsRecord;
    static List<RecorderExplode> _explodeBlocksRecord;
    static List<RecorderExplodeBombBlocks> _explodeBombBlocksRecord;

	/// <summary>
	/// JSON snapshots of the lists above; each is reset to an empty string by ClearRecorder and
	/// replaced whole on the next add of its kind.
	/// </summary>
	public static string PuzzleSetup { get; set; }
	public static string GamePieceRecord { get; set; }
	public static string PowerupRecord { get; set; }
	public static string RotationRecord { get; set; }
	public static string ExplodeBlockRecord { get; set; }
	public static string ExplodeBombBlocksRecord { get; set; }

	void Awake ()
	{
	}

	void Start ()
	{
		ClearRecorder ();
	}

    public static void ClearRecorder()
    {
        // The shared move counter restarts, so the next recorded action after a clear gets Move 1.
        GameState.CurrentRecorderMove = 0; 
        PuzzleSetup = string.Empty; 
        GamePieceRecord = string.Empty; 
        PowerupRecord = string.Empty; 
        RotationRecord = string.Empty; 
        ExplodeBlockRecord = string.Empty;
		ExplodeBombBlocksRecord = string.Empty;
        // All five lists are created together, so checking one is enough; later calls empty them
        // in place instead of reallocating.
        if (_gamePiecesRecord == null)
        {
            _gamePiecesRecord = new List<RecorderPiece>();
            _powerupsRecord = new List<RecorderPowerup>();
            _rotationsRecord = new List<RecorderRotate>();
            _explodeBlocksRecord = new List<RecorderExplode>();
			_explodeBombBlocksRecord = new List<RecorderExplodeBombBlocks> ();
		}
		else
        {
            _gamePiecesRecord.Clear();
            _powerupsRecord.Clear();
            _rotationsRecord.Clear();
            _explodeBlocksRecord.Clear();
			_explodeBombBlocksRecord.Clear ();
		}
    }

    public static void AddPuzzleSetup(ComplexPuzzleSetup complexPuzzleSetup)
    {
        RecordPuzzleSetup recordPuzzleSetup = new RecordPuzzleSetup(); 
	    recordPuzzleSetup.puzzleName = complexPuzzleSetup.puzzleName; 
	    recordPuzzleSetup.numberOfMoves = complexPuzzleSetup.numberOfMoves; 
	    recordPuzzleSetup.blocksFall = complexPuzzleSetup.blocksFall; 
	    recordPuzzleSetup.blocksCanBeReassigned = complexPuzzleSetup.blocksCanBeReassigned; 
	    recordPuzzleSetup.columns = complexPuzzleSetup.columns; 
	    recordPuzzleSetup.rows = complexPuzzleSetup.rows; 
		recordPuzzleSetup.puzzleConsumableItems = complexPuzzleSetup.puzzleConsumableItems; 
        recordPuzzleSetup.puzzlePieces = new List<RecorderSetupPiece>();
        foreach (PuzzlePiece puzzlePiece in complexPuzzleSetup.puzzlePieces)
        {
            RecorderSetupPiece setupPiece = new RecorderSetupPiece();
            // Unity appends "(Clone)" to instantiated object names, so stripping it records the
            // plain block name.
            setupPiece.Name = puzzlePiece.Block.name.Replace("(Clone)", string.Empty);
            setupPiece.Row = puzzlePiece.Row;
            setupPiece.Column = puzzlePiece.Column;
            recordPuzzleSetup.puzzlePieces.Add(setupPiece);
        }

		PuzzleSetup = JsonSerializer.SerializeToString (recordPuzzleSetup);
    }

    public static void AddGamePiece(RecorderPiece selectedBlock)
    {
        // Increments before stamping, so moves are numbered from 1 and share the counter with
        // power-ups and explosions.
        GameState.CurrentRecorderMove++;
        selectedBlock.Move = GameState.CurrentRecorderMove;
        _gamePiecesRecord.Add(selectedBlock);

        // The whole list is serialized on every add, so the cost grows with the number of recorded
        // moves.
        GamePieceRecord = JsonSerializer.SerializeToString(_gamePiecesRecord);
    }

    public static void AddRotate(RecorderRotate puzzleRotation) 
    {
        // Pieces currently in a chain are undone: each recorded piece at a lit piece's cell is
        // removed and takes one move back off the counter.
        RunGameBoardObjects.LitGamePieces = RunGameBoardObjects.GamePieces.FindAll(g => g.InChain == true);
        if (RunGameBoardObjects.LitGamePieces.Count >= 0)
        {
            foreach (GamePiece gamePiece in RunGameBoardObjects.LitGamePieces)
            {
                // Find returns only the first record at that cell, so at most one record is
                // removed per lit piece.
                RecorderPiece gamePieceToRemove = _gamePiecesRecord.Find(p => p.Column == gamePiece.SnappingBox.Column && p.Row == gamePiece.SnappingBox.Row);
                if (gamePieceToRemove != null)
                {
                    GameState.CurrentRecorderMove--;
                    _gamePiecesRecord.Remove(gamePieceToRemove);
                }
            }
            GamePieceRecord = JsonSerializer.SerializeToString(_gamePiecesRecord);
            // Requires an active object named "Game Board" with a RunGameBoardUserFunctions
            // component.
            GameObject.Find("Game Board").GetComponent<RunGameBoardUserFunctions>().DestroyChain(true, false, false, true);
            // The rotation takes the rolled-back counter without incrementing it: with the counter
            // at 5 and two lit pieces matched in the record, it drops to 3 and the rotation gets
            // Move 3.
            puzzleRotation.Move = GameState.CurrentRecorderMove;
        }
        _rotationsRecord.Add(puzzleRotation);

        RotationRecord = JsonSerializer.SerializeToString(_rotationsRecord);
    }

    public enum PuzzleRotation { left, right, flip }

	/// <summary>
    /// Add an explode of the selected blocks to the list of explode records
    /// </summary>
    public static void AddExplodeSelectedBlocks()
    {
        RecorderExplode explodedBlocks = new RecorderExplode();
        explodedBlocks.Explode = true;
        GameState.CurrentRecorderMove++;
        explodedBlocks.Move = GameState.CurrentRecorderMove;
        _explodeBlocksRecord.Add(explodedBlocks);

        ExplodeBlockRecord = JsonSerializer.SerializeToString(_explodeBlocksRecord);
    }

	/// <summary>
    /// Add bomb target blocks explode move to the list of bomb explode records
    /// </summary>
    public static void AddExplodeBombBlocks()
    {
        RecorderExplodeBombBlocks explodedBombBlocks = new RecorderExplodeBombBlocks();
		explodedBombBlocks.Explode = true;
        GameState.CurrentRecorderMove++;
		explodedBombBlocks.Move = GameState.CurrentRecorderMove;
		_explodeBombBlocksRecord.Add(explodedBombBlocks);

		ExplodeBombBlocksRecord = JsonSerializer.SerializeToString(_explodeBombBlocksRecord);
    }

    public enum Powerups { BlackHole, Bomb, ClearColor, Nuke, Xblock }

    public static bool AddPowerup(Powerups powerup)
    {
        if (powerup == Powerups.BlackHole || 
            powerup == Powerups.Nuke)
        {
            RecorderPiece piece = new RecorderPiece();
            // Only BlackHole and Nuke are recorded here, each with a new, empty RecorderPiece
            // because no block is passed; every other power-up returns false and records nothing.
            AddPowerup(powerup, piece);
            return true;
        }
        return false;
    }


    /// <summary>
    /// Always returns true; each call uses up one move number.
    /// </summary>
    public static bool AddPowerup(Powerups powerup, RecorderPiece selectedBlock)
    {
        RecorderPowerup puzzlePowerup = new RecorderPowerup();
        puzzlePowerup.Powerup = powerup;
        puzzlePowerup.SelectedPiece = selectedBlock;
        GameState.CurrentRecorderMove++;
        puzzlePowerup.Move = GameState.CurrentRecorderMove;
        _powerupsRecord.Add(puzzlePowerup);

        PowerupRecord = JsonSerializer.SerializeToString(_powerupsRecord);
        return true;
    }
}
