/*
 * Clicking a puzzle button loads that puzzle's JSON from Resources, copies the setup into a
 * ComplexPuzzleSetup on this object, and then builds the game board step by step across several
 * frames. The puzzle number is the button label plus 20 for each page before
 * GameState.PuzzlePageNumber. The resource name joins GameState.PuzzlePackName with that number.
 * Board creation, puzzle mode, power-up loading, the orientation check, the tutorial and menu
 * setup run in that order, with each coroutine step awaited before the next starts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DataContracts;

using UnityEngine;

public class StartPuzzleGame : MonoBehaviour
{   
    private void OnClick()
    {
        MenuFpsCounter.FPSBelowThreshold = false;
        StartCoroutine(StartPuzzle());
    }

    private IEnumerator StartPuzzle()
    {
        HUDPowerUpController.ClearPowerUps();
        GameState.PuzzleNumber = Convert.ToInt32(transform.Find("Label").GetComponent<UILabel>().text);
        // For example, label 7 on page 2 gives 7 + 20 = puzzle 27; page 1 adds nothing.
        GameState.PuzzleNumber += (GameState.PuzzlePageNumber - 1) * 20;

        ComplexPuzzleSetup complexPuzzleSetup = null;
        // A component left from an earlier puzzle is reused with its piece and item lists emptied,
        // so nothing from the last puzzle carries over.
        if(gameObject.GetComponent<ComplexPuzzleSetup>() == null)
        {
            complexPuzzleSetup = gameObject.AddComponent<ComplexPuzzleSetup>();  
        }
        else
        {
            complexPuzzleSetup = gameObject.GetComponent<ComplexPuzzleSetup>();
            complexPuzzleSetup.puzzlePieces.Clear();
            complexPuzzleSetup.puzzleConsumableItems.Clear();
        }

        string puzzleName = GameState.PuzzlePackName + "." + GameState.PuzzleNumber;
        // For example, pack Casual_Pack and puzzle 27 load the resource Puzzles/Casual_Pack.27.
        TextAsset txt = Resources.Load("Puzzles/" + puzzleName) as TextAsset;
        GameState.PuzzleData = JsonSerializer.DeserializeFromString<PuzzleData>(txt.text);

        yield return null;

        // PuzzleSetup is a second JSON string inside the puzzle data. It is decoded separately
        // into the move count, board size, flags and piece list.
        RecordPuzzleSetup rps = JsonSerializer.DeserializeFromString<RecordPuzzleSetup>(GameState.PuzzleData.PuzzleSetup);

        yield return null;

        complexPuzzleSetup.numberOfMoves = rps.numberOfMoves;
        complexPuzzleSetup.rows = rps.rows;
        complexPuzzleSetup.columns = rps.columns;
        complexPuzzleSetup.puzzleName = rps.puzzleName;
        complexPuzzleSetup.blocksFall = rps.blocksFall;
        complexPuzzleSetup.blocksCanBeReassigned = rps.blocksCanBeReassigned;

        Transform[] blockPrefabs = GameObject.Find("TempBlockHolder").GetComponent<PuzzleBlockPrefabs>().BlockPrefabs;
        Transform blankSpaceBlock = GameObject.Find("Game Board Holder/Game Board").GetComponent<RunGameBoardPuzzle>().blankSpaceBlock;

        foreach(RecorderSetupPiece piece in rps.puzzlePieces)
        {
            Transform block = null;
            // Each piece is matched to a block prefab by name. With duplicate names the last match
            // wins, and an unmatched name becomes the blank space block.
            foreach(Transform b in blockPrefabs)
            {
                if(b.name == piece.Name)
                {
                    block = b;
                }
            }

            if(block == null)
            {
                block = blankSpaceBlock;
            }

            PuzzlePiece pp = new PuzzlePiece();
            pp.Block = block;
            pp.Column = piece.Column;
            pp.Row = piece.Row;

            complexPuzzleSetup.puzzlePieces.Add(pp);
        }

        // Power-ups are stored as another JSON string. A null result leaves the item list empty;
        // otherwise each power-up is added in its string form.
        List<RecorderPowerup> rp = JsonSerializer.DeserializeFromString<List<RecorderPowerup>>(GameState.PuzzleData.PowerupsRecord);
        if(rp != null)
        {
            foreach(RecorderPowerup r in rp)
            {
                complexPuzzleSetup.puzzleConsumableItems.Add(r.Powerup.ToString());
            }
        }

        yield return null;

        // Registers this object as the puzzle setup source and rebuilds the snapping boxes for the
        // new rows and columns before the board is made.
        RunGameBoardPuzzle.PuzzleSetupGameObject = gameObject;
        RunGameBoardFunctions.ReCreateSnappingBoxes(rps.rows, rps.columns);

        yield return null;

        GameState.CurrentGameMode = GameState.GameMode.Puzzle;
        yield return StartCoroutine(RunGameBoardPuzzle.MakeGameBoard());

        yield return null;
        yield return null;

        yield return StartCoroutine(GameObject.Find("Game State Object").GetComponent<GameState>().PuzzleMode());    

        yield return null;

        HUDPowerUpController.LoadPowerUps();     

        yield return null;

        yield return StartCoroutine(GameObject.Find("Game State Object").GetComponent<GameState>().CheckGameOrientationIsPortrait(GameObject.Find("Panel (Splash 2)").transform, false));
        Tutorial.StartTutorial();

		yield return new WaitForSeconds (0.25f);
        ButtonEvents.MenuSetup();          
   }
}
