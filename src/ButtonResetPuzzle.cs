/*
 * Tears down a running puzzle when clicked: it clears the chain, waits for the orientation reset
 * to portrait, runs the end-of-game puzzle reset, clears metal blocks, returns placed blocks to
 * the object pool and switches off four static powerup flags. One frame later it destroys the
 * puzzle setup object, resets the puzzle menu and changes the music back to the main track.
 */
using UnityEngine;
using System.Collections;
using DataContracts;
using System;

public class ButtonResetPuzzle : MonoBehaviour {
	private void OnClick() {
		StartCoroutine(Reset());
	}
	
	private IEnumerator Reset() {
		RunGameBoardUserFunctions runGameBoardUserFunctions = GameObject.Find("Game Board").GetComponent<RunGameBoardUserFunctions>();
		runGameBoardUserFunctions.DestroyChain(false, true);

		// Yielding on the nested coroutine holds every later step until the orientation reset has
		// completed.
		yield return StartCoroutine(GameObject.Find("Game State Object").GetComponent<GameState>().ResetGameOrientationToPortrait());

		GameObject.Find("Game Board").GetComponent<EndOfGameBehaviours>().EndGamePuzzleReset();

		GameObject.Find("Game Board").GetComponent<RunGameBoardPuzzle>().ClearMetalBlocks();


		ComplexPuzzleSetup ps = GameObject.Find("complexPuzzleSetup").GetComponent<ComplexPuzzleSetup>();

		// Destroy old blocks - logic is here as when the chains fall down they also destroy the anchor blocks *except* in this situation
		foreach(PuzzlePiece p in ps.puzzlePieces) {
			if(p.Block.name != "PuzzleNoBlock") {
				ObjectPoolManager.DestroyPooled(p.Block.gameObject);
			}
		}

		RunGameBoardObjects.Powerup_BombBlock = false;
		RunGameBoardObjects.Powerup_PickOneColour = false;
		RunGameBoardObjects.Powerup_Xblocks = false;
		RunGameBoardObjects.Powerup_FireBlock = false;

		yield return null;
		Destroy(GameObject.Find("complexPuzzleSetup"));
		PuzzleMenuItemSet.ResetClick();
		ChangeMusic.ChangeMusicTrack(ChangeMusic.MusicFromTo.fromGameToMain);
	}
}
