/*
 * Finds blocks enclosed by the linked chain, lifts the chain and the enclosed blocks toward lower
 * z in a short animation, then turns enclosed bombs into power-ups and destroys the chain.
 * SelectSurroundedBlocks marks enclosed pieces by setting InChain and then starts the coroutine,
 * which waits for the shared GameState movement flag to leave None before it animates. Progress
 * between frames is kept on each GamePiece (start, target and reached flag) and in the shared
 * RunGameBoardObjects.LitGamePieces list, which the coroutine empties as pieces arrive. After a
 * half-second pause the Find methods run, the explosion flags are set and DestroyChain is called.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(RunGameBoardUserFunctions))]
public class SurroundedBlocks : MonoBehaviour
{
	RunGameBoardUserFunctions _runGameBoardUserFunctions;
	SoundController _soundController;

	public void Start()
	{
		_runGameBoardUserFunctions = transform.GetComponent<RunGameBoardUserFunctions>();
		_soundController = Camera.main.GetComponent<SoundController>();
	}
	
	/// <summary>
	/// A piece counts as enclosed when it lies strictly between the leftmost and rightmost chain
	/// pieces in its row and strictly between the topmost and bottommost chain pieces in its
	/// column. Nothing happens when there are fewer chain pieces than
	/// ConnectionsBeforeChainDestroys.
	/// </summary>
	public void SelectSurroundedBlocks()
	{
		RunGameBoardObjects.LitGamePieces = RunGameBoardObjects.GamePieces.FindAll
		(delegate(GamePiece g) {
			return g.InChain == true;
		});
		
		if(RunGameBoardObjects.LitGamePieces.Count >= RunGameBoardObjects.ConnectionsBeforeChainDestroys)
		{
			List<int> rowNumbers = new List<int>();
			foreach(GamePiece g in RunGameBoardObjects.LitGamePieces)
			{
				int checkedRow = g.SnappingBox.Row;
				int foundRow = rowNumbers.Find(delegate(int r) {
					return r == checkedRow;
				});
				if(foundRow == 0)
				{
					rowNumbers.Add(checkedRow);
				}
			}
			
			List<GamePiece> rowGamePieces = new List<GamePiece>();
			// Snapshot taken before any marking, so pieces marked as enclosed below never widen
			// the column bounds used for later pieces.
			List<GamePiece> chainGamePieces = RunGameBoardObjects.GamePieces.FindAll
			(delegate(GamePiece g) {
				return g.InChain == true;
			});
			
			List<GamePiece> columnGamePieces = new List<GamePiece>();
			
			foreach(int rownum in rowNumbers)
			{
				int rowAdd = rownum;//to prevent tons of accesses side effects
				rowGamePieces = RunGameBoardObjects.LitGamePieces.FindAll
				(delegate(GamePiece g) {
					return g.SnappingBox.Row == rowAdd;
				});
				
				//Sort rowGamePieces by column if more than one Game Piece in row - from left to right in the row
				if(rowGamePieces.Count > 1)
				{
					rowGamePieces.Sort(SortGamePiecesByColumnPosition);
					List<GamePiece> innerRowPieces = RunGameBoardObjects.GamePieces.FindAll
					(delegate(GamePiece g) {
						// Bounds are exclusive: with chain pieces at columns 2 and 6 in this row,
						// only pieces in columns 3 to 5 are tested.
						return g.SnappingBox.Row == rowAdd
						&& g.SnappingBox.Column > rowGamePieces[0].SnappingBox.Column
						&& g.SnappingBox.Column < rowGamePieces[rowGamePieces.Count-1].SnappingBox.Column;
					});
					
					foreach(GamePiece gp in innerRowPieces)
					{
						GamePiece gpAdd = gp;//to prevent tons of accesses side effects
						columnGamePieces = chainGamePieces.FindAll
						(delegate(GamePiece p) {
							return p.SnappingBox.Column == gpAdd.SnappingBox.Column;
						});
						
						//Sort columnGamePieces by row if more than one Game Piece in column - from top to bottom in the column
						if(columnGamePieces.Count > 1)
						{
							columnGamePieces.Sort(SortGamePiecesByRowPosition);
							
							if(gpAdd.SnappingBox.Row > columnGamePieces[0].SnappingBox.Row
							   && gpAdd.SnappingBox.Row < columnGamePieces[columnGamePieces.Count-1].SnappingBox.Row)
							{
								gpAdd.InChain = true;
							}
						}
					}
				}
			}
			
			if(RunGameBoardObjects.LitGamePieces.Count > 0)
			{
				// LitGamePieces still holds only the pieces that were in the chain on entry, so
				// newly enclosed pieces are not given InSurround.
				foreach(GamePiece g in RunGameBoardObjects.LitGamePieces)
				{
					g.InSurround = true;
				}
			}
			
			StartCoroutine(Run_SurroundedBlocksAnimation());
		}
	}

	IEnumerator Run_SurroundedBlocksAnimation()
	{
		// Blocks until other code sets the movement situation to anything but None, then resets it
		// right after so the wait is consumed once.
		while(GameState.CurrentMovementSituation == GameState.MovementSituation.None)
		{
			yield return 0;
		}
		
		GameState.CurrentMovementSituation = GameState.MovementSituation.None;
		
		// Re-read after marking, so enclosed pieces are lifted along with the chain.
		RunGameBoardObjects.LitGamePieces = RunGameBoardObjects.GamePieces.FindAll
		(delegate(GamePiece g) {
			return g.InChain == true;
		});
		if(RunGameBoardObjects.LitGamePieces.Count > 0)
		{
			foreach(GamePiece g in RunGameBoardObjects.LitGamePieces)
			{
				g.RandomizePowerupPosition = new Vector3(g.Piece.position.x, g.Piece.position.y, g.Piece.position.z - 4);
				g.RandomizePowerupPositionReached = false;
				
				g.StartPosition = new Vector3(g.Piece.position.x, g.Piece.position.y, g.Piece.position.z);
			}
			
			float time = .2f;
			float originalTime = time;
			_soundController.SoundBlockPopOut();
			
			while(RunGameBoardObjects.LitGamePieces.Count > 0)
			{
				time -= Time.deltaTime;
				foreach(GamePiece g in RunGameBoardObjects.LitGamePieces)
				{
					if(Vector3.Distance(g.Piece.position, g.RandomizePowerupPosition) > .1f)
					{
						// Lerp clamps its fraction, so as time runs from 0.2 to below zero each
						// piece slides from its start to 4 units lower z. At time 0.1 it sits
						// halfway, 2 units along, and once within 0.1 of the target it is snapped
						// there and flagged.
						g.Piece.position = Vector3.Lerp(g.RandomizePowerupPosition, g.StartPosition, time/originalTime);
					}
					else
					{
						g.Piece.position = g.RandomizePowerupPosition;
						g.RandomizePowerupPositionReached = true;
					}
				}
				// Removing arrived pieces is what ends the loop; the list is empty when the pause
				// begins.
				RunGameBoardObjects.LitGamePieces.RemoveAll(delegate(GamePiece g) {
					return g.RandomizePowerupPositionReached == true;
				});
				
				yield return 0;
			}
			
			yield return new WaitForSeconds(.5f);
			
			FindSurroundedMysteryBlocks();
			FindSurroundedBombBlocks();
			FindSurroundedDeadBlocks();
			
			GameState.CurrentMovementSituation = GameState.MovementSituation.None;
			GameState.ExplosionOccuring = true;

			GameState.ExplosionTimer = .1f;
			_runGameBoardUserFunctions.DestroyChain(true, false, false, false, true);
		}
	}
	
	/// <summary>
	/// Ascending column order, so index 0 and the last index are the row's outer chain pieces.
	/// </summary>
	int SortGamePiecesByColumnPosition(GamePiece x, GamePiece y)
	{
		if(x.SnappingBox.Column < y.SnappingBox.Column)
		{
			return -1;
		}
		else if(x.SnappingBox.Column > y.SnappingBox.Column)
		{
			return 1;
		}
		return 0;
	}
	
	/// <summary>
	/// Ascending row order, giving the column's first and last chain pieces at the ends.
	/// </summary>
	int SortGamePiecesByRowPosition(GamePiece x, GamePiece y)
	{
		if(x.SnappingBox.Row < y.SnappingBox.Row)
		{
			return -1;
		}
		else if(x.SnappingBox.Row > y.SnappingBox.Row)
		{
			return 1;
		}
		return 0;
	}
	
	void FindSurroundedMysteryBlocks()
	{
	}
	
	void FindSurroundedBombBlocks()
	{
		List<GamePiece> chainBombs = RunGameBoardObjects.GamePieces.FindAll
		(delegate(GamePiece g) {
			return g.InChain == true
			&& g.TheBlock.TheBlockColor == Block.BlockColor.Bomb;
		});
		
		if(chainBombs.Count > 0)
		{
			//for each of these bomb blocks, create a hud powerup and add it to surrounded mysteryblocks
			foreach(GamePiece g in chainBombs)
			{
				// Cleared so the bomb no longer matches InChain searches once it has become a
				// power-up.
				g.InChain = false;
				GameState.MysteryBlocksFound = true;
				
				// The power-up starts at the bomb's lifted position and is queued on
				// MysteryBlocksSurrounded with AtSpot false.
				DataContracts.HUDPowerUp powerUp = new DataContracts.HUDPowerUp();
				powerUp.AtSpot = false;
				powerUp.StartPosition = g.Piece.position;
				powerUp.PowerUpName = "bombblock";
				
				GameState.MysteryBlocksSurrounded.Add(powerUp);
				_runGameBoardUserFunctions.DestroyGamePiece(g);
			}
			chainBombs.Clear();
		}
	}
	
	void FindSurroundedDeadBlocks()
	{
		List<GamePiece> chainDeadBlocks = RunGameBoardObjects.GamePieces.FindAll
		(delegate(GamePiece g) {
			return g.InChain == true
			&& g.TheBlock.TheBlockColor == Block.BlockColor.Dead;
		});
		
		if(chainDeadBlocks.Count > 0)
		{
			chainDeadBlocks.Clear();
		}
	}
}
