using System.Linq;
using UnityEngine;
using System;

public class RunGameBoardUserFunctions : MonoBehaviour
{
	private Camera _camera;
	private Transform _rayStartPointTransform;
	private SoundController _soundController;

	private Vector3 _curPosition;
	private Vector3 _rayStartPoint;
	private RaycastHit _hit;
	private Vector3 _previousCurPosition;
	private bool _fingerStillDown;

	private int _currentMultiplier;

	private HumSoundEffect _humEffect;

	private SurroundedBlocks _surroundedBlocks;

	private Vector3 _screenSpace;
	private Vector3 _offset;
	private Vector3 _curScreenSpace;

	private bool _ignoreChainCount;

	private int _deadBlockCount = 1;

	public int DeadBlockCount
	{
		get { return _deadBlockCount; }
		set { _deadBlockCount = value; }
	}

	private LayerMask _layerMaskGenerous = 1 << 12;
	private LayerMask _layerMaskSmall = 1 << 13;

	private float _maximumPauseTime = 1.0f;
	private float _minDistanceToMoveFinger = 1f;
	private float _cutOffRadius = 7;

	private int _numberOfBlocksPerMultiplier = 5;

	public static float MaximumPauseTime { get; set; }

	public void Start()
	{
		_camera = GameObject.FindWithTag("MainCamera").GetComponent<Camera>();
		_rayStartPointTransform = GameObject.Find("RayStartPoint").transform;
		_soundController = _camera.GetComponent<SoundController>();

		_humEffect = _camera.transform.FindChild("BlockHumEffect").GetComponent<HumSoundEffect>();

		_surroundedBlocks = GameObject.Find("Game Board").GetComponent<SurroundedBlocks>();

		RunGameBoardObjects.LightningBoltColour = Color.cyan;

		MaximumPauseTime = _maximumPauseTime;
	}

