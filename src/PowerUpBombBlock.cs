/*
 * Runs the bomb power-up. PowerUp_BombBlock arms the bomb selection in the shared
 * RunGameBoardObjects flags and starts a coroutine that waits for other code to store the chosen
 * piece. When a piece is stored and movement leaves None, the coroutine chains the piece with its
 * neighbours, releases every other piece to physics, raises the shared explosion state and hands
 * the chain to DestroyChain. If the flag is cleared first, it reports Cancel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(RunGameBoardUserFunctions))]
public class PowerUpBombBlock : MonoBehaviour
{
	private RunGameBoardUserFunctions _runGameBoardUserFunctions;
	private Camera _camera;
	private SoundController _soundController;

	/// <summary>
	/// Caches the required sibling component and the SoundController on the object tagged
	/// MainCamera; both later methods use these, so Start must have run first.
	/// </summary>
	public void Start()
	{
		_runGameBoardUserFunctions = transform.GetComponent<RunGameBoardUserFunctions>();
		_camera = GameObject.FindWithTag("MainCamera").GetComponent<Camera>();
		_soundController = _camera.GetComponent<SoundController>();
	}

	public void PowerUp_BombBlock()
    {
		if (GameState.CurrentMovementSituation != GameState.MovementSituation.None)
		{
			// Arming the bomb clears the other selection flags, so a coroutine still waiting on
			// another power-up leaves its wait and reports Cancel.
			RunGameBoardObjects.Powerup_BombBlock = true;
			RunGameBoardObjects.Powerup_BombBlockGP = null;
			RunGameBoardObjects.Powerup_PickOneColour = false;
			RunGameBoardObjects.Powerup_Xblocks = false;
			RunGameBoardObjects.Powerup_FireBlock = false;

			_soundController.SoundVoiceBlast();
			LabelVex.ShowPopupText("Blast", 0.75f, "Select a Block", 1f);
			StartCoroutine(Run_PowerUp_BombBlock());
		}
    }

	private IEnumerator Run_PowerUp_BombBlock()
	{
		// Leaves when a piece has been chosen or when the flag is cleared elsewhere, for example
		// by another power-up arming itself.
		while (RunGameBoardObjects.Powerup_BombBlockGP == null && RunGameBoardObjects.Powerup_BombBlock == true)
			yield return null;

		while (GameState.CurrentMovementSituation == GameState.MovementSituation.None)
			yield return null;

		if (RunGameBoardObjects.Powerup_BombBlock == true)
		{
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

			GamePiece gamePiece = RunGameBoardObjects.Powerup_BombBlockGP;
			RunGameBoardObjects.Powerup_BombBlock = false;

			GameState.ConsumePowerUp = DataContracts.ConsumePowerUpState.Consume;

			if (GameState.EditPuzzleMode == true)
				GameState.ConsumePowerUpSelectedBlock = gamePiece;

			// Gathers the 3x3 square around the chosen cell: a piece at row 4, column 3 takes rows
			// 3–5 and columns 2–4, up to nine pieces including itself.
			List<GamePiece> bombGamePieces = RunGameBoardObjects.GamePieces.FindAll(g =>
							((g.SnappingBox.Row >= gamePiece.SnappingBox.Row - 1)
							 && (g.SnappingBox.Row <= gamePiece.SnappingBox.Row + 1)
							 && (g.SnappingBox.Column <= gamePiece.SnappingBox.Column + 1)
							 && (g.SnappingBox.Column >= gamePiece.SnappingBox.Column - 1))
						);

			foreach (GamePiece g in bombGamePieces)
				g.InChain = true;

			foreach (GamePiece g in RunGameBoardObjects.GamePieces)
			{
				// Only pieces outside the blast become non-kinematic, so physics moves them while
				// the chained pieces stay put.
				if (g.InChain == false)
					g.Piece.rigidbody.isKinematic = false;
			}

			GameState.CurrentMovementSituation = GameState.MovementSituation.None;
			GameState.ExplosionOccuring = true;
			GameState.ExplosionTimer = 1f;

			GameObject explosion = ObjectPoolManager.CreatePooled(RunGameBoardObjects.bombBlockExplosionPrefab, gamePiece.SnappingBox.Position, Quaternion.identity);
			explosion.GetComponent<ForceApplication>().Explode();
			_soundController.SoundBombExplode();
			_runGameBoardUserFunctions.DestroyChain(true, false, true);
		}
		else
		{
			GameState.ConsumePowerUp = DataContracts.ConsumePowerUpState.Cancel;
		}
	}



}
