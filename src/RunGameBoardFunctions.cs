/*
 * Builds and runs the board grid. It lays out square snapping boxes inside a 20 by 32 area, draws
 * an outline around them and moves the four boundary walls to match, then spawns, settles and
 * moves game pieces in that grid. Shared state lives in static lists on RunGameBoardObjects:
 * SnappingBoxColliders holds every cell, EmptyBoxColliders the cells free to move into, and
 * GamePieces each piece with its assigned cell. A new piece spawns 10 units beyond an edge cell,
 * marked Wait until that cell frees. AssignGamePieceToSnappingBox then moves pieces a cell per
 * call toward gravity, and MoveGamePieces eases them to their cells.
 */
using UnityEngine;
using Vectrosity;
using System.Collections;
using System.Collections.Generic;

public class RunGameBoardFunctions : MonoBehaviour
{
	#region Variables

	private Transform _transform;
	private Transform _snappingBoxContainer;
	private Camera _camera;
	private SoundController _soundController;
	private BombBlock _bombBlock;
	/// <summary>
	/// Counter appended to "gp" to name each new piece; starts at 1 and increases once per
	/// InstantiateGamePiece call.
	/// </summary>
	private int _gamePieceNumber = 1;
	private int _bombRoll;
	private int _deadBlockRoll;
	private int _mysteryBlockRoll;
	/// <summary>
	/// Area the grid must fit inside; cells are sized by the smaller of width per column and height
	/// per row.
	/// </summary>
	private Vector3 _boardSize = new Vector3(20, 32, 2);
	private Vector3 _boxColliderSize;
	private SnappingBoxCollider _emptySnappingBoxCollider;
	private RaycastHit _hit;
	private Ray _ray;
	private GameObject _gamePieceToCreate;
	/// <summary>
	/// Set in Awake so the static methods can reach this component; they need an instance to have
	/// woken first.
	/// </summary>
	private static RunGameBoardFunctions _instance;
	private VectorLine _outline;
	/// <summary>
	/// Five corners with the last repeating the first, so the continuous line closes the rectangle.
	/// </summary>
	private Vector3[] _outlinePoints = new Vector3[5];
	private Transform _boundriesGameBoard;

	#endregion

	#region Code

	public void Awake()
	{
		_instance = this;
	}

	public void Start() 
	{
		_transform = transform;

		// Containers are found by GameObject name, so the scene needs objects named
		// GamePieceContainer and SnappingBoxContainer.
		if (RunGameBoardObjects.GamePieceContainer == null)
		{
			RunGameBoardObjects.GamePieceContainer = GameObject.Find("GamePieceContainer").transform;
		}
		if (_snappingBoxContainer == null)
		{
			_snappingBoxContainer = GameObject.Find("SnappingBoxContainer").transform;
		}

		_camera = GameObject.FindWithTag("MainCamera").GetComponent<Camera>();
		_soundController = _camera.GetComponent<SoundController>();

		_bombBlock = _transform.GetComponent<BombBlock>();

		//start the level
		RunGameBoardObjects.Level = 1;

		RunGameBoardObjects.CreateMysteryBox = false;			

		// In edit puzzle mode the grid is not built here; ReCreateSnappingBoxes builds it when
		// called.
		if (!GameState.EditPuzzleMode)
		{
			CreateSnappingBoxes();
		}
		StartCoroutine(GameTitleSound());		
	}

