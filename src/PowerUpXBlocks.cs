/*
 * Runs the X Block power-up. It raises a shared selection flag and waits for the player to pick a
 * piece. It then marks that piece and every piece on both diagonals through it as a chain, pulls
 * them forward in z and hands them to DestroyChain. Control passes through static state in
 * RunGameBoardObjects and GameState: PowerUp_Xblocks clears the other power-up flags and starts
 * Run_PowerUp_xBlocks, which polls Powerup_XblocksGP each frame until it is filled or
 * Powerup_Xblocks is cleared. The consume state ends as Consume when the effect runs, or Cancel
 * when the flag was cleared first.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(RunGameBoardUserFunctions))]
public class PowerUpXBlocks : MonoBehaviour
{
	private RunGameBoardUserFunctions _runGameBoardUserFunctions;
	private SoundController _soundController;
	private Camera _camera;

	#region Code

	/// <summary>
	/// Needs an object tagged MainCamera carrying a Camera and a SoundController; the lookups chain
	/// with no null checks.
	/// </summary>
	public void Start()
	{
		_runGameBoardUserFunctions = transform.GetComponent<RunGameBoardUserFunctions>();
		_camera = GameObject.FindWithTag("MainCamera").GetComponent<Camera>();
		_soundController = _camera.GetComponent<SoundController>();
	}

	public void PowerUp_Xblocks()
	{
		if (GameState.CurrentMovementSituation != GameState.MovementSituation.None) 
		{		
			RunGameBoardObjects.Powerup_Xblocks = true;
			// Clearing the selected piece before the coroutine starts makes it wait for a fresh
			// selection instead of reusing a piece chosen on an earlier activation.
			RunGameBoardObjects.Powerup_XblocksGP = null;
			RunGameBoardObjects.Powerup_PickOneColour = false;
			RunGameBoardObjects.Powerup_BombBlock = false;
			RunGameBoardObjects.Powerup_FireBlock = false;
			_soundController.SoundVoiceXBlock();
			LabelVex.ShowPopupText("X Block", 0.75f, "Select a Block", 1f);

			StartCoroutine(Run_PowerUp_xBlocks());
		}
	}	
	
	private IEnumerator Run_PowerUp_xBlocks()
	{			
		//wait for the player to select a game piece
		while (RunGameBoardObjects.Powerup_XblocksGP == null && RunGameBoardObjects.Powerup_Xblocks)
		{
			yield return null;
		}
		
		//wait for other activity to cease
		while (GameState.CurrentMovementSituation == GameState.MovementSituation.None)
		{
			// Resumes only once CurrentMovementSituation is something other than None.
			yield return null;
		}
		
		if (RunGameBoardObjects.Powerup_Xblocks)
		{
			// During replay playback the movement situation is reset and the effect pauses for up
			// to 1.5 seconds, ending early if playback stops.
			if (RunGameBoardPuzzleReplay.ContinuePlayback)
			{
				GameState.CurrentMovementSituation = GameState.MovementSituation.None;
				float waitTime = 1.5f;
				while (waitTime > 0 && RunGameBoardPuzzleReplay.ContinuePlayback)
				{
					waitTime -= Time.deltaTime;
					yield return null;
				}
			}						
			
			GamePiece gamePiece = RunGameBoardObjects.Powerup_XblocksGP;
					
			_soundController.SoundXBlock();
						
			RunGameBoardObjects.Powerup_Xblocks = false; 
			GameState.ConsumePowerUp = DataContracts.ConsumePowerUpState.Consume;

			if (GameState.EditPuzzleMode)
			{
				GameState.ConsumePowerUpSelectedBlock = gamePiece;				
			}

			int row = gamePiece.SnappingBox.Row;
			int col = gamePiece.SnappingBox.Column;		
			
			gamePiece.InChain = true;
			
			//go across the columns
			var xGamePieces = new System.Collections.Generic.List<GamePiece>();
			// Checks both diagonals through the selected cell. For a piece at row 5, column 3,
			// column 1 checks rows 3 and 7, and column 5 checks rows 7 and 3. Rows outside the
			// grid match nothing.
			for (int i = 1; i <= RunGameBoardObjects.NumberOfColumns; i++)
			{
				if (i != col)
				{					
					int findRow1 = row - (col - i); //find a possible game piece on row 4 in column 2
					int findRow2 = row + (col - i); //find a possible game piece on row 6 in column 2
					xGamePieces = RunGameBoardObjects.GamePieces.FindAll(g => (g.SnappingBox.Row == findRow1 || g.SnappingBox.Row == findRow2) && g.SnappingBox.Column == i);				
					foreach (GamePiece g in xGamePieces)
					{
						g.InChain = true;
					}				
				}
			}

			GameState.CurrentMovementSituation = GameState.MovementSituation.None;

			// Collects every piece flagged InChain, which includes the selected piece and any
			// piece flagged before this run.
			xGamePieces = RunGameBoardObjects.GamePieces.FindAll(g => g.InChain == true);

			foreach (GamePiece g in xGamePieces)
			{
				// Each chained piece gets a target 50 units lower in z. The piece at row 5, column
				// 3 on a 9-row board, or at row 4, column 3 on any other board, is also lifted 5
				// units in y.
				if (RunGameBoardObjects.NumberOfRows == 9)
				{
					if (g.SnappingBox.Row == 5 && g.SnappingBox.Column == 3)
					{
						g.RandomizePowerupPosition = new Vector3(g.Piece.position.x, g.Piece.position.y + 5f, g.Piece.position.z - 50f);
					}
					else
					{
						g.RandomizePowerupPosition = new Vector3(g.Piece.position.x, g.Piece.position.y, g.Piece.position.z - 50f);
					}
				}
				else
				{
					if (g.SnappingBox.Row == 4 && g.SnappingBox.Column == 3)
					{
						g.RandomizePowerupPosition = new Vector3(g.Piece.position.x, g.Piece.position.y + 5f, g.Piece.position.z - 50f);
					}
					else
					{
						g.RandomizePowerupPosition = new Vector3(g.Piece.position.x, g.Piece.position.y, g.Piece.position.z - 50f);
					}
				}

				g.RandomizePowerupPositionReached = false;
				g.StartPosition = new Vector3(g.Piece.position.x, g.Piece.position.y, g.Piece.position.z);			
			}

			// t = time / originalTime falls from 1 toward 0 over half a second, and Lerp takes the
			// target first, so pieces move from StartPosition toward the target. After 0.1 s t is
			// 0.8, leaving a piece 20% of the way there. Once time goes negative, Lerp clamps t to
			// 0 and the piece lands exactly on target.
			float time = 0.5f;
			float originalTime = time;

			while(xGamePieces.Count > 0)			
			{
				time -= Time.deltaTime;
				foreach (GamePiece g in xGamePieces)
				{
					if (g.Piece.position != g.RandomizePowerupPosition)
					{
						if (Vector3.Distance(g.Piece.position, g.RandomizePowerupPosition) > 0.1)
						{
							g.Piece.position = Vector3.Lerp(g.RandomizePowerupPosition, g.StartPosition, time / originalTime);
						}
						else
						{
							g.Piece.position = g.RandomizePowerupPosition;						
						}
					}
				}

				// Arrived pieces are dropped from the list, so the loop yields one frame at a time
				// until every chained piece has reached its target.
				xGamePieces.RemoveAll(p => p.Piece.position == p.RandomizePowerupPosition);
				yield return null;
			}		

			// Flags an explosion with a 0.1 second timer, then destroys the chained pieces through
			// the sibling component.
			GameState.CurrentMovementSituation = GameState.MovementSituation.None;
			GameState.ExplosionOccuring = true;
			GameState.ExplosionTimer = 0.1f;
			_runGameBoardUserFunctions.DestroyChain(true, false, true, false, true);
		}
		else
		{
			// Powerup_Xblocks was cleared before any piece was processed, so the power-up is
			// marked cancelled instead of consumed.
			GameState.ConsumePowerUp = DataContracts.ConsumePowerUpState.Cancel;			
		}
	}

	#endregion
}
