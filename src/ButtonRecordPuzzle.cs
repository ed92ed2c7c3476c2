/*
 * Captures the puzzle laid out in the builder as a ComplexPuzzleSetup and replays it on the game
 * board. It clears the recorder, reads the background choice, and walks every tile row by row.
 * Each found block is copied from the prefab list into a temporary holder, and the blank block is
 * used where a tile is empty. Power-up labels are added, the setup is stored in PuzzleRecorder,
 * and the board is rebuilt in puzzle mode. Afterwards the copies go back to the pool and the
 * menu's second record step runs.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class ButtonRecordPuzzle : MonoBehaviour
{
    //Designer only, no other use (so this is public) will be filled in.
    public Transform blankSpaceBlock;

    private void OnClick()
    {
        StartCoroutine(BeginRecording());
    }

    private IEnumerator BeginRecording()
    {
        GameObject goBG = GameObject.Find("Popup List (Background)");
        // Falls back to none when no background popup exists.
        string bgName = "none";
        if (goBG != null)
        {
            bgName = goBG.GetComponent<UIPopupList>().selection.ToLower();
        }
        
        PuzzleRecorder.ClearRecorder();

        PuzzleMenuItemSet.RecordClick(false);
        // This object holds the setup. It is handed to RunGameBoardPuzzle below and read again
        // after the board is built.
        GameObject go = new GameObject();
        go.AddComponent<ComplexPuzzleSetup>();
        go.name = "complexPuzzleSetup";
        ComplexPuzzleSetup setup = go.GetComponent<ComplexPuzzleSetup>();

        int bgIndex = 0;//Default is blue
        string[] bgNames = Enum.GetNames(typeof(BackgroundController.BackgroundColors));
        for (int i = 0; i < bgNames.Length; i++)
        {
            // The selection was lowercased and Equals compares case-sensitively, so only an enum
            // name written exactly in lower case can match. Otherwise index 0 is kept.
            if (bgNames[i].Equals(bgName))
            {
                bgIndex = i;
            }
        }
      

      
        setup.numberOfMoves = bgIndex;
        setup.puzzlePieces = new List<DataContracts.PuzzlePiece>();

        PuzzleMapGame puzzleMapGame = GameObject.Find("Puzzle").GetComponent<PuzzleMapGame>();      
        setup.rows = puzzleMapGame.Rows;
        setup.columns = puzzleMapGame.Columns;

        //Let's Find the blocks and see what we have.  The blocks will tell us what kind of block they are.

        Transform[] blockPrefabs = GameObject.Find("Build Puzzle/Puzzle").GetComponent<PuzzleMapGame>().BlockPrefabs;

        for (int row = 0; row < puzzleMapGame.Rows; row++)
        {
            for (int col = 0; col < puzzleMapGame.Columns; col++)
            {

                // Tiles are found by name with the column first, e.g. column 2, row 0 gives
                // Tile_2_0. A missing tile leaves block null, so the blank block is used.
                GameObject cube = GameObject.Find(string.Format("Tile_{0}_{1}", col, row));
                Transform block = null;
                if (cube != null)
                {

                    foreach (Transform child in cube.transform)
                    {
                        if (child.name.Contains("Block"))
                        {
                            // Pooled copies carry a (Clone) suffix, which is removed before the
                            // name is matched against the prefab list. If several children match,
                            // the last copy made is the one kept in block.
                            string name = child.name.Replace("(Clone)", string.Empty);

                            foreach (Transform b in blockPrefabs)
                            {
                                if (b.name == name)
                                {
                                    block = ObjectPoolManager.CreatePooled(b.gameObject, Vector3.zero, Quaternion.identity).transform;
                                    block.parent = GameObject.Find("Record Puzzle/TempBlockHolder").transform;

                                }
                            }
                        }

                    }
                }


                if (block == null)
                {
                    block = blankSpaceBlock;//Prefabs should already be made
                }
                DataContracts.PuzzlePiece p = new DataContracts.PuzzlePiece();
                p.Block = block;

                // Positions are stored 1-based, so tile column 0, row 0 becomes Column 1, Row 1.
                p.Column = col + 1;
                p.Row = row + 1;
                setup.puzzlePieces.Add(p);
            }
        }

        //Power ups
        if (GameObject.Find("Button (Powerup 1)"))
        {          
            setup.puzzleConsumableItems.Add(GameObject.Find("Button (Powerup 1)/Label").GetComponent<UILabel>().text);
        }
        if (GameObject.Find("Button (Powerup 2)"))
        {
            setup.puzzleConsumableItems.Add(GameObject.Find("Button (Powerup 2)/Label").GetComponent<UILabel>().text);
        }
        if (GameObject.Find("Button (Powerup 3)"))
        {
            setup.puzzleConsumableItems.Add(GameObject.Find("Button (Powerup 3)/Label").GetComponent<UILabel>().text);
        }

        GameState.CorrectStartOrientation = true;
        PuzzleRecorder.AddPuzzleSetup(setup);
        

        //Run Replay
        RunGameBoardPuzzle.PuzzleSetupGameObject = go;   
        // The snapping boxes are rebuilt for the setup's size before the board is made from it.
        RunGameBoardFunctions.ReCreateSnappingBoxes(setup.rows, setup.columns);//recreate the box so we are sure about it's collider and scaling
        GameState.CurrentGameMode = GameState.GameMode.Puzzle;
        yield return StartCoroutine(RunGameBoardPuzzle.MakeGameBoard());
        //End Run Replay
        yield return null;


        yield return null;//Need to wait a frame, we don't need to keep the recorded elements around anymore
        // Every piece whose block is not named PuzzleNoBlock is returned to the pool.
        foreach (DataContracts.PuzzlePiece p in go.GetComponent<ComplexPuzzleSetup>().puzzlePieces)
        {
            if (p.Block.name != "PuzzleNoBlock")
            {
                ObjectPoolManager.DestroyPooled(p.Block.gameObject);
            }
        }

        yield return null;
        // RecordClick2 runs only after the copies are released.
        PuzzleMenuItemSet.RecordClick2();
    }
}