	//add a new game piece
	public void AddGamePiece() 
	{
		_emptySnappingBoxCollider = null;		

		//get the first empty box collider and create a piece above it
		_emptySnappingBoxCollider = RunGameBoardObjects.EmptyBoxColliders.Find(delegate(SnappingBoxCollider b) { return !b.HoldingGamePiece; });

		// Only the first free cell in list order is used, and only its column (portrait) or row
		// (landscape) matters. The piece spawns outside the board at that line's entry edge.
		if (_emptySnappingBoxCollider != null)
		{
			Vector3 spawn = Vector3.zero;
			SnappingBoxCollider s = new SnappingBoxCollider();

			switch(GameState.CurrentGameOrientation)
			{
				// Portrait enters above the top row, upside-down below row 1, LandscapeRight left
				// of column 1 and LandscapeLeft right of the last column, each 10 units out.
				case GameState.GameOrientation.Portrait :
					s = RunGameBoardObjects.SnappingBoxColliders.Find(box => box.Column == _emptySnappingBoxCollider.Column && box.Row == RunGameBoardObjects.NumberOfRows);
					spawn = s.SnappingBox.position;
					spawn.y = spawn.y + 10;
					break;
				case GameState.GameOrientation.PortraitUpsideDown : 
					s = RunGameBoardObjects.SnappingBoxColliders.Find(box => box.Column == _emptySnappingBoxCollider.Column && box.Row == 1);
					spawn = s.SnappingBox.position;
					spawn.y = spawn.y - 10;
					break;
				case GameState.GameOrientation.LandscapeRight : 
					s = RunGameBoardObjects.SnappingBoxColliders.Find(box => box.Column == 1 && box.Row == _emptySnappingBoxCollider.Row);
					spawn = s.SnappingBox.position;
					spawn.x = spawn.x - 10;
					break;
				case GameState.GameOrientation.LandscapeLeft : 
					s = RunGameBoardObjects.SnappingBoxColliders.Find(box => box.Column == RunGameBoardObjects.NumberOfColumns && box.Row == _emptySnappingBoxCollider.Row);
					spawn = s.SnappingBox.position;
					spawn.x = spawn.x + 10;
					break;
			}

			// The piece is assigned to the edge cell s, not to the free cell found above;
			// waitForSnappingBox keeps it parked until s is free.
			InstantiateGamePiece(s, spawn, true, true);			
		}
	}

	//insantiates a game piece
	public void InstantiateGamePiece(SnappingBoxCollider s, Vector3 spawnPosition, bool waitForSnappingBox, bool playNewBlockSound)
	{
		// Picks a prefab by random rolls, takes an instance from the pool and registers a
		// GamePiece for it. With waitForSnappingBox the piece is marked Wait, does not claim s,
		// and the spawn timer is reset; otherwise it claims s immediately. Bomb prefabs also start
		// the BombBlock check coroutine.
		GamePieceSelection();
		GameObject newPiece = ObjectPoolManager.CreatePooled(_gamePieceToCreate, spawnPosition, Quaternion.identity);
		newPiece.name = "gp" + _gamePieceNumber;
		_gamePieceNumber++;
		newPiece.transform.parent = RunGameBoardObjects.GamePieceContainer;

		GamePiece gp = new GamePiece();
		gp.AssignedToSnappingBox = true;
		gp.GamePieceName = newPiece.name;
		gp.Piece = newPiece.transform;
		gp.SnappingBox = s;
		if (waitForSnappingBox)
		{
			gp.SnappingBoxName = "Wait";
			RunGameBoardObjects.TimeTillNextSpawn = RunGameBoardObjects.TimeBetweenGamePieceSpawns;
		}
		else
		{
			gp.SnappingBoxName = s.Name;
			s.HoldingGamePiece = true;
		}
		gp.LightningAnchor = gp.Piece.FindChild("Lightning Anchor");
		gp.InChain = false;
		gp.InSurround = false;

		gp.TheBlock = gp.Piece.GetComponent<Block>();

		// The net effect is that PlayNewBlockSound equals playNewBlockSound; MoveGamePieces plays
		// the sound once, when the piece lands.
		gp.PlayNewBlockSound = false;

		RunGameBoardObjects.GamePieces.Add(gp);

		if (playNewBlockSound)
		{
			gp.PlayNewBlockSound = true;
		}

		if (_gamePieceToCreate == RunGameBoardObjects.bombGamePiecePrefab1)
		{
			StartCoroutine(_bombBlock.CheckForBombBlocks(gp));
		}
	}

