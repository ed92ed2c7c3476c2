/*
 * Replays a recorded puzzle solution, move by move, either over the current game's puzzle (Scene1)
 * or over a puzzle rebuilt from setup records (PuzzleCreator). The static RunReplay methods start
 * the Replay coroutine on the instance stored in Awake. Replay forces portrait orientation, builds
 * the board, deserializes five JSON move lists and then plays move numbers from 1 up to the
 * highest recorded one. After each action it waits for GameState.CurrentMovementSituation to leave
 * None, using EscapableWait for pauses. Setting the static ContinuePlayback to false ends playback
 * early, but Replay still waits for RunGameBoardPuzzle.GameOver before cleaning up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DataContracts;

public class RunGameBoardPuzzleReplay : MonoBehaviour 
{
	/// <summary>
	/// Stands in as the Block of any setup piece whose name matches no prefab in LoadPuzzle; it is
	/// not created from the pool.
	/// </summary>
	public Transform blankSpaceBlock;
	/// <summary>
	/// Prefab spawned from the pool at half the target piece's scale, over the piece a powerup is
	/// aimed at, for 1.5 seconds.
	/// </summary>
	public Transform replaySelectionPiece;
	
	/// <summary>
	/// Set in Awake; both static RunReplay methods dereference it, so they only work once an
	/// instance has woken.
	/// </summary>
	private static RunGameBoardPuzzleReplay _instance;
	/// <summary>
	/// Created by LoadPuzzle in the PuzzleCreator scene and destroyed once that replay finishes.
	/// </summary>
	private GameObject _puzzleSetupObject;
	private ComplexPuzzleSetup _complexPuzzleSetup;

	/// <summary>
	/// Replay sets this true on entry and false on exit; clearing it from outside stops the move
	/// loop and every wait that tests it, though EscapableWait only watches GameOver.
	/// </summary>
	public static bool ContinuePlayback { get; set; }
	/// <summary>
	/// Holds the setup and move records that the PuzzleCreator replay reads when recordedPuzzle is
	/// false.
	/// </summary>
	public static PuzzleData ReplayPuzzleSetup { get; set; }
	/// <summary>
	/// Written by SelectPiece: the chosen piece's position moved 10 units toward negative z.
	/// </summary>
	public static Vector3 RayStartPoint { get; set; }
	/// <summary>
	/// Holds the piece found by SelectPiece while it is acted on; SelectPiece resets it to null
	/// afterwards.
	/// </summary>
	public static GamePiece CurrentGamePiece { get; set; }
	
	public enum Scene
	{
		Scene1,
		PuzzleCreator
	}
	
	private void Awake ()
	{
		_instance = this;
	}
	
	// Use this for initialization
	void Start ()
	{
	}
	
	/// <summary>
	/// Starts the replay without giving the caller a handle to wait on.
	/// </summary>
	public static void RunReplay(bool recordedPuzzle, Scene scene)
	{
		_instance.StartCoroutine(_instance.Replay(recordedPuzzle, scene));
	}
	
	/// <summary>
	/// Yieldable form, so a calling coroutine resumes only when the replay ends; it always passes
	/// recordedPuzzle false, which only matters in the PuzzleCreator scene.
	/// </summary>
	public static IEnumerator RunReplay(Scene scene)
	{
		yield return _instance.StartCoroutine(_instance.Replay(false, scene));
	}
	
	private IEnumerator Replay(bool recordedPuzzle, Scene scene)
	{
		ContinuePlayback = true;

		if(scene == Scene.Scene1)
		{
			GameState.GameSolveMode = true;
		}

		GameObject hud = null;
		List<Transform> hudButtons = null;

		// Recorded rotations are applied relative to the current orientation in ExecuteRotate, so
		// every replay first resets to portrait to start from a known state.
		GameState.Orientation = GameState.GameOrientation.Portrait;		
		GameState.CorrectStartOrientation = true;
		GameObject.Find("Game State Object").GetComponent<GameState>().SetDeviceOrientation();
		BackgroundRotation.RotateToNewOrientation();
		
		yield return new WaitForSeconds(0.25f);

		if(scene == Scene.PuzzleCreator)
		{
			yield return StartCoroutine(LoadPuzzle(recordedPuzzle));

			// The pooled blocks spawned by LoadPuzzle are only needed to build the board, so after
			// MakeGameBoard they go back to the pool; any named PuzzleNoBlock are skipped.
			foreach(PuzzlePiece p in _complexPuzzleSetup.puzzlePieces)
			{
				if(p.Block.name != "PuzzleNoBlock")
				{
					ObjectPoolManager.DestroyPooled(p.Block.gameObject);
				}
			}

			yield return null;
		}
		else
		{
			RunGameBoardFunctions.ReCreateSnappingBoxes(GameState.PuzzleData.Rows, GameState.PuzzleData.Columns);
			GameState.CurrentGameMode = GameState.GameMode.Puzzle;
			yield return StartCoroutine(RunGameBoardPuzzle.MakeGameBoard());

			yield return null;
			yield return null;

			HUDPowerUpController.LoadPowerUps();

			yield return null;

			hud = GameObject.Find("Panel (HUD)");

			hudButtons = new List<Transform>();

			// Only non-powerup HUD buttons are collected; they are moved 200 units left for the
			// replay and moved back at the end, e.g. x = 50 becomes -150 and later 50 again.
			foreach(Transform t in hud.transform)
			{
				if(t.name.StartsWith("Button") && !t.name.StartsWith("Button (Powerup"))
				{
					hudButtons.Add(t);
				}
			}

			foreach(Transform t in hudButtons)
			{
				Vector3 pos = t.localPosition;
				pos.x -= 200;
				t.localPosition = pos;
			}
			
			hud.transform.localPosition = new Vector3(0f, 0f, 0f);
			hud.transform.localRotation = Quaternion.FromToRotation(transform.localRotation.eulerAngles, new Vector3(0f, 0f, 0f));
			hud.transform.localScale = new Vector3(1f, 1f, 1f);
		}

		List<RecorderPiece> gamePiecesRecord = new List<RecorderPiece>();
		List<RecorderPowerup> powerupsRecord = new List<RecorderPowerup>();
		List<RecorderRotate> rotationsRecord = new List<RecorderRotate>();
		List<RecorderExplode> explodeBlocksRecord = new List<RecorderExplode>();
		List<RecorderExplodeBombBlocks> explodeBombBlocksRecord = new List<RecorderExplodeBombBlocks>();

		if(scene == Scene.PuzzleCreator)
		{
			if(recordedPuzzle)
			{
				// Reads PuzzleRecorder's live record strings rather than a saved puzzle.
				gamePiecesRecord = JsonSerializer.DeserializeFromString<List<RecorderPiece>>(PuzzleRecorder.GamePieceRecord);
				powerupsRecord = JsonSerializer.DeserializeFromString<List<RecorderPowerup>>(PuzzleRecorder.PowerupRecord);	
				rotationsRecord = JsonSerializer.DeserializeFromString<List<RecorderRotate>>(PuzzleRecorder.RotationRecord);	
				explodeBlocksRecord = JsonSerializer.DeserializeFromString<List<RecorderExplode>>(PuzzleRecorder.ExplodeBlockRecord);
				explodeBombBlocksRecord = JsonSerializer.DeserializeFromString<List<RecorderExplodeBombBlocks>>(PuzzleRecorder.ExplodeBombBlocksRecord);				
			}
			else
			{		
				gamePiecesRecord = JsonSerializer.DeserializeFromString<List<RecorderPiece>>(ReplayPuzzleSetup.GamePiecesRecord);
				powerupsRecord = JsonSerializer.DeserializeFromString<List<RecorderPowerup>>(ReplayPuzzleSetup.PowerupsRecord);	
				rotationsRecord = JsonSerializer.DeserializeFromString<List<RecorderRotate>>(ReplayPuzzleSetup.RotationsRecord);	
				explodeBlocksRecord = JsonSerializer.DeserializeFromString<List<RecorderExplode>>(ReplayPuzzleSetup.ExplodeBlocksRecord);
				explodeBombBlocksRecord = JsonSerializer.DeserializeFromString<List<RecorderExplodeBombBlocks>>(ReplayPuzzleSetup.ExplodeBombBlocksRecord);				
			}
		}
		else
		{		
			gamePiecesRecord = JsonSerializer.DeserializeFromString<List<RecorderPiece>>(GameState.PuzzleData.GamePiecesRecord);
			powerupsRecord = JsonSerializer.DeserializeFromString<List<RecorderPowerup>>(GameState.PuzzleData.PowerupsRecord);	
			rotationsRecord = JsonSerializer.DeserializeFromString<List<RecorderRotate>>(GameState.PuzzleData.RotationsRecord);	
			explodeBlocksRecord = JsonSerializer.DeserializeFromString<List<RecorderExplode>>(GameState.PuzzleData.ExplodeBlocksRecord);
			explodeBombBlocksRecord = JsonSerializer.DeserializeFromString<List<RecorderExplodeBombBlocks>>(GameState.PuzzleData.ExplodeBombBlocksRecord);			
		}
		
		// Any list that deserializes to null becomes empty, so the Count and Find calls below need
		// no null checks.
		if(gamePiecesRecord == null)
		{
			gamePiecesRecord = new List<RecorderPiece>();
		}
		
		if(powerupsRecord == null)
		{
			powerupsRecord = new List<RecorderPowerup>();
		}
		
		if(rotationsRecord == null)
		{
			rotationsRecord = new List<RecorderRotate>();
		}
		
		if(explodeBlocksRecord == null)
		{
			explodeBlocksRecord = new List<RecorderExplode>();
		}

		if(explodeBombBlocksRecord == null)
		{
			explodeBombBlocksRecord = new List<RecorderExplodeBombBlocks>();
		}

		yield return new WaitForSeconds(0.25f);

		int currentMove = 1;
		int lastMove = 0;
		
		RecorderPiece piece = null;
		RecorderPowerup powerup = null;
		RecorderRotate rotate = null;
		RecorderExplode explode = null;
		RecorderExplodeBombBlocks explodeBombs = null;

		// Only the last entry of each list is read, so each list is taken to be in ascending Move
		// order; lastMove keeps the largest of these. If a list is empty, currentMove keeps the
		// previous value, which cannot raise the maximum. Example: pieces end at move 4, powerups
		// at 6, rest empty gives lastMove 6; all lists empty leaves currentMove at 1, so lastMove
		// is 1 and the loop runs once and matches nothing.
		if(gamePiecesRecord.Count > 0)
		{
			currentMove = gamePiecesRecord[gamePiecesRecord.Count-1].Move; 		
		}
		
		if(currentMove > lastMove)
		{
			lastMove = currentMove;
		}

		if(powerupsRecord.Count > 0)
		{
			currentMove = powerupsRecord[powerupsRecord.Count-1].Move; 		
		}
		
		if(currentMove > lastMove)
		{
			lastMove = currentMove;
		}

		if(rotationsRecord.Count > 0)
		{
			currentMove = rotationsRecord[rotationsRecord.Count-1].Move; 		
		}
		
		if(currentMove > lastMove)
		{
			lastMove = currentMove;
		}

		if(explodeBlocksRecord.Count > 0)
		{
			currentMove = explodeBlocksRecord[explodeBlocksRecord.Count-1].Move; 		
		}
		
		if(currentMove > lastMove)
		{
			lastMove = currentMove;
		}

		if(explodeBombBlocksRecord.Count > 0)
		{
			currentMove = explodeBombBlocksRecord[explodeBombBlocksRecord.Count-1].Move; 		
		}
		
		if(currentMove > lastMove)
		{
			lastMove = currentMove;
		}
		
		yield return new WaitForSeconds(1f);

		currentMove = 1;
		while(currentMove <= lastMove && ContinuePlayback)
		{
			// A move number runs at most one record, tested in the order piece, powerup, rotation,
			// explode, bomb explode. Each later variable is only re-searched when all earlier ones
			// are null, and the branches below test them in the same order, so a value left from
			// an earlier move is never acted on. A move number with no record does nothing.
			piece = gamePiecesRecord.Find(p => p.Move == currentMove);
			
			if(piece == null)
			{
				powerup = powerupsRecord.Find(p => p.Move == currentMove);	
				if(powerup == null)
				{
					rotate = rotationsRecord.Find(p => p.Move == currentMove);	
					if(rotate == null)
					{
						explode = explodeBlocksRecord.Find(p => p.Move == currentMove);	
						if(explode == null)
						{
							explodeBombs = explodeBombBlocksRecord.Find(p => p.Move == currentMove);	
						}
					}
				}
			}			
			
			if(piece != null)
			{
				yield return StartCoroutine(SelectPiece(piece));	

				// If the click did not start any movement within 0.4 seconds, wait for movement to
				// begin and then allow 2 seconds for it to play out.
				yield return StartCoroutine(EscapableWait(0.4f));
				
				//do we need to wait?
				if(GameState.CurrentMovementSituation == GameState.MovementSituation.None && ContinuePlayback)
				{
					while(GameState.CurrentMovementSituation == GameState.MovementSituation.None && ContinuePlayback)
					{
						yield return null;
					}
					
					yield return StartCoroutine(EscapableWait(2f));
				}
			}
			else if(powerup != null)
			{
				yield return StartCoroutine(EscapableWait(0.5f));
				yield return StartCoroutine(ExecutePowerup(powerup, scene));
				yield return StartCoroutine(EscapableWait(0.75f));
				
				//do we need to wait?
				while(GameState.CurrentMovementSituation == GameState.MovementSituation.None && ContinuePlayback)
				{
					yield return null;
				}
				
				yield return StartCoroutine(EscapableWait(1.5f));
			}
			else if(rotate != null)
			{
				// The popup text appears 0.5 seconds before the rotation is applied, telling the
				// viewer which way to turn the device.
				if(rotate.Rotation == PuzzleRecorder.PuzzleRotation.flip)
				{
					LabelVex.ShowPopupText("Flip Device");
				}
				else if(rotate.Rotation == PuzzleRecorder.PuzzleRotation.left)
				{
					LabelVex.ShowPopupText("Rotate Left");
				}
				else
				{
					LabelVex.ShowPopupText("Rotate Right");
				}
				
				yield return StartCoroutine(EscapableWait(0.5f));
				
				ExecuteRotate(rotate);
				
				//do we need to wait?
				while(GameState.CurrentMovementSituation == GameState.MovementSituation.None && ContinuePlayback)
				{
					yield return null;
				}
								
				yield return StartCoroutine(EscapableWait(2f));
			}
			else if(explode != null)
			{
				//done for both puzzles as this is the handling of a cascade									
				yield return StartCoroutine(EscapableWait(1f));
				
				ExecuteExplode();

				//do we need to wait?
				while(GameState.CurrentMovementSituation == GameState.MovementSituation.None && ContinuePlayback)
				{
					yield return null;
				}

				yield return StartCoroutine(EscapableWait(1.5f));
			}
			else if(explodeBombs != null)
			{
				//done for both puzzles as this is the handling of a cascade
				LabelVex.ShowPopupText("Wait");

				yield return StartCoroutine(EscapableWait(1f));
				
				// Waits for bombs that are already running to finish; in the PuzzleCreator level
				// it then detonates every remaining bomb-coloured piece itself.
				BombBlock bombBlock = GameObject.Find("Game Board").GetComponent<BombBlock>();
				
				while(bombBlock.BombsRunning)
				{
					yield return null;
				}

				if(Application.loadedLevelName == "PuzzleCreator")
				{
					List<GamePiece> bombs = RunGameBoardObjects.GamePieces.FindAll(g => g.TheBlock.TheBlockColor == Block.BlockColor.Bomb);
					
					foreach(GamePiece p in bombs)
					{
						bombBlock.Run_BombBlock_Explode(p);
					}
				}
				
				//do we need to wait?
				while(GameState.CurrentMovementSituation == GameState.MovementSituation.None && ContinuePlayback)
				{
					yield return null;
				}
						
				yield return StartCoroutine(EscapableWait(1.5f));                
			}
			
			// After every move, including one with no record, the loop holds until the board
			// reports movement or playback is stopped.
			currentMove++;

			//if animation occurred by powerup - or cascade do wait then move on.
			while(GameState.CurrentMovementSituation == GameState.MovementSituation.None && ContinuePlayback)
			{
				yield return null;
			}
		}

		//need to check for game finished.
		while(!RunGameBoardPuzzle.GameOver)
		{
			yield return null;
		}
		
		if(scene == Scene.PuzzleCreator)
		{
			Destroy(_puzzleSetupObject);

			// The replay button reappears only when playback ran to the end rather than being
			// stopped.
			if(ContinuePlayback)
			{			
				PuzzleMenuItemSet.ShowReplayButton();
				PuzzleMenuItemSet.HideRotateButtons();
			}
		}

		if(scene == Scene.Scene1)
		{
			yield return new WaitForSeconds(2f);
			
			// hudButtons is only filled in the Scene1 branch above, and this loop undoes the
			// 200-unit shift made there.
			foreach(Transform t in hudButtons)
			{
				Vector3 pos = t.localPosition;
				pos.x += 200;
				t.localPosition = pos;
			}

			GameState.GameSolveMode = false;
		}

		// Marks the replay as finished for any code polling the flag.
		ContinuePlayback = false;
	}
	
	/// <summary>
	/// Builds a ComplexPuzzleSetup on a new GameObject from a deserialized RecordPuzzleSetup, sets
	/// the grid size and game mode, then waits for MakeGameBoard to build the board from it.
	/// </summary>
	private IEnumerator LoadPuzzle(bool recordedPuzzle)
	{
		//have a puzzle loaded so load from running game - not recorded puzzle.
		RecordPuzzleSetup recordPuzzleSetup;
		if(recordedPuzzle)
		{
			recordPuzzleSetup = JsonSerializer.DeserializeFromString<RecordPuzzleSetup>(PuzzleRecorder.PuzzleSetup);
		}
		else
		{		
			recordPuzzleSetup = JsonSerializer.DeserializeFromString<RecordPuzzleSetup>(ReplayPuzzleSetup.PuzzleSetup);			
		}

		_puzzleSetupObject = new GameObject();
		_puzzleSetupObject.AddComponent<ComplexPuzzleSetup>();
		_puzzleSetupObject.name = "complexPuzzleSetup";
		_complexPuzzleSetup = _puzzleSetupObject.GetComponent<ComplexPuzzleSetup>();

		_complexPuzzleSetup.numberOfMoves = recordPuzzleSetup.numberOfMoves;
		_complexPuzzleSetup.puzzlePieces = new List<PuzzlePiece>();
		_complexPuzzleSetup.rows = recordPuzzleSetup.rows;
		_complexPuzzleSetup.columns = recordPuzzleSetup.columns;
		_complexPuzzleSetup.puzzleName = recordPuzzleSetup.puzzleName;
		_complexPuzzleSetup.blocksFall = recordPuzzleSetup.blocksFall;
		_complexPuzzleSetup.blocksCanBeReassigned = recordPuzzleSetup.blocksCanBeReassigned;
				
		Transform[] blockPrefabs = GameObject.Find("Build Puzzle/Puzzle").GetComponent<PuzzleMapGame>().BlockPrefabs;
		// Each setup piece gets a pooled copy of the prefab whose name matches, parented under
		// TempBlockHolder, or blankSpaceBlock when no name matches.
		foreach(RecorderSetupPiece piece in recordPuzzleSetup.puzzlePieces)
		{
			Transform block = null;

			foreach(Transform b in blockPrefabs)
			{
				if(b.name == piece.Name) 
				{
					block = ObjectPoolManager.CreatePooled(b.gameObject, Vector3.zero, Quaternion.identity).transform;															
					block.parent = GameObject.Find("Record Puzzle/TempBlockHolder").transform;									
				}
			}
			
			if(block == null)
			{
				block = blankSpaceBlock;
			}
			
			PuzzlePiece pp = new PuzzlePiece();			
			pp.Block = block;
			pp.Column = piece.Column;
			pp.Row = piece.Row;
			
			_complexPuzzleSetup.puzzlePieces.Add(pp);
		}
		
		_complexPuzzleSetup.puzzleConsumableItems = recordPuzzleSetup.puzzleConsumableItems;
		
		// RunGameBoardPuzzle receives the setup object before MakeGameBoard runs.
		RunGameBoardPuzzle.PuzzleSetupGameObject = _puzzleSetupObject;
		
		RunGameBoardFunctions.ReCreateSnappingBoxes(_complexPuzzleSetup.rows, _complexPuzzleSetup.columns);
		
		GameState.CurrentGameMode = GameState.GameMode.Puzzle;
		yield return StartCoroutine(RunGameBoardPuzzle.MakeGameBoard());
	}
	
	private void LoadExistingPuzzle()
	{
		
	}

	/// <summary>
	/// Finds the board piece at the recorded column and row. For a normal piece it does not click
	/// directly: when the play state is Waiting it publishes RayStartPoint 10 units in front of the
	/// piece. If no normal piece is there, it looks among MetalBlocks and waits on
	/// ExecuteGlassBlock for it.
	/// </summary>
	private IEnumerator SelectPiece(RecorderPiece piece)
	{
		CurrentGamePiece = RunGameBoardObjects.GamePieces.Find(p => p.SnappingBox.Column == piece.Column && p.SnappingBox.Row == piece.Row);		
		if(CurrentGamePiece != null)
		{					
			//Plays click block animation
			if(GameState.CurrentPlayState == GameState.PlayState.Waiting)
			{
				Vector3 rayStart = CurrentGamePiece.Piece.position;
				rayStart.z -= 10f;
				RayStartPoint = rayStart;
				
				CurrentGamePiece = null;
			}	
		}
		else
		{
			CurrentGamePiece = RunGameBoardPuzzle.MetalBlocks.Find(p => p.SnappingBox.Column == piece.Column && p.SnappingBox.Row == piece.Row);	
			if(CurrentGamePiece != null)
			{
				yield return StartCoroutine(ExecuteGlassBlock());
				CurrentGamePiece = null;
			}									
		}
	}
	
	/// <summary>
	/// Turns CurrentGameOrientation into the next Orientation: left cycles Portrait, LandscapeLeft,
	/// PortraitUpsideDown, LandscapeRight and back; right runs the same cycle backwards; flip moves
	/// two steps. The new orientation is then applied to the device and background, as Replay does
	/// on start.
	/// </summary>
	private void ExecuteRotate(RecorderRotate rotate)
	{
		if(rotate.Rotation == PuzzleRecorder.PuzzleRotation.left)
		{				
			switch(GameState.CurrentGameOrientation)
			{
				case GameState.GameOrientation.Portrait:
					GameState.Orientation = GameState.GameOrientation.LandscapeLeft;
					break;
				case GameState.GameOrientation.LandscapeLeft:
					GameState.Orientation = GameState.GameOrientation.PortraitUpsideDown;
					break;
				case GameState.GameOrientation.PortraitUpsideDown:
					GameState.Orientation = GameState.GameOrientation.LandscapeRight;
					break;
				case GameState.GameOrientation.LandscapeRight:
					GameState.Orientation = GameState.GameOrientation.Portrait;
					break;
			}			
			
			GameObject.Find("Game State Object").GetComponent<GameState>().SetDeviceOrientation();
			BackgroundRotation.RotateToNewOrientation();
		}
		else if(rotate.Rotation == PuzzleRecorder.PuzzleRotation.right)
		{
			switch(GameState.CurrentGameOrientation)
			{
				case GameState.GameOrientation.Portrait:
					GameState.Orientation = GameState.GameOrientation.LandscapeRight;
					break;
				case GameState.GameOrientation.LandscapeLeft:
					GameState.Orientation = GameState.GameOrientation.Portrait;
					break;
				case GameState.GameOrientation.PortraitUpsideDown:
					GameState.Orientation = GameState.GameOrientation.LandscapeLeft;
					break;
				case GameState.GameOrientation.LandscapeRight:
					GameState.Orientation = GameState.GameOrientation.PortraitUpsideDown;
					break;
			}			
			
			GameObject.Find("Game State Object").GetComponent<GameState>().SetDeviceOrientation();
			BackgroundRotation.RotateToNewOrientation();
		}
		else if(rotate.Rotation == PuzzleRecorder.PuzzleRotation.flip)
		{
			switch(GameState.CurrentGameOrientation)
			{
				case GameState.GameOrientation.Portrait:
					GameState.Orientation = GameState.GameOrientation.PortraitUpsideDown;
					break;
				case GameState.GameOrientation.LandscapeLeft:
					GameState.Orientation = GameState.GameOrientation.LandscapeRight;
					break;
				case GameState.GameOrientation.PortraitUpsideDown:
					GameState.Orientation = GameState.GameOrientation.Portrait;
					break;
				case GameState.GameOrientation.LandscapeRight:
					GameState.Orientation = GameState.GameOrientation.LandscapeLeft;
					break;
			}			
			
			GameObject.Find("Game State Object").GetComponent<GameState>().SetDeviceOrientation();
			BackgroundRotation.RotateToNewOrientation();
		}
	}
	
	private void ExecuteExplode()
	{
		// The cascade is replayed by asking the board's user functions to destroy the current
		// chain.
		GameObject.Find("Game Board").GetComponent<RunGameBoardUserFunctions>().DestroyChain(true, false);
	}
	
	/// <summary>
	/// Activates the recorded powerup through PuzzleMenuEvents and consumes it in the way each
	/// scene needs. When a target cell is recorded, it then sets that piece as the powerup's target
	/// and shows a selection marker on it for 1.5 seconds.
	/// </summary>
	private IEnumerator ExecutePowerup(RecorderPowerup powerup, Scene scene)
	{		
		GamePiece gp = null;
		
		// gp stays null when no target piece was recorded.
		if(powerup.SelectedPiece != null)
		{
			gp = RunGameBoardObjects.GamePieces.Find(p => p.SnappingBox.Column == powerup.SelectedPiece.Column && p.SnappingBox.Row == powerup.SelectedPiece.Row);		
		}
		
		string powerUpName = string.Empty;
		string powerUpNameConsume = string.Empty;
		
		// Each powerup maps to a display name passed to ExecutePowerUp and a consume name that
		// only the Scene1 path uses; an unlisted value leaves both empty.
		switch(powerup.Powerup)
		{
			case PuzzleRecorder.Powerups.BlackHole:
				powerUpName = "B Hole";
				powerUpNameConsume = "PowerUpBlackHole";
				break;
			case PuzzleRecorder.Powerups.Nuke:
				powerUpName = "Nuke";
				powerUpNameConsume = "PowerUpNuke";
				break;
			case PuzzleRecorder.Powerups.Bomb:
				powerUpName = "Bomb";
				powerUpNameConsume = "PowerUpBomb";
				break;
			case PuzzleRecorder.Powerups.ClearColor:
				powerUpName = "C Clear";
				powerUpNameConsume = "PowerUpClearColor";
				break;
			case PuzzleRecorder.Powerups.Xblock:
				powerUpNameConsume = "PowerUpXBlock";
				powerUpName = "X Block";
				break;
		}
				
		PuzzleMenuEvents.ExecutePowerUp(powerUpName);
		
		if(scene == Scene.Scene1)
		{
			HUDPowerUpController.SolvePuzzleConsumePowerup(powerUpNameConsume);
		}
		else
		{
			StartCoroutine(PuzzleMenuEvents.ConsumePowerUp());
		}
		
		// Targeting runs only when both column and row are non-zero, so a recorded target in row 0
		// or column 0 gets no target and no marker.
		if(powerup.SelectedPiece != null && powerup.SelectedPiece.Column != 0 && powerup.SelectedPiece.Row != 0)
		{
			yield return new WaitForSeconds(0.5f);
			
			switch(powerup.Powerup)
			{
				case PuzzleRecorder.Powerups.Bomb:
					RunGameBoardObjects.Powerup_BombBlockGP = gp;
					break;
				case PuzzleRecorder.Powerups.ClearColor:
					RunGameBoardObjects.Powerup_PickOneColourGP = gp;
					break;
				case PuzzleRecorder.Powerups.Xblock:
					RunGameBoardObjects.Powerup_XblocksGP = gp;
					break;
			}
			
			// The marker sits on the piece's front face at half its size, e.g. a piece of scale 1
			// at z 0 gives a marker at z -0.5 with scale 0.5.
			Vector3 clickSpot = gp.Piece.position;
			clickSpot.z -= gp.Piece.localScale.z/2f;
			
			GameObject selectionMarker = ObjectPoolManager.CreatePooled(replaySelectionPiece.gameObject, clickSpot, Quaternion.identity);
			
			Vector3 scale = gp.Piece.localScale;
			scale.x = scale.x/2f;
			scale.y = scale.y/2f;
			scale.z = scale.z/2f;
			
			selectionMarker.transform.localScale = scale;
			
			yield return new WaitForSeconds(1.5f);
			
			ObjectPoolManager.DestroyPooled(selectionMarker);
		}
	}
	
	/// <summary>
	/// Relies on CurrentGamePiece being set by SelectPiece, which clears it only after this
	/// 2-second wait.
	/// </summary>
	private IEnumerator ExecuteGlassBlock()
	{
		GameObject.Find("Game Board").transform.GetComponent<GlassBlock>().DestroyGlassBlock(CurrentGamePiece.Piece);
		
		yield return new WaitForSeconds(2f);
	}
	
	/// <summary>
	/// Counts the time down by each frame's deltaTime and ends early once the game is over, e.g.
	/// 0.4 seconds is about 24 frames at 60 fps; it does not check ContinuePlayback.
	/// </summary>
	private IEnumerator EscapableWait(float time)
	{
		while(time > 0f && !RunGameBoardPuzzle.GameOver)
		{
			time -= Time.deltaTime;
			yield return null;
		}
	}
}
