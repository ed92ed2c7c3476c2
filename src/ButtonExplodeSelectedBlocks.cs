/*
 * Destroys the player's current chain when it holds enough pieces and records that in the puzzle
 * recorder. Other buttons call ExplodeSelectedBlocks directly before their own actions.
 */
using UnityEngine;

public class ButtonExplodeSelectedBlocks : MonoBehaviour
{
    private RunGameBoardUserFunctions _runGameBoardUserFunctions;

    private void OnClick()
    {
        ExplodeSelectedBlocks();

    }

    public void ExplodeSelectedBlocks()
    {
        if (_runGameBoardUserFunctions == null)
            _runGameBoardUserFunctions = GameObject.Find("Game Board").GetComponent<RunGameBoardUserFunctions>();

        // Rebuilds the lit list from pieces flagged InChain. With fewer pieces than
        // ConnectionsBeforeChainDestroys, nothing is destroyed or recorded.
        RunGameBoardObjects.LitGamePieces = RunGameBoardObjects.GamePieces.FindAll(g => g.InChain == true);

        if (RunGameBoardObjects.LitGamePieces.Count >= RunGameBoardObjects.ConnectionsBeforeChainDestroys)
        {
            _runGameBoardUserFunctions.DestroyChain(true, false);
            PuzzleRecorder.AddExplodeSelectedBlocks();
        }
    }
}