	//assigns every game piece to a vacant snapping box
	public void AssignGamePieceToSnappingBox()
	{
		// Each call moves each piece at most one cell, and only into a cell listed in
		// EmptyBoxColliders. Portrait falls to row − 1, upside-down to row + 1, LandscapeLeft to
		// column − 1 and LandscapeRight to column + 1.
		foreach(GamePiece gp in RunGameBoardObjects.GamePieces)
		{
			GamePiece g = gp;

			switch(GameState.CurrentGameOrientation)
			{
				case GameState.GameOrientation.Portrait : 
					_emptySnappingBoxCollider = RunGameBoardObjects.EmptyBoxColliders.Find(s => s.Row == g.SnappingBox.Row - 1 && s.Column == g.SnappingBox.Column);
					break;
				case GameState.GameOrientation.PortraitUpsideDown : 
					_emptySnappingBoxCollider = RunGameBoardObjects.EmptyBoxColliders.Find(s => s.Row == g.SnappingBox.Row + 1 && s.Column == g.SnappingBox.Column);
					break;
				case GameState.GameOrientation.LandscapeLeft : 
					_emptySnappingBoxCollider = RunGameBoardObjects.EmptyBoxColliders.Find(s => s.Row == g.SnappingBox.Row && s.Column == g.SnappingBox.Column - 1);
					break;
				case GameState.GameOrientation.LandscapeRight : 
					_emptySnappingBoxCollider = RunGameBoardObjects.EmptyBoxColliders.Find(s => s.Row == g.SnappingBox.Row && s.Column == g.SnappingBox.Column + 1);
					break;
			}

			// A moved piece returns its old cell to the empty list at once, so a piece later in
			// GamePieces can take that cell in the same pass. Example: pieces at rows 3 and 4 of
			// one column, row 2 empty, the lower piece listed first: both drop one row in one
			// call.
			if (_emptySnappingBoxCollider != null && g.SnappingBoxName != "Wait")
			{
				g.SnappingBox.HoldingGamePiece = false;
				RunGameBoardObjects.EmptyBoxColliders.Add(g.SnappingBox);

				g.SnappingBoxName = _emptySnappingBoxCollider.Name;
				g.SnappingBox = _emptySnappingBoxCollider;
				g.SnappingBox.HoldingGamePiece = true;
				RunGameBoardObjects.EmptyBoxColliders.Remove(_emptySnappingBoxCollider);
			}
			else if (g.SnappingBoxName == "Wait" && !g.SnappingBox.HoldingGamePiece)
			{
				// A Wait piece claims its edge cell only once the cell is free. Until then
				// MoveGamePieces does not move it and it cannot fall.
				g.SnappingBoxName = g.SnappingBox.Name;
				g.SnappingBox.HoldingGamePiece = true;
				RunGameBoardObjects.EmptyBoxColliders.Remove(g.SnappingBox);
			}
		}
	}

	//move the game pieces to their assigned snapping boxes
	public void MoveGamePieces()
	{
		// Eases each piece toward its cell by Time.deltaTime × 4 of the remaining distance per
		// call, about 6.7% per frame at 60 frames per second, and snaps it into place within 0.025
		// units.
		foreach(GamePiece gp in RunGameBoardObjects.GamePieces)
		{
			if (gp.Piece.position != gp.SnappingBox.Position && gp.SnappingBoxName != "Wait")
			{
				if (Vector3.Distance(gp.Piece.position, gp.SnappingBox.Position) > 0.025)
				{
					gp.Piece.position = Vector3.Lerp(gp.Piece.position, gp.SnappingBox.Position, Time.deltaTime * 4f);
				}
				else 
				{
					gp.Piece.position = gp.SnappingBox.Position;
				}

				// The new-block sound plays only on the call that reaches the exact cell position,
				// and only once per piece because the flag is then cleared.
				if (Vector3.Distance(gp.Piece.position, gp.SnappingBox.Position) <= 0)
				{
					if (gp.PlayNewBlockSound)
					{
						_soundController.SoundNewBlock();
						gp.PlayNewBlockSound = false;
					}
				}
			}

			if (gp.Piece.rotation != RunGameBoardObjects.DefaultBlockRotation)
			{
				// The interpolation starts from this component's own transform rotation rather
				// than the piece's, so the result depends only on those two rotations and
				// BlockMovementSpeed, not on earlier calls.
				gp.Piece.rotation = Quaternion.Slerp(_transform.rotation, RunGameBoardObjects.DefaultBlockRotation, RunGameBoardObjects.BlockMovementSpeed);
			}
		}
	}

