/*
 * Runs the clear-colour power-up. PowerUp_ClearOneColour arms the colour selection in
 * RunGameBoardObjects and starts a coroutine that waits for other code to store the chosen piece.
 * The coroutine then chains every piece sharing that piece's colour and slides the whole set 4
 * units along −z over about 0.2 s. It pauses, raises the shared explosion state and calls
 * DestroyChain. If the flag is cleared before a choice, it reports Cancel instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(RunGameBoardUserFunctions))]
public class PowerUpClearOneColour : MonoBehaviour
{
	private RunGameBoardUserFunctions _runGameBoardUserFunctions;
	private SoundController _soundController;
	private Camera _camera;

	public void Start()
	{
		_runGameBoardUserFunctions = transform.GetComponent<RunGameBoardUserFunctions>();
		_camera = GameObject.FindWithTag("MainCamera").GetComponent<Camera>();
		_soundController = _camera.GetComponent<SoundController>();
	}

	public void PowerUp_ClearOneColour()
	{
		if (GameState.CurrentMovementSituation != GameState.MovementSituation.None)
		{
			RunGameBoardObjects.Powerup_PickOneColour = true;
			RunGameBoardObjects.Powerup_PickOneColourGP = null;
			RunGameBoardObjects.Powerup_Xblocks = false;
			RunGameBoardObjects.Powerup_BombBlock = false;
			RunGameBoardObjects.Powerup_FireBlock = false;

			_soundController.SoundVoiceClearColor();
			LabelVex.ShowPopupText("Clear Color", 0.75f, "Select a Block", 1f);
			StartCoroutine(Run_PowerUp_ClearOneColour());
		}
	}

	private IEnumerator Run_PowerUp_ClearOneColour()
	{
		while (RunGameBoardObjects.Powerup_PickOneColourGP == null && RunGameBoardObjects.Powerup_PickOneColour == true)
			yield return null;

		// Even after a choice, nothing happens until movement leaves None.
		while (GameState.CurrentMovementSituation == GameState.MovementSituation.None)
			yield return null;

		if (RunGameBoardObjects.Powerup_PickOneColour == true)
		{
			// During replay playback, movement is forced to None and the coroutine waits up to 1.5
			// s, stopping early if playback ends.
			if (RunGameBoardPuzzleReplay.ContinuePlayback == true)
			{
				GameState.CurrentMovementSituation = GameState.MovementSituation.None;

				float waitTime = 1.5f;
				while (waitTime > 0 && RunGameBoardPuzzleReplay.ContinuePlayback)
				{
					waitTime -= Time.deltaTime;
					yield return null;
				}
			}
			_soundController.SoundClearColor();

			GamePiece gamePiece = RunGameBoardObjects.Powerup_PickOneColourGP;
			RunGameBoardObjects.Powerup_PickOneColour = false;

			GameState.ConsumePowerUp = DataContracts.ConsumePowerUpState.Consume;

			if (GameState.EditPuzzleMode == true)
				GameState.ConsumePowerUpSelectedBlock = gamePiece;

			Block.BlockColor color = gamePiece.TheBlock.TheBlockColor;
			List<GamePiece> gps = new List<GamePiece>();

			// Only these five colours are cleared. For any other colour the power-up is still
			// recorded as consumed, but no piece moves or is destroyed.
			if (color == Block.BlockColor.Green || color == Block.BlockColor.Red || color == Block.BlockColor.Purple
				|| color == Block.BlockColor.Yellow || color == Block.BlockColor.Blue)
			{
				GameState.CurrentMovementSituation = GameState.MovementSituation.None;

				foreach (GamePiece gp in RunGameBoardObjects.GamePieces)
				{
					if (gp.TheBlock.TheBlockColor == color)
					{
						gp.InChain = true;
						gps.Add(gp);
					}
				}

				foreach (GamePiece g in gps)
				{
					g.RandomizePowerupPosition = new Vector3(g.Piece.position.x, g.Piece.position.y, g.Piece.position.z - 4);
					g.RandomizePowerupPositionReached = false;
					g.StartPosition = new Vector3(g.Piece.position.x, g.Piece.position.y, g.Piece.position.z);
				}

				// All pieces share one countdown, and Lerp runs from the target at fraction 0 to
				// StartPosition at fraction 1. After 0.1 s the fraction is 0.5, so a piece sits 2
				// units along −z. Once time drops below zero, Lerp clamps to the target. The piece
				// then comes within 0.1, is snapped and is marked reached, so the loop ends about
				// 0.2 s after it starts.
				float time = 0.2f;
				float originalTime = time;

				while (gps.Count > 0)
				{
					time -= Time.deltaTime;

					foreach (GamePiece g in gps)
					{
						if (Vector3.Distance(g.Piece.position, g.RandomizePowerupPosition) > .1f)
						{
							g.Piece.position = Vector3.Lerp(g.RandomizePowerupPosition, g.StartPosition, time / originalTime);
						}
						else
						{
							g.Piece.position = g.RandomizePowerupPosition;
							g.RandomizePowerupPositionReached = true;
						}
					}

					gps.RemoveAll(g => (g.RandomizePowerupPositionReached == true));

					yield return null;
				}

				// Holds the moved pieces for half a second before the explosion state is raised
				// and the chain destroyed.
				yield return new WaitForSeconds(.5f);

				GameState.CurrentMovementSituation = GameState.MovementSituation.None;
				GameState.ExplosionOccuring = true;
				GameState.ExplosionTimer = 0.1f;

				_runGameBoardUserFunctions.DestroyChain(true, false, true, false, true);
			}
		}
		else
		{
			GameState.ConsumePowerUp = DataContracts.ConsumePowerUpState.Cancel;
		}

	}



}
