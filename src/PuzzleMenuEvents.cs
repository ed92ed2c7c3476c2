/*
 * Connects the puzzle editor's popup lists to the map and runs the power-up handshake. Each frame
 * Update raises the static listOpen flag while any of the three tracked lists is open; otherwise
 * it starts a coroutine that clears the flag 0.3 seconds later, and PuzzleMapGameEditor reads the
 * flag to ignore clicks. Selection handlers parse the chosen value and update the block type, the
 * background or the grid size. A size change wipes placed blocks, moves the camera, stores the
 * size, rebuilds the map and then notifies PuzzleMenuItemSet. The static power-up methods share
 * GameState.ConsumePowerUp as a state flag moving from Complete to Waiting and back.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class PuzzleMenuEvents : MonoBehaviour {

    private PuzzleMapGame _map;
    private PuzzleMapGameEditor _mapEditor;
    private UIPopupList _columnList;
    private UIPopupList _rowList;
    private UIPopupList _blockList;

    /// <summary>
    /// Maps each size label from "5" to "12" to an index counting up from 0.
    /// </summary>
    private static Dictionary<string, int> NumDict = new Dictionary<string, int>()
        {
            {"5",0},
            {"6",1},
            {"7",2},
            {"8",3},
            {"9",4},
            {"10",5},
            {"11",6},
            {"12",7}
        };

    /// <summary>
    /// Same as NumDict, plus "13" at index 8.
    /// </summary>
    private static Dictionary<string, int> NumDict2 = new Dictionary<string, int>()
        {
            {"5",0},
            {"6",1},
            {"7",2},
            {"8",3},
            {"9",4},
            {"10",5},
            {"11",6},
            {"12",7},
            {"13",8},
        };

    /// <summary>
    /// Static, so the editor reads it without holding a reference to this component.
    /// </summary>
    public static bool listOpen = false;

    /// <summary>
    /// The delay keeps the flag raised briefly after a list closes, so a click made while closing a
    /// list is still ignored by the editor.
    /// </summary>
    IEnumerator SetListClosed()
    {
        yield return new WaitForSeconds(0.3f);
        listOpen = false;
    }

    void Start()
    {
        // Needs "Puzzle" with both components and the three named popup lists; a missing object
        // makes these lines throw.
        _map = GameObject.Find("Puzzle").GetComponent<PuzzleMapGame>();
        _mapEditor = GameObject.Find("Puzzle").GetComponent<PuzzleMapGameEditor>();
        _columnList = GameObject.Find("Popup List (Col)").GetComponent<UIPopupList>();
        _rowList = GameObject.Find("Popup List (Row)").GetComponent<UIPopupList>();
        _blockList = GameObject.Find("Popup List (Block)").GetComponent<UIPopupList>();
    }

    void Update()
    {
        // While the lists are closed a new coroutine starts every frame. If a list reopens within
        // 0.3 s, a pending coroutine may clear the flag, but the next Update raises it again.
        if (_columnList.isOpen || _rowList.isOpen || _blockList.isOpen)
        {
            listOpen = true;
        }
        else
        {
            StartCoroutine(SetListClosed());
        }
    }

    public void OnBlockChange()
    {
        if (_map != null)
        {
            // With spaces removed, the label must match a PuzzleBlocks member name exactly, or
            // Enum.Parse throws.
            string blockName = GameObject.Find("Popup List (Block)").GetComponent<UIPopupList>().selection;
            blockName = blockName.Replace(" ", string.Empty);
            PuzzleMapGame.puzzleBlock = (PuzzleMapGame.PuzzleBlocks)Enum.Parse(typeof(PuzzleMapGame.PuzzleBlocks), blockName);
        }
    }

    public void OnColChange()
    {
        // Size changes are ignored while Columns is still 0.
        if (_map != null && _map.Columns != 0)
        {
            // Convert.ToInt32 throws if the selection text is not a number.
            var colValue = Convert.ToInt32(GameObject.Find("Popup List (Col)").GetComponent<UIPopupList>().selection);
            if (_map.Columns != colValue)
            {
                // Blocks are erased before Columns changes, because EraseAllBlocks scans names
                // using the current size.
                _mapEditor.EraseAllBlocks();
                // The camera is given the new column count together with the current row count.
                CameraPosition.PositionCamera(colValue, _map.Rows);
                _map.Columns = colValue;
                StartCoroutine(OnColumnOrRowChange());
            }
        }
    }

    public void OnRowChange()
    {
        if (_map != null && _map.Rows != 0)
        {
            var rowValue = Convert.ToInt32(GameObject.Find("Popup List (Row)").GetComponent<UIPopupList>().selection);
            if (_map.Rows != rowValue)
            {
                _mapEditor.EraseAllBlocks();
                // The camera is given the current column count together with the new row count.
                CameraPosition.PositionCamera(_map.Columns, rowValue);
                _map.Rows = rowValue;
                StartCoroutine(OnColumnOrRowChange());
            }
        }
    }

    private IEnumerator OnColumnOrRowChange()
    {
        // PuzzleMenuItemSet is notified only after the map rebuild coroutine has finished.
        yield return StartCoroutine(_map.SetPuzzleMap());
        PuzzleMenuItemSet.ColumnOrRowChange();
    }

    public void OnBackgroundChange()
    {
        if (_map != null)
        {
            GameObject popup = GameObject.Find("Popup List (Background)");
            if (popup != null)
            {
                BackgroundController.SetBackground(popup.GetComponent<UIPopupList>().selection.ToLower());
            }
        }
    }

    #region ExecutePowerUp
    /// <summary>
    /// Starts an effect only when the state is Complete, and sets it to Waiting first, so a second
    /// power-up cannot begin while one is pending.
    /// </summary>
    public static void ExecutePowerUp(string powerUp)
    {
        // Needs an object named "Game Board" that carries the component for the chosen power-up.
        var gameBoard = GameObject.Find("Game Board").transform;

        if (GameState.ConsumePowerUp == DataContracts.ConsumePowerUpState.Complete)
        {
            GameState.ConsumePowerUp = DataContracts.ConsumePowerUpState.Waiting;
            switch (powerUp)
            {
                case "C Clear":
                    gameBoard.GetComponent<PowerUpClearOneColour>().PowerUp_ClearOneColour();
                    break;
                case "B Hole":
                    gameBoard.GetComponent<PowerUpBlackHole>().PowerUp_BlackHole();
                    break;
                case "X Block":
                    gameBoard.GetComponent<PowerUpXBlocks>().PowerUp_Xblocks();
                    break;
                case "Bomb":
                    gameBoard.GetComponent<PowerUpBombBlock>().PowerUp_BombBlock();
                    break;
                case "Nuke":
                    gameBoard.GetComponent<PowerUpNuke>().PowerUp_Nuke();
                    break;
            }        
        }       
    }

    /// <summary>
    /// Yields one frame per loop; once more than 10 seconds have passed in Waiting it sets Cancel,
    /// which ends the loop, and it always finishes at Complete.
    /// </summary>
    public static IEnumerator ConsumePowerUp()
    {
        var startTime = Time.time;

        while (GameState.ConsumePowerUp == DataContracts.ConsumePowerUpState.Waiting)
        {
            yield return null;
            if (Time.time - startTime > 10)
            {
                GameState.ConsumePowerUp = DataContracts.ConsumePowerUpState.Cancel;
            }
        }

        GameState.ConsumePowerUp = DataContracts.ConsumePowerUpState.Complete;
    }

    /// <summary>
    /// Waits exactly like the overload above, but records the power-up only if the state reached
    /// Consume; Cancel skips recording.
    /// </summary>
    public static IEnumerator ConsumePowerUp(string powerUp)
    {
        var startTime = Time.time;

        while (GameState.ConsumePowerUp == DataContracts.ConsumePowerUpState.Waiting)
        {
            yield return null;
            if (Time.time - startTime > 10)
            {
                GameState.ConsumePowerUp = DataContracts.ConsumePowerUpState.Cancel;
            }
        }

        switch (GameState.ConsumePowerUp)
        {
            case DataContracts.ConsumePowerUpState.Consume:
                var recorderPiece = new DataContracts.RecorderPiece();
                switch (powerUp)
                {
                    case "C Clear":
                        // C Clear, X Block and Bomb record the column and row of the selected
                        // block's snapping box, while B Hole and Nuke record no position.
                        recorderPiece.Column = GameState.ConsumePowerUpSelectedBlock.SnappingBox.Column;
                        recorderPiece.Row = GameState.ConsumePowerUpSelectedBlock.SnappingBox.Row;
                        PuzzleRecorder.AddPowerup(PuzzleRecorder.Powerups.ClearColor, recorderPiece);
                        break;
                    case "X Block":
                        recorderPiece.Column = GameState.ConsumePowerUpSelectedBlock.SnappingBox.Column;
                        recorderPiece.Row = GameState.ConsumePowerUpSelectedBlock.SnappingBox.Row;
                        PuzzleRecorder.AddPowerup(PuzzleRecorder.Powerups.Xblock, recorderPiece);
                        break;
                    case "Bomb":
                        recorderPiece.Column = GameState.ConsumePowerUpSelectedBlock.SnappingBox.Column;
                        recorderPiece.Row = GameState.ConsumePowerUpSelectedBlock.SnappingBox.Row;
                        PuzzleRecorder.AddPowerup(PuzzleRecorder.Powerups.Bomb, recorderPiece);
                        break;
                    case "B Hole":
                        PuzzleRecorder.AddPowerup(PuzzleRecorder.Powerups.BlackHole);
                        break;
                    case "Nuke":
                        PuzzleRecorder.AddPowerup(PuzzleRecorder.Powerups.Nuke);
                        break;
                }
                break;
        }
        // Resetting to Complete lets ExecutePowerUp accept the next power-up.
        GameState.ConsumePowerUp = DataContracts.ConsumePowerUpState.Complete;
    }
    #endregion
}
