/*
 * Replays the recorded puzzle in the creator scene with CorrectStartOrientation set, then hides
 * the replay and rotate buttons.
 */
using UnityEngine;


public class ButtonReplay : MonoBehaviour
{
    private void OnClick()
    {
        GameState.CorrectStartOrientation = true;
        RunGameBoardPuzzleReplay.RunReplay(true, RunGameBoardPuzzleReplay.Scene.PuzzleCreator);
        StartCoroutine(PuzzleMenuItemSet.HideReplayButton());
        PuzzleMenuItemSet.HideRotateButtons();
    }

}