	/// <summary>
	/// Rebuilds every assignment after an explosion. All cells are freed, then each piece in
	/// GamePieces order takes the nearest cell still free, so earlier pieces choose first. This
	/// also gives Wait pieces a real cell and clears pending landing sounds.
	/// </summary>
	public void PostExplosionSnappingBoxAssignment()
	{
		RunGameBoardObjects.EmptyBoxColliders.Clear();

		foreach(SnappingBoxCollider s in RunGameBoardObjects.SnappingBoxColliders)
		{
			s.HoldingGamePiece = false;
			RunGameBoardObjects.EmptyBoxColliders.Add(s);
		}

		List<GamePieceSnappingBoxRealignment> distances = new List<GamePieceSnappingBoxRealignment>();

		foreach(GamePiece gp in RunGameBoardObjects.GamePieces)
		{
			distances.Clear();

			foreach(SnappingBoxCollider s in RunGameBoardObjects.EmptyBoxColliders)
			{
				GamePieceSnappingBoxRealignment candidate = new GamePieceSnappingBoxRealignment();
				candidate.GP = gp;
				candidate.SB = s;				
				candidate.Distance = Vector3.Distance(gp.Piece.position, s.Position);

				distances.Add(candidate);
			}

			// Sorts ascending by distance, so index 0 is the nearest free cell; tied distances
			// have no guaranteed order because List.Sort is unstable.
			distances.Sort(CompareGamePieceSnappingboxRealignmentByDistance);

			gp.SnappingBoxName = distances[0].SB.Name;
			gp.AssignedToSnappingBox = true;
			gp.SnappingBox = distances[0].SB;
			distances[0].SB.HoldingGamePiece = true;		
			RunGameBoardObjects.EmptyBoxColliders.Remove(distances[0].SB);

			gp.PlayNewBlockSound = false;
		}
	}

	//recreates the snapping boxes for a new game. can pass a row/col config
	public static void ReCreateSnappingBoxes(int Rows, int Columns)
	{
		// The new size is stored first because CreateSnappingBoxes reads NumberOfRows and
		// NumberOfColumns. Destroy is deferred to the end of the frame, so the old box objects
		// still exist while the new ones are added.
		RunGameBoardObjects.NumberOfColumns = Columns;
		RunGameBoardObjects.NumberOfRows = Rows;
		
		RunGameBoardObjects.SnappingBoxColliders.Clear();		
		GameObject snappingBoxContainer = GameObject.Find("SnappingBoxContainer");
		foreach (Transform child in snappingBoxContainer.transform)
		{
			Destroy(child.gameObject);
		}

		_instance.CreateSnappingBoxes();
	}

	//destroys the outline around the game
	public static void DestroyOutline()
	{		
		// Destroys only the line's GameObject; the _outline reference itself stays non-null.
		if (_instance._outline != null)
		{
			Destroy(_instance._outline.vectorObject);
		}
	}

	#endregion

	#region Private Functions
	
	//creates the snappingBoxColliders that capture the game pieces and creates the outline around the game
	private void CreateSnappingBoxes()
	{
		//calculate what box collider object needs to be
		//it needs to be square
		float x = _boardSize.x / RunGameBoardObjects.NumberOfColumns;
		float y = _boardSize.y / RunGameBoardObjects.NumberOfRows;
		
		// Example with 6 columns and 9 rows: 20/6 ≈ 3.33 and 32/9 ≈ 3.56, so both become 3.33 and
		// the 9 rows span 30 of the 32 units.
		if (x < y) 
		{
			y = x;
		} 
		else 
		{
			x = y;
		}
		
		_boxColliderSize = new Vector3(x, y, x);			//make the boxes square			
		
		RunGameBoardObjects.BoxColliderSize = x;			//set the block width at this time
				
		Vector3 minPosition = Vector3.zero;
		Vector3 maxPosition = Vector3.zero;

		//create an equal grid of box colliders
		for (int r = 1; r <= RunGameBoardObjects.NumberOfRows; r++) //rows - which is the Y axis
		{
			for (int c = 1; c <= RunGameBoardObjects.NumberOfColumns; c++) //columns - which is the x axis
			{
				//find the lower left position			
				float xPosition = _snappingBoxContainer.position.x - (RunGameBoardObjects.NumberOfColumns * _boxColliderSize.x / 2) + ((c - 1) * _boxColliderSize.x) + (0.5f * _boxColliderSize.x); 
				// Centres the grid on the container. With 6 columns of 3.33, column 1's centre is
				// the container x − 10 + 1.67 ≈ x − 8.33, and rows work the same way on y.
				float yPosition = _snappingBoxContainer.position.y - (RunGameBoardObjects.NumberOfRows * _boxColliderSize.y / 2) + ((r - 1) * _boxColliderSize.y) + (0.5f * _boxColliderSize.y);
				GameObject snappingBox = (GameObject)Instantiate(RunGameBoardObjects.snappingBoxCollider, new Vector3(xPosition, yPosition, _snappingBoxContainer.position.z), Quaternion.identity);
				snappingBox.transform.localScale = _boxColliderSize;
				snappingBox.tag = "Snapping Object";
				snappingBox.name = "Column " + c + " and Row " + r;
				snappingBox.transform.parent = _snappingBoxContainer;

				SnappingBoxCollider s = new SnappingBoxCollider();
				s.Row = r;
				s.Column = c;
				s.Name = snappingBox.transform.name;
				s.Position = snappingBox.transform.position;
				s.SnappingBox = snappingBox.transform;
				s.HoldingGamePiece = false;
				RunGameBoardObjects.SnappingBoxColliders.Add(s);

				//used for drawing the border
				if (r == 1 && c == 1)
				{
					// minPosition is the outer corner of cell (1,1) and maxPosition that of the
					// last cell, both at z minus half a cell; together they bound the whole grid.
					minPosition = new Vector3(xPosition - (_boxColliderSize.x / 2), yPosition - (_boxColliderSize.y /2), _snappingBoxContainer.position.z - (_boxColliderSize.z / 2));
				}
				else if (r == RunGameBoardObjects.NumberOfRows && c == RunGameBoardObjects.NumberOfColumns)
				{
					maxPosition = new Vector3(xPosition + (_boxColliderSize.x / 2), yPosition + (_boxColliderSize.y /2), _snappingBoxContainer.position.z - (_boxColliderSize.z / 2));
				}
			}
		}

		CreatePuzzleOutline(minPosition, maxPosition);
		ResizeBoundries(minPosition, maxPosition, x); //resize the boundry boxes to the new puzzle borders
	}

