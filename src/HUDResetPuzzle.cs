/*
 * Restarts the current puzzle while a splash panel covers the board and the HUD is moved aside. A
 * button click runs the full reset, which also rebuilds the board and reloads power-ups. The
 * static ResetThePuzzle runs the shorter reset through the instance saved in Awake. Both do
 * nothing once the puzzle is over.
 */
using UnityEngine;
using System.Collections;
using System;

public class HUDResetPuzzle : MonoBehaviour
{

    private static HUDResetPuzzle _instance;

    

    public HUDResetPuzzle()
    {

    }

    void Awake()
    {
        _instance = this;
    }

    void Start()
    {

    }

    private void OnClick()
    {
        StartCoroutine(PuzzleReset(true));
    }

    public static IEnumerator ResetThePuzzle()
    {
        // Yielding on the started coroutine lets a caller wait until the whole reset has finished.
        yield return _instance.StartCoroutine(_instance.PuzzleReset(false));
    }

    private IEnumerator PuzzleReset(bool completeReset)
    {
        if (RunGameBoardPuzzle.GameOver == false)
        {

            //Destroy the chain currently in play.
            RunGameBoardUserFunctions runGameBoardUserFunctions = GameObject.Find("Game Board").GetComponent<RunGameBoardUserFunctions>();
            runGameBoardUserFunctions.DestroyChain(false, true);
            //We need to make the splash screen move to the correct place.

            GameObject splash = GameObject.Find("Panel (Parent)/Panel (Splash 2)");
            Vector3 splashHomePos = splash.transform.localPosition;
            Vector3 splashShowPos = Vector3.zero;

            splash.transform.localPosition = splashShowPos;

            //We need to make the HUD move out of the way

            GameObject hud = GameObject.Find("Panel (HUD)");
            Vector3 hudHomePos = hud.transform.localPosition;
            // The HUD is parked where the splash panel sat, and the two panels swap places until
            // the end of the reset restores both.
            Vector3 hudHidePos = splashHomePos;

            hud.transform.localPosition = hudHidePos;

            //Reset the powerups
            RunGameBoardObjects.Powerup_Xblocks = false;
            RunGameBoardObjects.Powerup_PickOneColour = false;
            RunGameBoardObjects.Powerup_BombBlock = false;
            RunGameBoardObjects.Powerup_FireBlock = false;

            yield return null;
            // Waits one frame, then keeps waiting while the board reports a movement situation of
            // None.
            while (GameState.CurrentMovementSituation == GameState.MovementSituation.None)
            {
                yield return null;
            }

            // Each pass clears the explosion flags and waits 0.3 s, and repeats while the bomb
            // flag is set again.
            while (GameState.BombBlockExplosionOccuring)	// If we're in the middle of a bomb explosion
            {
                GameState.CurrentMovementSituation = GameState.MovementSituation.PuzzleModeReset;	// Stop it!
                GameState.BombBlockExplosionOccuring = false;
                GameState.ExplosionTimer = 0.0f;
                GameState.ExplosionOccuring = false;

                yield return new WaitForSeconds(0.3f);
            }
            
            GameState.CurrentMovementSituation = GameState.MovementSituation.PuzzleModeReset;

            // WaitForSeconds follows Time.timeScale, so these waits stall while the game is paused
            // at a time scale of 0.
            yield return new WaitForSeconds(0.5f);
            HUDPowerUpController.ResetPowerups();

            // Set again after the power-up reset, so the board is still in PuzzleModeReset when
            // RetryPuzzle runs.
            GameState.CurrentMovementSituation = GameState.MovementSituation.PuzzleModeReset;

            GameObject.Find("Game Board").transform.GetComponent<EndOfGameBehaviours>().RetryPuzzle();
				
            yield return new WaitForSeconds(0.2f);
			
			GameState.CorrectStartOrientation = false;
			// Components that compare against the last mode, such as CammeraMover, notice this
			// only if the mode was not already Puzzle.
			GameState.CurrentGameMode = GameState.GameMode.Puzzle;
			
            if (completeReset)
            {
                yield return StartCoroutine(RunGameBoardPuzzle.MakeGameBoard());
                yield return null;
                yield return null;
                yield return StartCoroutine(GameObject.Find("Game State Object").GetComponent<GameState>().PuzzleMode());
                yield return null;
                HUDPowerUpController.LoadPowerUps();
                yield return null;
				
                yield return StartCoroutine(GameObject.Find("Game State Object").GetComponent<GameState>().CheckGameOrientationIsPortrait(splash.transform));
            }

            splash.transform.localPosition = splashHomePos;
            hud.transform.localPosition = hudHomePos;
            
        }
    }
}
