/*
 * Runs the puzzle game mode: it builds a board from a complex puzzle setup, sends per-frame input
 * to the user-function component (live mouse input, or the replay's ray point and piece during
 * playback), and moves falling pieces and explosion timing forward in FixedUpdate. The instance
 * registers itself in Awake so static members such as MakeGameBoard, GameOver and RemoveGlassBlock
 * can reach it, and the sibling components are fetched in Start. Metal and glass pieces go into a
 * static list kept apart from RunGameBoardObjects.GamePieces, so they never count toward the
 * end-of-game check. The game ends when no piece with a lightning anchor, mystery shape or bomb
 * shape remains. The end coroutine then either scores the player against the recorded moves or
 * returns the puzzle creator to setup.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using DataContracts;

public class RunGameBoardPuzzle : MonoBehaviour 
{
	/// <summary>
	/// InstantiateGamePiecePuzzle picks one of these prefabs by the template block's name prefix;
	/// the bomb and dead prefabs come from RunGameBoardObjects instead.
	/// </summary>
	public GameObject gamePiecePrefabPuzzle;
	public GameObject metalGamePiecePrefab;
	public GameObject glassGamePiecePrefab;
	public Transform blankSpaceBlock;
	
	/// <summary>
	/// MakeBoard decides between the simple and complex setup by whether this object has a
	/// PuzzleSetup child.
	/// </summary>
	private static GameObject _puzzleSetupGameObject;
	/// <summary>
	/// Both flags are overwritten from ComplexPuzzleSetup on each board; _blocksFall gates piece
	/// movement in FixedUpdate, _blocksCanBeReassigned gates the post-explosion reassignment.
	/// </summary>
	private bool _blocksCanBeReassigned;
	private bool _blocksFall = true;
	/// <summary>
	/// Naming counters, e.g. "gp1", "gp2"; MakeBoard never resets them, so names keep rising across
	/// boards.
	/// </summary>
	private int _gamePieceNumber = 1;
	private int _bombPieceNumber = 1;
	private int _metalPieceNumber = 1;
	private int _glassPieceNumber = 1;
	private bool _gameOver;
	
	/// <summary>
	/// Set by the latest Awake; every static member below dereferences it.
	/// </summary>
	private static RunGameBoardPuzzle _instance;
	private RunGameBoardFunctions _runGameBoardFunctions;
	private RunGameBoardUserFunctions _runGameBoardUserFunctions;
	private PuzzleSetup _puzzleSetup;
	private ComplexPuzzleSetup _puzzleSetupComplex;
	private BombBlock _bombBlock;
	private GameObject _gamePieceToCreate;
	private List<GamePiece> _realGamePieces;
	private PuzzleMoves _puzzleMoves;
	
	/// <summary>
	/// Static, so metal and glass pieces survive across boards until ClearMetalBlocks or
	/// RemoveGlassBlock removes them.
	/// </summary>
	private static List<GamePiece> _metalBlocks = new List<GamePiece>();
	
	public static GameObject PuzzleSetupGameObject{
		get{return _puzzleSetupGameObject;}
		set{_puzzleSetupGameObject = value;}}
	
	public bool BlocksFall{
		get{return _blocksFall;}
		set{_blocksFall = value;}}
	
	public bool BlocksCanBeReassigned{
		get{return _blocksCanBeReassigned;}
		set{_blocksCanBeReassigned = value;}}
	
	/// <summary>
	/// Reads through _instance; assignments to this property and to MetalBlocks are discarded.
	/// </summary>
	public static bool GameOver{
		get{return _instance._gameOver;}
		set{}}
	
	public static List<GamePiece> MetalBlocks{
		get{return _metalBlocks;}
		set{}}
	
	public void Awake()
	{
		_instance = this;
	}
	
	public void Start()
	{
		_runGameBoardFunctions = this.transform.GetComponent<RunGameBoardFunctions>();
		_runGameBoardUserFunctions = this.transform.GetComponent<RunGameBoardUserFunctions>();
		_bombBlock = this.transform.GetComponent<BombBlock>();
	}
	
	public void Update()
	{
		// Input is only handled in puzzle mode, before game over, and while movement is in the
		// Down state.
		if(GameState.CurrentGameMode == GameState.GameMode.Puzzle && !_gameOver && GameState.CurrentMovementSituation == GameState.MovementSituation.Down)
		{
			if (GameState.CurrentPlayState == GameState.PlayState.Waiting)
			{
				// A live click starts a chain only when no replay is playing; during playback the
				// replay's ray point is used instead, and it is reset to Vector3.zero afterwards
				// so the same point cannot start a second chain on the next frame.
				if (Input.GetMouseButtonDown(0) && !RunGameBoardPuzzleReplay.ContinuePlayback)
				{
					_runGameBoardUserFunctions.StartChain();				
	        	}
				
				else if (RunGameBoardPuzzleReplay.ContinuePlayback && RunGameBoardPuzzleReplay.RayStartPoint != Vector3.zero)
				{
					_runGameBoardUserFunctions.StartChain(RunGameBoardPuzzleReplay.RayStartPoint);			
					
					RunGameBoardPuzzleReplay.RayStartPoint = Vector3.zero;
				}
			} 
			
			else
			{	
				// Outside Waiting, playback feeds its recorded piece to tap mode and clears it so
				// it is applied once.
				if(RunGameBoardPuzzleReplay.ContinuePlayback == true)
				{
					_runGameBoardUserFunctions.PlayerSelectionTapMode(RunGameBoardPuzzleReplay.CurrentGamePiece);
					
					RunGameBoardPuzzleReplay.CurrentGamePiece = null;
				}
				
				else if(GameState.ModeForSelection == GameState.SelectionAbility.Draw)
				{
					_runGameBoardUserFunctions.PlayerSelectionDrawMode();	
				}
				
				else if(RunGameBoardPuzzleReplay.ContinuePlayback == false)
				{
					_runGameBoardUserFunctions.PlayerSelectionTapMode();
				}
				// Runs on every non-Waiting frame, whichever selection path ran above.
				_runGameBoardUserFunctions.CheckLightningColor();
			}
		}
	}
	
	public void FixedUpdate()
	{
		if(GameState.CurrentGameMode == GameState.GameMode.Puzzle  && GameState.CorrectStartOrientation == true)
		{
			switch(GameState.CurrentMovementSituation)
			{
				case GameState.MovementSituation.Down:
					
					if (GameState.CurrentPlayState == GameState.PlayState.Waiting && !_gameOver) 
					{
						// Only pieces with a lightning anchor, or of mystery or bomb shape, keep
						// the game going; once none remain, EndPuzzleGame runs, and because it
						// sets _gameOver this check runs no further.
						_realGamePieces = RunGameBoardObjects.GamePieces.FindAll(g => g.LightningAnchor != null || g.TheBlock.TheBlockShape == Block.BlockShape.Mystery || g.TheBlock.TheBlockShape == Block.BlockShape.Bomb);
						if(_realGamePieces.Count <= 0)
						{
							EndPuzzleGame();
						}
					}	
					
					if(GameState.CurrentGameMode == GameState.GameMode.Puzzle && BlocksFall == true)
					{										
						// Snapping-box assignment runs before MoveGamePieces within the same fixed
						// step.
						_runGameBoardFunctions.AssignGamePieceToSnappingBox();
						_runGameBoardFunctions.MoveGamePieces();	
					}
					
					if(GameState.EditPuzzleMode == false)
					{
						// The timer counts down by one fixed step per call, except in edit mode.
						RunGameBoardObjects.Timer -= Time.fixedDeltaTime;
					}
				break;
				
				case GameState.MovementSituation.None:
					if(GameState.ExplosionOccuring == true)//Wait for the explosion timer to run out before blocks drop again.
					{
						GameState.ExplosionTimer -= Time.fixedDeltaTime;
						
						// E.g. an ExplosionTimer of 0.5 with a fixedDeltaTime of 0.02 returns to
						// Down after 25 steps.
						if(GameState.ExplosionTimer <= 0)
						{
							GameState.ExplosionOccuring = false;
							
							GameState.CurrentMovementSituation = GameState.MovementSituation.Down;
							
							foreach(GamePiece g in RunGameBoardObjects.GamePieces)
							{
								g.Piece.rigidbody.isKinematic = true; //Turn off any residual game piece movement so blocks can drop.
							}
							
							// Reassignment follows only non-bomb explosions and only when the
							// setup allows it; the bomb flag is cleared either way.
							if(GameState.BombBlockExplosionOccuring == false && BlocksCanBeReassigned == true)
							{								
								_runGameBoardFunctions.PostExplosionSnappingBoxAssignment();
							}
							
							GameState.BombBlockExplosionOccuring = false;
						}
					}
				break;
				
				case GameState.MovementSituation.PreGame:
					// In PreGame pieces move without any snapping-box assignment; both end-of-game
					// coroutines switch to this state.
					_runGameBoardFunctions.MoveGamePieces();
				break;
			}
		}
	}
	
	/// <summary>
	/// Lets other code yield until the board is built, running the coroutine on the registered
	/// instance.
	/// </summary>
	public static IEnumerator MakeGameBoard()
	{	
		yield return _instance.StartCoroutine(_instance.MakeBoard());	
	}
	
	private IEnumerator MakeBoard()
	{
		if(GameState.CurrentGameMode == GameState.GameMode.Puzzle)
		{
			// Cleared first so Update and FixedUpdate resume once the state goes back to Down.
			_gameOver = false;
			yield return null;
			yield return null;
			
			// Each clear waits a frame only if something was actually removed.
			if(RunGameBoardObjects.GamePieces.Count > 0)
			{
				RunGameBoardObjects.GamePieces.Clear();
				yield return null;
			}
			if(RunGameBoardObjects.EmptyBoxColliders.Count > 0)
			{
				RunGameBoardObjects.EmptyBoxColliders.Clear();
				yield return null;
			}
			if(_metalBlocks.Count > 0)
			{
				// GamePieces.Clear only drops list entries, but ClearMetalBlocks destroys each
				// metal and glass piece through DestroyGamePiece.
				ClearMetalBlocks();
				yield return null;
			}
			
			bool junkFound = false;
			// GetComponentsInChildren includes the container's own Transform, so the name check
			// keeps the container and destroys every descendant.
			Transform [] junk = GameObject.Find("Game Board Holder/GamePieceContainer").GetComponentsInChildren<Transform>();
			
			foreach(Transform t in junk)
			{
				if(t.name != "GamePieceContainer")
				{		
					Destroy(t.gameObject);
			        junkFound = true;
				}
			}
			
			if (junkFound) 
			{
	            //Pausing an additional 2/10ths of a second for junk deletion to complete.
	            yield return new WaitForSeconds(.2f);
	        }
			
			// With a PuzzleSetup child the simple path runs; otherwise the complex setup builds
			// the board.
			if(PuzzleSetupGameObject.GetComponentInChildren<PuzzleSetup>() != null)
			{
				PuzzleSetupSimple();
			}
			else
			{
				PuzzleSetupComplex();
			}
			
			// Counters are zeroed only after setup, and the board then enters Down so input and
			// falling begin.
			GameState.CurrentMovementSituation = GameState.MovementSituation.Down;
			RunGameBoardObjects.TotalSecondsElapsed = 0;
			RunGameBoardObjects.BlocksDestroyed = 0;
			RunGameBoardObjects.PlayerMoves = 0;
		}
	}
	
	/// <summary>
	/// Destroys every metal and glass piece and empties the shared list; it needs
	/// _runGameBoardUserFunctions, which is fetched in Start.
	/// </summary>
	public void ClearMetalBlocks()
	{
		foreach(GamePiece g in _metalBlocks)
		{
			_runGameBoardUserFunctions.DestroyGamePiece(g);
		}
		_metalBlocks.Clear();
	}
	
	/// <summary>
	/// Waits one frame, then destroys the glass piece and removes it from the shared metal list.
	/// </summary>
	public static IEnumerator RemoveGlassBlock(GamePiece glassBlock)
	{	
		yield return null;
		_instance._runGameBoardUserFunctions.DestroyGamePiece(glassBlock);
		_metalBlocks.Remove(glassBlock);
	}
	
	private void PuzzleSetupSimple()
	{
	}
	
	private void PuzzleSetupComplex()
	{
		// If no ComplexPuzzleSetup child is found, the field keeps the component assigned on an
		// earlier board.
		if(PuzzleSetupGameObject.GetComponentInChildren<ComplexPuzzleSetup>() != null)
		{
			_puzzleSetupComplex = PuzzleSetupGameObject.GetComponentInChildren<ComplexPuzzleSetup>();
		}
		
		Transform currentBlock = null;
		
		foreach (SnappingBoxCollider s in RunGameBoardObjects.SnappingBoxColliders)
		{
			// Reset for every box; InstantiateGamePiecePuzzle sets it back to true when it places
			// a piece.
			s.HoldingGamePiece = false;
			
			// The piece at the box's row and column decides the box: a null Block marks it as held
			// with no piece created, "PuzzleNoBlock" leaves it empty and records it, and any other
			// block spawns a piece at the box.
			currentBlock = _puzzleSetupComplex.puzzlePieces.Find(p => p.Row == s.Row && p.Column == s.Column).Block;
            
			if(currentBlock != null)
			{
                if(String.Compare(currentBlock.name, "PuzzleNoBlock") == 0)
				{
					RunGameBoardObjects.EmptyBoxColliders.Add(s);
				}
				else
				{				
					InstantiateGamePiecePuzzle(s, s.SnappingBox.position, currentBlock);
				}
			}
			else{
				s.HoldingGamePiece = true;
			}
		}
		
		BlocksCanBeReassigned = _puzzleSetupComplex.blocksCanBeReassigned;
		
		BlocksFall = _puzzleSetupComplex.blocksFall;
		
		PurchaseItems _purchaseItems = GameObject.Find("Game State Object").GetComponent<PurchaseItems>();
		
		// For each named consumable the rows of the table are scanned; column 1 holds the prefab
		// name. A match adds one Consumable with Count 1, and setting i to the row count ends the
		// scan. E.g. ["Bomb","Bomb"] adds two separate bomb entries, and an unmatched name adds
		// nothing.
		foreach (string c in _puzzleSetupComplex.puzzleConsumableItems)
		{
			for (int i = 0; i < _purchaseItems.AllConsumablesWithPrefabNames.GetLength(0); i++)
			{
				if(_purchaseItems.AllConsumablesWithPrefabNames[i,1] == "PowerUpClearColor" && (c == "C Clear" || c == "ClearColor"))
				{
					Consumable thisClearBlock = new Consumable();
					thisClearBlock.Count = 1;
					thisClearBlock.DisplayName = "Clear Color";
					thisClearBlock.Name = "PowerUpClearColor";
					GameState.SelectedConsumableItems.Add(thisClearBlock);
					
					i = _purchaseItems.AllConsumablesWithPrefabNames.GetLength(0);
					
					continue;
				}
				
				if(_purchaseItems.AllConsumablesWithPrefabNames[i,1] == "PowerUpBlackHole" && (c == "B Hole" || c == "BlackHole"))
				{
					Consumable blackHole = new Consumable();
					blackHole.Count = 1;
					blackHole.DisplayName = "Black Hole";
					blackHole.Name = "PowerUpBlackHole";
					GameState.SelectedConsumableItems.Add(blackHole);
					
					i = _purchaseItems.AllConsumablesWithPrefabNames.GetLength(0);
					
					continue;
				}
				
				if(_purchaseItems.AllConsumablesWithPrefabNames[i,1] == "PowerUpXBlock"  && (c == "X Block" || c == "Xblock"))
				{
					Consumable xBlock = new Consumable();
					xBlock.Count = 1;
					xBlock.DisplayName = "X Block";
					xBlock.Name = "PowerUpXBlock";
					GameState.SelectedConsumableItems.Add(xBlock);
					
					i = _purchaseItems.AllConsumablesWithPrefabNames.GetLength(0);
					
					continue;
				}
				
				if(_purchaseItems.AllConsumablesWithPrefabNames[i,1] == "PowerUpBomb" && c == "Bomb")
				{
					Consumable bomb = new Consumable();
					bomb.Count = 1;
					bomb.DisplayName = "Bomb Block";
					bomb.Name = "PowerUpBomb";
					GameState.SelectedConsumableItems.Add(bomb);
					
					i = _purchaseItems.AllConsumablesWithPrefabNames.GetLength(0);
					
				}
				
				else if(_purchaseItems.AllConsumablesWithPrefabNames[i,1] == "PowerUpNuke" && c == "Nuke")
				{
					Consumable nuke = new Consumable();
					nuke.Count = 1;
					nuke.DisplayName = "Nuke";
					nuke.Name = "PowerUpNuke";
					GameState.SelectedConsumableItems.Add(nuke);
					
					i = _purchaseItems.AllConsumablesWithPrefabNames.GetLength(0);
				}
			}
		}

		// The background is chosen from the setup's numberOfMoves.
		BackgroundController.SetBackground(_puzzleSetupComplex.numberOfMoves);
	}
	
	private void InstantiateGamePiecePuzzle(SnappingBoxCollider s, Vector3 spawnPosition, Transform blockType)
	{
		// The template block's name prefix picks the prefab: Bomb, deadBlock, MetalBlock, Glass,
		// and otherwise the regular puzzle piece.
		if(blockType.name.StartsWith("Bomb"))
		{
			_gamePieceToCreate = RunGameBoardObjects.bombGamePiecePrefab1;
		}
		else if(blockType.name.StartsWith("deadBlock"))
		{
			_gamePieceToCreate = RunGameBoardObjects.deadGamePiecePrefab;
		}
		else if(blockType.name.StartsWith("MetalBlock"))
		{
			_gamePieceToCreate = metalGamePiecePrefab;
		}
		else if(blockType.name.StartsWith("Glass"))
		{
			_gamePieceToCreate = glassGamePiecePrefab;
		}
		else
		{
			_gamePieceToCreate = gamePiecePrefabPuzzle;
		}
		
		GameObject newBlock = ObjectPoolManager.CreatePooled (_gamePieceToCreate, spawnPosition, Quaternion.identity);
		
		if(blockType.name.StartsWith("Bomb"))
		{
			newBlock.name = "bomb" + _bombPieceNumber;
			_bombPieceNumber++;
		}
		else if(blockType.name.StartsWith("deadBlock"))
		{
			// Dead blocks are numbered from the count on RunGameBoardUserFunctions, not from a
			// counter on this class.
			newBlock.name = "deadBlock" + GetComponent<RunGameBoardUserFunctions>().DeadBlockCount;
			GetComponent<RunGameBoardUserFunctions>().DeadBlockCount++;
		}
		else if(blockType.name.StartsWith("MetalBlock"))
		{
			newBlock.name = "metal" + _metalPieceNumber;
			_metalPieceNumber++;
		}
		else if(blockType.name.StartsWith("Glass"))
		{
			newBlock.name = "glass" + _glassPieceNumber;
			_glassPieceNumber++;
		}
		else
		{
			newBlock.name = "gp" + _gamePieceNumber;
			_gamePieceNumber++;
		}
		
		// This renames the template Transform itself, not the new piece.
		blockType.name = blockType.name.Replace("(Clone)", string.Empty);
		
		// Non-bomb pieces take the template as their first block prefab before CreateNewBlock
		// builds them; bombs keep their prefab's own.
		if(!blockType.name.StartsWith("Bomb"))
		{
			newBlock.GetComponent<Block>().BlockPrefabs[0] = blockType;
		}

		newBlock.GetComponent<Block>().CreateNewBlock();
		newBlock.transform.parent = RunGameBoardObjects.GamePieceContainer;
		// Each piece takes the scale of the box it sits in.
		newBlock.transform.localScale = s.SnappingBox.localScale;
		
		// Regular, dead and bomb pieces join GamePieces with their lightning anchor looked up, so
		// they count in the end-of-game check.
		if(!blockType.name.StartsWith("MetalBlock") && !blockType.name.StartsWith("Glass"))
		{
			GamePiece newGamePiece = new GamePiece();
			newGamePiece.AssignedToSnappingBox = true;
			newGamePiece.GamePieceName = newBlock.name;			
			newGamePiece.Piece = newBlock.transform;
			newGamePiece.SnappingBox = s;
			newGamePiece.SnappingBoxName = s.Name;
			s.HoldingGamePiece = true;
			newGamePiece.LightningAnchor = newGamePiece.Piece.FindChild("Lightning Anchor");
			newGamePiece.InChain = false;
			newGamePiece.InSurround = false;
			newGamePiece.TheBlock = newGamePiece.Piece.GetComponent<Block>();
			newGamePiece.PlayNewBlockSound = false;
			RunGameBoardObjects.GamePieces.Add(newGamePiece);
			
			if(blockType.name.StartsWith("Bomb"))
			{
				// Each bomb piece also starts its own CheckForBombBlocks coroutine.
				StartCoroutine(_bombBlock.CheckForBombBlocks(newGamePiece));
			}
		}
		else if(blockType.name.StartsWith("MetalBlock") || blockType.name.StartsWith("Glass"))
		{
			// Metal and glass pieces get no lightning anchor and are kept only in the static list.
			GamePiece newGamePiece = new GamePiece();
			newGamePiece.AssignedToSnappingBox = true;
			newGamePiece.GamePieceName = newBlock.name;			
			newGamePiece.Piece = newBlock.transform;
			newGamePiece.SnappingBox = s;
			newGamePiece.SnappingBoxName = s.Name;
			s.HoldingGamePiece = true;
			newGamePiece.InChain = false;
			newGamePiece.InSurround = false;
			newGamePiece.TheBlock = newGamePiece.Piece.GetComponent<Block>();
			newGamePiece.PlayNewBlockSound = false;
			_metalBlocks.Add(newGamePiece);
		}
	}
	
	private void EndPuzzleGame()
	{
		// Set before either coroutine starts, so FixedUpdate cannot trigger the end a second time.
		_gameOver = true;
		
		if(GameState.EditPuzzleMode == false)
		{
			StartCoroutine(PuzzleEOG());
		}
		else
		{
			StartCoroutine(PuzzleCreatorEOG());
		}
	}
	
	private IEnumerator PuzzleCreatorEOG()
	{
		// The creator path waits half a second, clears metal pieces, switches to PreGame, and
		// shows the replay button only when no playback is running.
		yield return new WaitForSeconds(.5f);
		ClearMetalBlocks();
		GameState.CurrentMovementSituation = GameState.MovementSituation.PreGame;
		this.transform.GetComponent<EndOfGameBehaviours>().EndGamePuzzleSetup();
        yield return null;
		
		if(RunGameBoardPuzzleReplay.ContinuePlayback == false)
		{
			PuzzleMenuItemSet.ShowReplayButton();
			PuzzleMenuItemSet.HideRotateButtons();
		}
	}
	
	private IEnumerator PuzzleEOG()
	{
		// The recorded move total is the sum of the four deserialized lists, with a null list
		// counting as zero. E.g. 5 pieces, 1 power-up, 2 rotations and no explosions give 8, and a
		// player using 8 or fewer moves counts as perfect.
		List<RecorderPiece> recorderPieces = JsonSerializer.DeserializeFromString<List<RecorderPiece>>(GameState.PuzzleData.GamePiecesRecord);
		List<RecorderPowerup> recorderPowerups = JsonSerializer.DeserializeFromString<List<RecorderPowerup>>(GameState.PuzzleData.PowerupsRecord);
		List<RecorderRotate> recorderRotates = JsonSerializer.DeserializeFromString<List<RecorderRotate>>(GameState.PuzzleData.RotationsRecord);
		List<RecorderExplode> recorderExplodes = JsonSerializer.DeserializeFromString<List<RecorderExplode>>(GameState.PuzzleData.ExplodeBlocksRecord);

		int moveCount = 0;
		
		if(recorderPieces != null)
		{
			moveCount += recorderPieces.Count;
		}
		
		if(recorderPowerups != null)
		{
			moveCount += recorderPowerups.Count;
		}
		
		if(recorderRotates != null)
		{
			moveCount += recorderRotates.Count;
		}
		
		if(recorderExplodes != null)
		{
			moveCount += recorderExplodes.Count;
		}
		
		GameState.PuzzleMinMoves = moveCount;
		// Both totals are copied into GameState for the summary screen.
		GameState.PlayerMoves = RunGameBoardObjects.PlayerMoves;
		
		bool perfect = false;
		
		if(RunGameBoardObjects.PlayerMoves <= moveCount)
		{
			perfect = true;
		}
		
		SoundController.SoundGameSummaryVoice(perfect);
		
		// Sequence: a one-second pause for the voice, then PreGame and the summary, a further 0.1
		// seconds, and finally clearing the metal pieces and running the puzzle end behaviours.
		yield return new WaitForSeconds(1f);
		
		GameState.CurrentMovementSituation = GameState.MovementSituation.PreGame;		
		GameSummaryLoad.ShowGameSummary(.8f);
		yield return new WaitForSeconds(.1f);
		ClearMetalBlocks();
		this.transform.GetComponent<EndOfGameBehaviours>().EndGamePuzzle();		
	}
}