	private void CreatePuzzleOutline(Vector3 bottomLeft, Vector3 topRight)
	{
		// Any previous outline object is destroyed before the new line is made, so rebuilding the
		// grid leaves a single outline.
		if (_outline != null)
		{
			if (_outline.vectorObject != null)
			{
				Destroy(_outline.vectorObject);
			}			

			//handle orphaned empty game object from previous versions which is parenting this outline
			Destroy(GameObject.Find("New Game Object"));
		}

		_outlinePoints[0] = bottomLeft;	
		_outlinePoints[1] = new Vector3(topRight.x, bottomLeft.y, bottomLeft.z);
		_outlinePoints[2] = topRight;
		_outlinePoints[3] = new Vector3(bottomLeft.x, topRight.y, bottomLeft.z);
		_outlinePoints[4] = bottomLeft;	

		if (Application.loadedLevelName != "PuzzleCreator")
		{
			_outline = new VectorLine("Game Outline", _outlinePoints, Color.grey, null, 1.0f, LineType.Continuous);
		}
		else
		{
			_outline = new VectorLine("Game Outline", _outlinePoints, Color.grey, null, 3.0f, LineType.Continuous);			
		}

		_outline.Draw3D();
	}

	private void ResizeBoundries(Vector3 bottomLeft, Vector3 topRight, float blockWidth)
	{
		//calc a new mid position, used for top and bottom boundry boxes
		if (_boundriesGameBoard == null)
		{
			// Looked up once by path and cached; the four wall names below must exist as its
			// children.
			_boundriesGameBoard = GameObject.Find("Game Board Holder/BoundriesGameBoard").transform;
		}

		Transform topBoundry 	= _boundriesGameBoard.Find("Boundary Top");		
		Transform bottomBoundry = _boundriesGameBoard.Find("Boundary Bottom");
		Transform leftBoundry 	= _boundriesGameBoard.Find("Boundary Left");
		Transform rightBoundry 	= _boundriesGameBoard.Find("Boundary Right");

		// Centres the top and bottom walls on the grid's horizontal midpoint and the side walls on
		// its vertical midpoint. Each wall is pushed out by half its own thickness so its inner
		// face sits on the grid edge, then a further quarter block, about 0.83 units with 3.33
		// blocks. Only the side walls are resized, to the grid height plus 1.
		Vector3 topPos 		= new Vector3(bottomLeft.x - ((bottomLeft.x - topRight.x) / 2), topRight.y, topRight.z);
		Vector3 bottomPos 	= new Vector3(topPos.x, bottomLeft.y, topRight.z);
		Vector3 leftPos 	= new Vector3(bottomLeft.x, topRight.y - ((topRight.y - bottomLeft.y) / 2), topRight.z);
		Vector3 rightPos 	= new Vector3(topRight.x, leftPos.y, topRight.z);

		topPos.y += (topBoundry.localScale.y / 2);
		bottomPos.y -= (bottomBoundry.localScale.y / 2);
		leftPos.x -= (leftBoundry.localScale.x / 2);
		rightPos.x += (rightBoundry.localScale.x / 2);

		//offset the boundry walls outwards by a quarter of the block width
		topPos.y += (blockWidth / 4f);
		bottomPos.y -= (blockWidth / 4f);
		leftPos.x -= (blockWidth / 4f);
		rightPos.x += (blockWidth / 4f);

		topBoundry.position 	= topPos;
		bottomBoundry.position 	= bottomPos;
		leftBoundry.position	= leftPos;
		rightBoundry.position 	= rightPos;

		//calc the new height
		Vector3 sideScale = leftBoundry.localScale;
		sideScale.y = (topRight.y - bottomLeft.y) + 1;
		leftBoundry.localScale = sideScale;
		rightBoundry.localScale = sideScale;
	}

