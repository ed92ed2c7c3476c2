using UnityEngine;

public class ButtonExplodeSelectedBlocks : MonoBehaviour
{
    private RunGameBoardUserFunctions _rgb;

    private void OnClick()
    {
        ExplodeSelectedBlocks();

    }

    public void ExplodeSelectedBlocks()
    {
        if (_rgb == null)
            _rgb = GameObject.Find("Game Board").GetComponent<RunGameBoardUserFunctions>();

        RunGameBoardObjects.LitGamePieces = RunGameBoardObjects.GamePieces.FindAll(g => g.InChain == true);

        if (RunGameBoardObjects.LitGamePieces.Count >= RunGameBoardObjects.ConnectionsBeforeChainDestroys)
        {
            _rgb.DestroyChain(true, false);
            PuzzleRecorder.AddExplodeSelectedBlocks();
        }
    }
}