	/// <summary>
	/// Creates the raycast and sets the raystarting point to where the player touched the screen.
	/// </summary>
	public void StartChain()
	{
		_rayStartPoint = _camera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, _rayStartPointTransform.position.z - _camera.transform.position.z));
		StartChain(_rayStartPoint);
	}

	public void StartChain(Vector3 rayStartPoint)
	{
		if (Physics.Raycast(rayStartPoint, Vector3.forward, out _hit, 20, _layerMaskGenerous) &&
			!RunBlockSelectPowerUp() &&
			!RunGlassBlock())
		{
			RunGameBoardObjects.AnchorPoint = ObjectPoolManager.CreatePooled(RunGameBoardObjects.anchorPointPrefab, _hit.transform.position + new Vector3(0, 0, -2.5f), Quaternion.identity).transform;
			RunGameBoardObjects.LastSelectedGamePiece = RunGameBoardObjects.GamePieces.Find(g => g.GamePieceName == _hit.transform.name);
			RunGameBoardObjects.FirstSelectedGamePiece = RunGameBoardObjects.LastSelectedGamePiece;

			RunGameBoardObjects.LastSelectedGamePiece.LightningAnchor.GetComponent<SimpleLightningBoltMaster>().Target = RunGameBoardObjects.AnchorPoint;
			RunGameBoardObjects.LastSelectedGamePiece.InChain = true;
			RunGameBoardObjects.AnchorPoint.parent = RunGameBoardObjects.GamePieceContainer;
			if (GameState.EditPuzzleMode)
				RunGameBoardObjects.Timer = 1000;
			else
				RunGameBoardObjects.Timer = _maximumPauseTime;

			_previousCurPosition = RunGameBoardObjects.AnchorPoint.position;
			GameState.CurrentPlayState = GameState.PlayState.Playing;

			//Used to keep the anchorpoint attached to the mousepoint on the screen. Minus below calculates the center of the screen which keeps the anchor from jumping to the center
			_screenSpace = Camera.main.WorldToScreenPoint(RunGameBoardObjects.AnchorPoint.position);
			_offset = RunGameBoardObjects.AnchorPoint.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, _screenSpace.z));

			_soundController.SoundBlockSelect(RunGameBoardObjects.Pitch);

			RunGameBoardObjects.Pitch += RunGameBoardObjects.PitchIncreaseAmount;

			RunGameBoardObjects.BlocksInCurrentChain++;
			RunGameBoardObjects.PlayerMoves++;
		}
	}

	public void PlayerSelectionDrawMode()
	{
		//Check if the left mouse button has been pressed
		if (Input.GetMouseButton(0))
		{
			_rayStartPoint = _camera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, _rayStartPointTransform.position.z - _camera.transform.position.z));

			//Currently I'm using two collision detections. One that is smaller to detect if the player is moving back in the chain to nullify it. One that is large, so if the players finger strays outside of the piece, it is still registered to the piece.
			//dunno how to combine them.
			if (Physics.Raycast(_rayStartPoint, Vector3.forward, out _hit, 20, _layerMaskGenerous))
			{
				RunGameBoardObjects.CurrentSelectedGamePiece = RunGameBoardObjects.GamePieces.Find(g => g.GamePieceName == _hit.transform.name) ?? RunGameBoardObjects.LastSelectedGamePiece;

				if (DetectIfProperMove(false))
				{
					if (Physics.Raycast(_rayStartPoint, Vector3.forward, out _hit, 20, _layerMaskSmall))
					{
						DetectIfProperMove(true);
					}
				}
			}


			if (RunGameBoardObjects.AnchorPoint != null)
			{
				_curScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, _screenSpace.z);
				_curPosition = Camera.main.ScreenToWorldPoint(_curScreenSpace) + _offset;
				RunGameBoardObjects.AnchorPoint.position = _curPosition;

				CheckTime();
				CheckDistance();
			}
		}
		else
		{
			DestroyChain(true, false);
		}
	}

	/// <summary>
	/// Check if the player has given the correct input for selecting blocks
	/// </summary>
	public void PlayerSelectionTapMode()
	{
		//Check if the left mouse button has been pressed
		if (Input.GetMouseButton(0))
		{
			if (!_fingerStillDown)
			{
				_fingerStillDown = true;

				_rayStartPoint = _camera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, _rayStartPointTransform.position.z - _camera.transform.position.z));

				//Currently I'm using two collision detections. One that is smaller to detect if the player is moving back in the chain to nullify it. One that is large, so if the players finger strays outside of the piece, it is still registered to the piece.
				//dunno how to combine them.
				if (Physics.Raycast(_rayStartPoint, Vector3.forward, out _hit, 20, _layerMaskGenerous))
				{
					RunGameBoardObjects.CurrentSelectedGamePiece = RunGameBoardObjects.GamePieces.Find(g => g.GamePieceName == _hit.transform.name) ?? RunGameBoardObjects.LastSelectedGamePiece;

					if (CheckDistance(RunGameBoardObjects.CurrentSelectedGamePiece.Piece.position))
					{
						if (DetectIfProperMove(false))
						{
							if (Physics.Raycast(
                                _rayStartPoint,
                                Vector3.forward,
                                out _hit,
                                20,
                                _layerMaskSmall))
							{
								DetectIfProperMove(true);
							}
						}
					}
					else
					{
						if (!LabelVex.PopupDisplaying)
							LabelVex.ShowPopupText("Illegal Move");
					}
				}

			}
			else
			{
				CheckTime();
			}
		}
		else
		{
			_fingerStillDown = false;

			if (RunGameBoardObjects.AnchorPoint != null)
			{
				RunGameBoardObjects.AnchorPoint.position = RunGameBoardObjects.LastSelectedGamePiece.LightningAnchor.position;
				CheckTime();
			}
		}
	}

	/// <summary>
	/// Check if the player has given the correct input for selecting blocks
	/// </summary>
	public void PlayerSelectionTapMode(GamePiece gamePiece)
	{
		if (gamePiece != null)
		{
			RunGameBoardObjects.CurrentSelectedGamePiece = gamePiece;
			PuzzleReplayMove();
		}
		else
		{
			_fingerStillDown = false;

			if (RunGameBoardObjects.AnchorPoint != null)
			{
				RunGameBoardObjects.AnchorPoint.position = RunGameBoardObjects.LastSelectedGamePiece.LightningAnchor.position;
				CheckTime();
			}
		}
	}

	public void CheckLightningColor()
	{
		var oldMultiplier = _currentMultiplier;
		_currentMultiplier = RunGameBoardObjects.BlocksInCurrentChain / _numberOfBlocksPerMultiplier;

		if (_currentMultiplier != oldMultiplier)
		{
			switch (_currentMultiplier)
			{
				case 0:
					RunGameBoardObjects.LightningBoltColour = Color.cyan;
					break;
				case 1:
					RunGameBoardObjects.LightningBoltColour = Color.green;
					break;
				case 2:
					RunGameBoardObjects.LightningBoltColour = Color.yellow;
					break;
				case 3:
					RunGameBoardObjects.LightningBoltColour = Color.magenta;
					break;
				default:
					RunGameBoardObjects.LightningBoltColour = Color.red;
					break;
			}
		}
	}

	public void DestroyChain(bool goodChain, bool bombExploded)
	{
		DestroyChain(goodChain, bombExploded, false, false, false);
	}

	public void DestroyChain(bool goodChain, bool bombExploded, bool ignoreChainCount)
	{
		DestroyChain(goodChain, bombExploded, ignoreChainCount, false, false);
	}

	public void DestroyChain(bool goodChain, bool bombExploded, bool ignoreChainCount, bool deviceRotated)
	{
		DestroyChain(goodChain, bombExploded, ignoreChainCount, deviceRotated, false);
	}

	/// <summary>
	/// Destroys the chain.
	/// </summary>
	/// <param name="goodChain">if set to <c>true</c> [good chain].</param>
	public void DestroyChain(bool goodChain, bool bombExploded, bool ignoreChainCount, bool deviceRotated, bool 
        protectAdjacentDeadBlocks)
	{
		bool bigChain = false;
		bool bigExplosion = false;
		bool bombInChain = false;

		int numberOfLitPieces = 0;
		var selectedBlockEffectPosition = Vector3.zero;

		//Check how many game pieces are in the chain and thus how big the explosion will be
		RunGameBoardObjects.LitGamePieces = RunGameBoardObjects.GamePieces.FindAll(g => g.InChain == true);
		numberOfLitPieces = RunGameBoardObjects.LitGamePieces.Count;

		if (!deviceRotated)
		{
			if (RunGameBoardObjects.LitGamePieces.Count >= RunGameBoardObjects.ConnectionsBeforeChainDestroys ||
                bombInChain || 
                ignoreChainCount)
			{
				bigChain = true;

				//Check if the chain is big enough to cause an explosion
				if (RunGameBoardObjects.LitGamePieces.Count >= RunGameBoardObjects.ConnectionsBeforeExplosion)
				{
					bigExplosion = true;
				}
			}

			//drag dead blocks into matches which aren't protected
			if (bigExplosion && goodChain)
			{
				bool addedDeadBlocks = false;
				foreach (var gamePiece in RunGameBoardObjects.GamePieces)
				{
					if (!protectAdjacentDeadBlocks)
					{
						if (gamePiece.TheBlock.TheBlockShape == Block.BlockShape.Dead)
						{
							var adjacentLitPiece = RunGameBoardObjects.LitGamePieces.Find(
                                g => g.SnappingBox.Row >= gamePiece.SnappingBox.Row - 1 &&
                                     g.SnappingBox.Row <= gamePiece.SnappingBox.Row + 1 &&
                                     g.SnappingBox.Column <= gamePiece.SnappingBox.Column + 1 &&
                                     g.SnappingBox.Column >= gamePiece.SnappingBox.Column - 1);
							if (adjacentLitPiece != null && !adjacentLitPiece.InSurround)
							{
								gamePiece.InChain = true;
								addedDeadBlocks = true;
							}
						}
					}
					gamePiece.Piece.rigidbody.isKinematic = false;
				}
				if (addedDeadBlocks)
				{
					RunGameBoardObjects.LitGamePieces = RunGameBoardObjects.GamePieces.FindAll(g => g.InChain == true);
				}
			}
		}
		
		foreach (var gamePiece in RunGameBoardObjects.LitGamePieces)
		{
            if(gamePiece.LightningAnchor)
                gamePiece.LightningAnchor.GetComponent<SimpleLightningBoltMaster>().Target = null;

			if (goodChain && bigChain)
			{
				//Check if the chain is big enough to cause an explosion
				if (RunGameBoardObjects.LitGamePieces.Count >= RunGameBoardObjects.ConnectionsBeforeExplosion)
				{
					ObjectPoolManager.CreatePooled(RunGameBoardObjects.twoXExplosionPrefab, gamePiece.Piece.position, Quaternion.identity);
				}
				else
				{
					ObjectPoolManager.CreatePooled(RunGameBoardObjects.explosionPrefab, gamePiece.Piece.position, Quaternion.identity);
				}

				//Enable the normal block explosion
				if (bigExplosion)
				{
					gamePiece.Piece.rigidbody.isKinematic = true;
					gamePiece.Piece.GetComponent<ForceApplication>().Explode();
				}

				DestroyGamePiece(gamePiece);
			}

			gamePiece.InChain = false;
		}

		if (!goodChain &&
            !bombExploded &&
            !deviceRotated)
		{
			ReplaceWithDeadBlock(RunGameBoardObjects.CurrentSelectedGamePiece, false);
		}

		if (RunGameBoardObjects.AnchorPoint != null)
		{
			selectedBlockEffectPosition = RunGameBoardObjects.AnchorPoint.position;
			ObjectPoolManager.DestroyPooled(RunGameBoardObjects.AnchorPoint.gameObject);
			RunGameBoardObjects.AnchorPoint = null;
		}


		_humEffect.HumStop();
		RunGameBoardObjects.Pitch = 1;

		if (goodChain && bigChain)
		{
			if (RunGameBoardObjects.BlocksInCurrentChain < 6)
			{
				_soundController.SoundChainComplete1();
				_soundController.SoundChainExplodeSmall();
			}

			if (RunGameBoardObjects.BlocksInCurrentChain >= 6 &&
                RunGameBoardObjects.BlocksInCurrentChain < 11)
			{
				_soundController.SoundChainComplete2();
				_soundController.SoundChainExplodeSmall();

			}

			if (RunGameBoardObjects.BlocksInCurrentChain >= 11 &&
                RunGameBoardObjects.BlocksInCurrentChain < 15)
			{
				_soundController.SoundChainComplete3();
				_soundController.SoundChainExplode();
			}
			if (RunGameBoardObjects.BlocksInCurrentChain >= 15)
			{
				_soundController.SoundChainComplete4();
				_soundController.SoundChainExplode();
			}
			if (RunGameBoardObjects.BlocksInCurrentChain >= 20 &&
                GameState.CurrentGameMode != GameState.GameMode.Puzzle)
			{
				_soundController.SoundChainComplete4();
				_soundController.SoundChainExplode();
			}


			if (!bombExploded &&
                !ignoreChainCount &&
                !protectAdjacentDeadBlocks &&
                selectedBlockEffectPosition != Vector3.zero)
			{
				LastBlockSelectedEffect.SelectedBlockEffect(selectedBlockEffectPosition);
			}
		}

		RunGameBoardObjects.BlocksInCurrentChain = 0;

		GameState.CurrentPlayState = GameState.PlayState.Waiting;

		if (!bigChain && !ignoreChainCount)
		{
			RunGameBoardObjects.PlayerMoves -= numberOfLitPieces;
		}
		else
		{
			RunGameBoardObjects.PlayerMoves++;
		}
	}

	public void DestroyGamePiece(GamePiece gamePiece)
	{
		RunGameBoardObjects.GamePieces.Remove(gamePiece);
		gamePiece.SnappingBox.HoldingGamePiece = false;
		RunGameBoardObjects.EmptyBoxColliders.Add(gamePiece.SnappingBox);

		ObjectPoolManager.DestroyPooled(gamePiece.Piece.gameObject);
		RunGameBoardObjects.BlocksDestroyed++;
	}

	public void ReplaceWithDeadBlock(GamePiece gamePiece, bool fromBombBlock)
	{
		var deadBlock = ObjectPoolManager.CreatePooled(RunGameBoardObjects.deadGamePiecePrefab, gamePiece.Piece.position, Quaternion.identity);
		ObjectPoolManager.DestroyPooled(gamePiece.Piece.gameObject);

		deadBlock.name = "deadBlock" + _deadBlockCount;
		_deadBlockCount++;

		deadBlock.transform.parent = RunGameBoardObjects.GamePieceContainer;
		deadBlock.transform.localScale = gamePiece.Piece.transform.localScale;

		gamePiece.Piece = deadBlock.transform;
		gamePiece.GamePieceName = deadBlock.transform.name;
		gamePiece.TheBlock = gamePiece.Piece.GetComponent<Block>();

		gamePiece.LightningAnchor = null;

		_soundController.SoundDeadBlock();
	}

	public void ReplaceWithBurntBlock(GamePiece gamePiece)
	{
		var burntBlock = ObjectPoolManager.CreatePooled(RunGameBoardObjects.burntGamePiecePrefab, gamePiece.Piece.position, Quaternion.identity);
		ObjectPoolManager.DestroyPooled(gamePiece.Piece.gameObject);

		burntBlock.transform.parent = RunGameBoardObjects.GamePieceContainer;

		gamePiece.Piece = burntBlock.transform;
		gamePiece.GamePieceName = burntBlock.transform.name;
		gamePiece.TheBlock = gamePiece.Piece.GetComponent<Block>();

		gamePiece.LightningAnchor = null;
	}

	/// <summary>
	/// Check if the player has used a powerup, if so, set the required variable based on the powerup that was selected. These variables will be used to determine what happens in the GameBlockManager.
	/// </summary>
	/// <returns></returns>
	private bool RunBlockSelectPowerUp()
	{
		if (RunGameBoardObjects.Powerup_PickOneColour)
		{
			RunGameBoardObjects.Powerup_PickOneColourGP = RunGameBoardObjects.GamePieces.Find(g => g.GamePieceName == _hit.transform.name);
			
			return true;
		}

		if (RunGameBoardObjects.Powerup_Xblocks)
		{
			RunGameBoardObjects.Powerup_XblocksGP = RunGameBoardObjects.GamePieces.Find(g => g.GamePieceName == _hit.transform.name);
			
			return true;
		}

		if (RunGameBoardObjects.Powerup_BombBlock)
		{
			RunGameBoardObjects.Powerup_BombBlockGP = RunGameBoardObjects.GamePieces.Find(g => g.GamePieceName == _hit.transform.name);
			
			return true;
		}

		return false;

	}

	/// <summary>
	/// Check if the player hit a glass block, if so destroy the block.
	/// </summary>
	/// <returns></returns>
	private bool RunGlassBlock()
	{
		//Check if the player has selected a glassblock. If so the block is destroyed
		if (_hit.transform.name.Contains("glass"))
		{

			GameObject.Find("Game Board").GetComponent<GlassBlock>().DestroyGlassBlock(_hit.transform);

			RunGameBoardObjects.PlayerMoves++;


			return true;
		}

		return false;
	}

	/// <summary>
	/// Check if the pausetime has run out. This is used for the player selection tap mode. 
	/// </summary>
	private void CheckTime()
	{
		if (RunGameBoardObjects.Timer < 0)
		{
			DestroyChain(true, false);
		}
	}

	/// <summary>
	/// Check if the player has passed outside the allowed distance. This is used for the player selection draw mode. 
	/// </summary>
	private void CheckDistance()
	{
		if (Vector3.Distance(RunGameBoardObjects.LastSelectedGamePiece.Piece.position, _curPosition) > _cutOffRadius * RunGameBoardObjects.BoxColliderSize)
		{
			DestroyChain(true, false);
		}
	}

	/// <summary>
	/// Overloaded function, to see if the player has passed outside the allowed distance while holding. This is used for the player selection tap mode. 
	/// </summary>
	/// <param name="currentPosition"></param>
	private bool CheckDistance(Vector3 currentPosition)
	{
		if (Vector3.Distance(RunGameBoardObjects.LastSelectedGamePiece.Piece.position, currentPosition) > _cutOffRadius * RunGameBoardObjects.BoxColliderSize)
		{
			//if in edit mode we want to ignore this rule and let the player make illegal moves.
			if (!GameState.EditPuzzleMode)
				DestroyChain(true, false);

			return false;
		}

		return true;
	}

	/// <summary>
	/// Here we check if the player has made a valid move to select the next block in the chain
	/// </summary>
	/// <param name="smallTrigger"> if true, we want to destroy the chain if the player makes a bad move</param>
	/// <returns> true if the chain would be invalid, false if the chain is valid</returns>
	private bool DetectIfProperMove(bool smallTrigger)
	{
		//Check if the player is hovering over the right block
		if (RunGameBoardObjects.CurrentSelectedGamePiece != RunGameBoardObjects.LastSelectedGamePiece &&
			RunGameBoardObjects.CurrentSelectedGamePiece.InChain == false)
		{
			//Check if the blocks the player is switching between, has the same color or shape and that the block isn't too far away.
			if (RunGameBoardObjects.LastSelectedGamePiece.Piece.GetComponent<Block>().TheBlockShape == RunGameBoardObjects.CurrentSelectedGamePiece.Piece.GetComponent<Block>().TheBlockShape ||
				RunGameBoardObjects.LastSelectedGamePiece.Piece.GetComponent<Block>().TheBlockColor == RunGameBoardObjects.CurrentSelectedGamePiece.Piece.GetComponent<Block>().TheBlockColor)
			{
				if (Vector3.Distance(RunGameBoardObjects.LastSelectedGamePiece.Piece.position, RunGameBoardObjects.CurrentSelectedGamePiece.Piece.position) < 6)
				{
					RunGameBoardObjects.CurrentSelectedGamePiece.LightningAnchor.GetComponent<SimpleLightningBoltMaster>().Target = RunGameBoardObjects.AnchorPoint;
					RunGameBoardObjects.CurrentSelectedGamePiece.InChain = true;

					RunGameBoardObjects.LastSelectedGamePiece.LightningAnchor.GetComponent<SimpleLightningBoltMaster>().Target = RunGameBoardObjects.CurrentSelectedGamePiece.LightningAnchor;

					RunGameBoardObjects.LastSelectedGamePiece = RunGameBoardObjects.CurrentSelectedGamePiece;

					_humEffect.HumPlay();
					_soundController.SoundBlockSelect(RunGameBoardObjects.Pitch);
					RunGameBoardObjects.Pitch += RunGameBoardObjects.PitchIncreaseAmount;

					if (GameState.EditPuzzleMode)
					{
						RunGameBoardObjects.Timer = 1000;
						//store what's being touched for the puzzle recording.
						PuzzleRecorder.AddGamePiece(new DataContracts.RecorderPiece { Column = RunGameBoardObjects.CurrentSelectedGamePiece.SnappingBox.Column, Row = RunGameBoardObjects.CurrentSelectedGamePiece.SnappingBox.Row }); 
					}
					else
						RunGameBoardObjects.Timer = _maximumPauseTime;

					RunGameBoardObjects.BlocksInCurrentChain++;

					RunGameBoardObjects.PlayerMoves++;
				}
				else
				{
					if (smallTrigger)
					{
						DestroyChain(false, false);
					}
					else
					{
						return true;
					}
				}
			}
			else
			{
				if (smallTrigger)
				{
					DestroyChain(false, false);
				}
				else
				{
					return true;
				}
			}
		}
		else
		{
			if (RunGameBoardObjects.CurrentSelectedGamePiece == RunGameBoardObjects.FirstSelectedGamePiece &&
				RunGameBoardObjects.CurrentSelectedGamePiece != RunGameBoardObjects.LastSelectedGamePiece)
			{
				RunGameBoardObjects.LastSelectedGamePiece.LightningAnchor.GetComponent<SimpleLightningBoltMaster>().Target = RunGameBoardObjects.CurrentSelectedGamePiece.LightningAnchor;
				_surroundedBlocks.SelectSurroundedBlocks();
				
				if (GameState.EditPuzzleMode)
					PuzzleRecorder.AddGamePiece(new DataContracts.RecorderPiece { Column = RunGameBoardObjects.CurrentSelectedGamePiece.SnappingBox.Column, Row = RunGameBoardObjects.CurrentSelectedGamePiece.SnappingBox.Row }); //store what's being touched for the puzzle recording.
			}
			else if (GameState.EditPuzzleMode &&
				RunGameBoardObjects.CurrentSelectedGamePiece == RunGameBoardObjects.FirstSelectedGamePiece && 
				RunGameBoardObjects.CurrentSelectedGamePiece != GameState.RecorderFirstSelectedBlock)
			{
				GameState.RecorderFirstSelectedBlock = RunGameBoardObjects.CurrentSelectedGamePiece;

				PuzzleRecorder.AddGamePiece(new DataContracts.RecorderPiece { Column = RunGameBoardObjects.CurrentSelectedGamePiece.SnappingBox.Column, Row = RunGameBoardObjects.CurrentSelectedGamePiece.SnappingBox.Row });
			}
		}

		return false;
	}

	private void PuzzleReplayMove()
	{
		if (RunGameBoardObjects.CurrentSelectedGamePiece != RunGameBoardObjects.LastSelectedGamePiece &&
			RunGameBoardObjects.CurrentSelectedGamePiece.InChain == false)
		{
			RunGameBoardObjects.CurrentSelectedGamePiece.LightningAnchor.GetComponent<SimpleLightningBoltMaster>().Target = RunGameBoardObjects.AnchorPoint;
			RunGameBoardObjects.CurrentSelectedGamePiece.InChain = true;

			RunGameBoardObjects.LastSelectedGamePiece.LightningAnchor.GetComponent<SimpleLightningBoltMaster>().Target = RunGameBoardObjects.CurrentSelectedGamePiece.LightningAnchor;
			
			RunGameBoardObjects.LastSelectedGamePiece = RunGameBoardObjects.CurrentSelectedGamePiece;

			_humEffect.HumPlay();
			_soundController.SoundBlockSelect(RunGameBoardObjects.Pitch);
			RunGameBoardObjects.Pitch += RunGameBoardObjects.PitchIncreaseAmount;

			if (GameState.EditPuzzleMode)
				RunGameBoardObjects.Timer = 1000;
			else
				RunGameBoardObjects.Timer = _maximumPauseTime;

			RunGameBoardObjects.BlocksInCurrentChain++;
		}
		else
		{
			if (RunGameBoardObjects.CurrentSelectedGamePiece == RunGameBoardObjects.FirstSelectedGamePiece &&
				RunGameBoardObjects.CurrentSelectedGamePiece != RunGameBoardObjects.LastSelectedGamePiece)
			{
				RunGameBoardObjects.LastSelectedGamePiece.LightningAnchor.GetComponent<SimpleLightningBoltMaster>().Target = RunGameBoardObjects.CurrentSelectedGamePiece.LightningAnchor;
				_surroundedBlocks.SelectSurroundedBlocks();
			}
		}
	}
}