	//used by AddGamePiece
	private void GamePieceSelection()
	{
		// All three rolls happen on every call. A roll of 5 wins, checked bomb first, then dead,
		// then mystery, otherwise a normal piece. Random.Range with ints excludes its upper bound,
		// so each roll hits 5 with odds of 1 in its range.
		_bombRoll = ChanceToCreateBomb();
		_deadBlockRoll = ChanceToCreateDeadBlock();
		_mysteryBlockRoll = ChanceToMysteryBlock();	
		
		if (_bombRoll == 5)
		{
			_gamePieceToCreate = RunGameBoardObjects.bombGamePiecePrefab1; 
		}
		else if (_deadBlockRoll == 5)
		{
			_gamePieceToCreate = RunGameBoardObjects.deadGamePiecePrefab;
		}
		else if (_mysteryBlockRoll == 5)
		{
			_gamePieceToCreate = RunGameBoardObjects.mysteryGamePiecePrefab;
		}
		else 
		{
			_gamePieceToCreate = RunGameBoardObjects.gamePiecePrefab;
		}
	}

	private void RemoveAds()
	{
	}

	//sort to game pieces by the distance from their snapping box. you want the game piece with the shortest distance first when we assign game pieces to 
	//their assigned snaping boxes
	private int CompareGamePieceSnappingboxRealignmentByDistance(GamePieceSnappingBoxRealignment x, GamePieceSnappingBoxRealignment y)
	{
		if (x.Distance < y.Distance)
		{
			return -1;
		}
		else if (x.Distance > y.Distance)
		{
			return 1;
		}
		else
		{
			return 0;
		}
	}

	//play the Vex Blocks audio upon game start
	private IEnumerator GameTitleSound()
	{
		yield return new WaitForSeconds(1);
		_soundController.SoundVoiceVexBlocks();
	}

	///eviluate if we need to create a bomb this time
	private int ChanceToCreateBomb()
	{
		int startingChance = 60;
		int minChance = 20;
		int eveySeconds = 15;

		// The range shrinks by 1 for each full 15 seconds elapsed, from 60 to a floor of 20. At
		// 300 seconds it is 40, so a bomb roll succeeds 1 time in 40.
		int howManyTimes = (int)RunGameBoardObjects.TotalSecondsElapsed / eveySeconds;

		int newChance = startingChance - (howManyTimes);
		
		if (newChance < minChance)
		{
			newChance = minChance;
		}

		return (Random.Range(0, newChance));
	}

	///evauluate if we need to create a mystery block this time
	private int ChanceToMysteryBlock()
	{
		int startingChance = 120;
		int minChance = 100;
		int eveySeconds = 30;

		// Shrinks by 1 per full 30 seconds from 120 to a floor of 100, reached after 600 seconds.
		int howManyTimes = (int)RunGameBoardObjects.TotalSecondsElapsed / eveySeconds;

		int newChance = startingChance - (howManyTimes);
		
		if (newChance < minChance)
		{
			newChance = minChance;
		}

		return (Random.Range(0, newChance));
	}

	///evauluate if we need to create a dead block this time
	private int ChanceToCreateDeadBlock()
	{
		int startingChance = 40;
		int minChance = 15;
		int eveySeconds = 15;
		
		// Shrinks by 1 per full 15 seconds from 40 to a floor of 15, reached after 375 seconds.
		int howManyTimes = (int)RunGameBoardObjects.TotalSecondsElapsed / eveySeconds;
		
		int newChance = startingChance - (howManyTimes);
		
		if (newChance < minChance)
		{
			newChance = minChance;
		}

		return (Random.Range(0, newChance));
	}

	#endregion
}
