/*
 * Holds the game board's shared state and asset references as static members, so other code can
 * read and change them without holding a reference to this component. Awake copies the prefabs
 * assigned in the Inspector on an instance into matching static fields, so those static prefabs
 * stay null until some instance has run Awake. The remaining members are static counters, flags,
 * timers and lists of pieces and colliders, each with a default value. Some setters transform the
 * value on write and some ignore writes entirely. Because everything is static, the state belongs
 * to the type and outlives any single component.
 */
using UnityEngine;
using System.Collections.Generic;
using DataContracts;

public class RunGameBoardObjects : MonoBehaviour {

    //Assets
    public static GameObject snappingBoxCollider;
    public GameObject snappingBoxColliderP;
    
    public static GameObject edgeOfBoundingBox;
    public GameObject edgeOfBoundingBoxP;

    public static GameObject gamePiecePrefab;
    public GameObject gamePiecePrefabP;
	
	public static GameObject anchorPointPrefab;
	public GameObject anchorPointPrefabP;

	public static GameObject deadGamePiecePrefab;
	public GameObject deadGamePiecePrefabP;

	public static GameObject burntGamePiecePrefab;
	public GameObject burntGamePiecePrefabP;
	
	public static GameObject bombGamePiecePrefab1;
	public GameObject bombGamePiecePrefab1P;

	public static GameObject bombGamePiecePrefab2;
	public GameObject bombGamePiecePrefab2P;

	public static GameObject bombGamePiecePrefab3;
	public GameObject bombGamePiecePrefab3P;

	public static GameObject mysteryGamePiecePrefab;
	public GameObject mysteryGamePiecePrefabP;
	
	public static GameObject twoXExplosionPrefab;
	public GameObject twoXExplosionPrefabP;

	public static GameObject explosionPrefab;
	public GameObject explosionPrefabP;

	public static GameObject bombBlockExplosionPrefab;
	public GameObject bombBlockExplosionPrefabP;

	public static GameObject blackHolePrefab;
	public GameObject blackHolePrefabP;

	//Powerups GamePieces
	private static GamePiece _powerup_PickOneColourGP;
	public static GamePiece Powerup_PickOneColourGP{ 
		get{ return _powerup_PickOneColourGP; } 
		set{ _powerup_PickOneColourGP = value; } 
	}
	private static GamePiece _powerup_XblocksGP;
	public static GamePiece Powerup_XblocksGP { 
		get{ return _powerup_XblocksGP; } 
		set{ _powerup_XblocksGP = value; } 
	}
	private static GamePiece _powerup_BombBlockGP;
	public static GamePiece Powerup_BombBlockGP { 
		get{ return _powerup_BombBlockGP; } 
		set{ _powerup_BombBlockGP = value; } 
	}
	private static GamePiece _powerup_FireBlockGP;
	public static GamePiece Powerup_FireBlockGP { 
		get{ return _powerup_FireBlockGP; } 
		set{ _powerup_FireBlockGP = value; } 
	}

	/// <summary>
	/// Replacing either collider list through its setter swaps the whole list, so code still
	/// holding the old list reference keeps working on the old contents.
	/// </summary>
	private static List<SnappingBoxCollider> _snappingBoxColliders = new List<SnappingBoxCollider>();
    public static List<SnappingBoxCollider> SnappingBoxColliders { 
		get{ return _snappingBoxColliders; } 
		set{ _snappingBoxColliders = value; } 
	}
	private static List<SnappingBoxCollider> _emptyBoxColliders = new List<SnappingBoxCollider>();
	public static List<SnappingBoxCollider> EmptyBoxColliders { 
		get{ return _emptyBoxColliders; } 
		set{ _emptyBoxColliders = value; } 
	}

	/// <summary>
	/// The setter discards the value, so Level always reads 1 unless the backing field itself is
	/// changed.
	/// </summary>
	private static int _level = 1;
	public static int Level { 
		get{ return _level; } 
		set{ } 
	}

	private static bool _bombBlock_Explode = false;
	public static bool BombBlock_Explode { 
		get{ return _bombBlock_Explode; } 
		set{ _bombBlock_Explode = value; } 
	}

	/// <summary>
	/// A plain shared counter with no bounds; resetting it between chains is left to whoever writes
	/// it.
	/// </summary>
	private static int _blocksInCurrentChain = 0;
	public static int BlocksInCurrentChain { 
		get{ return _blocksInCurrentChain; } 
		set{ _blocksInCurrentChain = value; } 
	}

	private static Color _lightningBoltColour = Color.green;
	public static Color LightningBoltColour { 
		get{ return _lightningBoltColour; } 
		set{ _lightningBoltColour = value; } 
	}
	
	/// <summary>
	/// The setter replaces the list object rather than its contents, and the list belongs to the
	/// type, so pieces stay in it after this component is destroyed.
	/// </summary>
	private static List<GamePiece> _gamePieces = new List<GamePiece>();
	public static List<GamePiece> GamePieces { 
		get{ return _gamePieces; } 
		set{ _gamePieces = value; } 
	}
	private static List<GamePiece> _litGamePieces = new List<GamePiece>();
	public static List<GamePiece> LitGamePieces { 
		get{ return _litGamePieces; } 
		set{ _litGamePieces = value; } 
	}

	/// <summary>
	/// Euler of Vector3.zero is the identity rotation; the setter ignores writes, as it does for
	/// BlockMovementSpeed below.
	/// </summary>
	private static Quaternion _defaultBlockRotation = Quaternion.Euler(Vector3.zero);
	public static Quaternion DefaultBlockRotation { 
		get{ return _defaultBlockRotation; } 
		set{ } 
	}
	private static float _blockMovementSpeed = 0.1f;
	public static float BlockMovementSpeed { 
		get{ return _blockMovementSpeed; } 
		set{ } 
	}

	/// <summary>
	/// With the defaults the board has 5 columns and 8 rows, which makes 40 cells; unlike Level,
	/// both setters store what they are given.
	/// </summary>
	private static int numberOfColumns = 5;
	private static int numberOfRows = 8;
	public static int NumberOfColumns { 
		get{ return numberOfColumns; } 
		set{ numberOfColumns = value; } 
	}
	public static int NumberOfRows { 
		get{ return numberOfRows; } 
		set{ numberOfRows = value; } 
	}

	private static bool _powerup_PickOneColour = false;
	public static bool Powerup_PickOneColour { 
		get{ return _powerup_PickOneColour; } 
		set{ _powerup_PickOneColour = value; } 
	}
	private static bool _powerup_Xblocks = false;
	public static bool Powerup_Xblocks { 
		get{ return _powerup_Xblocks; } 
		set{ _powerup_Xblocks = value; } 
	}
	private static bool _powerup_BombBlock = false;
	public static bool Powerup_BombBlock { 
		get{ return _powerup_BombBlock; } 
		set{ _powerup_BombBlock = value; } 
	}
	private static bool _powerup_FireBlock = false;
	public static bool Powerup_FireBlock { 
		get{ return _powerup_FireBlock; } 
		set{ _powerup_FireBlock = value; } 
	}

	/// <summary>
	/// Both thresholds have setters that ignore writes, so they read 4 and 10 unless the backing
	/// fields are edited.
	/// </summary>
	private static int _connectionsBeforeChainDestroys = 4;
	public static int ConnectionsBeforeChainDestroys { 
		get{ return _connectionsBeforeChainDestroys; } 
		set{ } 
	}
	private static int _connectionsBeforeExplosion = 10;
	public static int ConnectionsBeforeExplosion { 
		get{ return _connectionsBeforeExplosion; } 
		set{ } 
	}
	
	/// <summary>
	/// These two readonly values are the starting spawn intervals: 0.35 seconds normally and 0.15
	/// seconds for the timed mode.
	/// </summary>
	public static readonly float initialTimeBetweenGameSpawns = 0.35f;
	public static readonly float initialTimeBetweenGameSpawnsTimedMode = 0.15f;
	/// <summary>
	/// Starts at the normal interval, 0.35; switching to the timed value has to be done through the
	/// setter.
	/// </summary>
	private static float _timeBetweenGamePieceSpawns = initialTimeBetweenGameSpawns;
	public static float TimeBetweenGamePieceSpawns{ 
		get{ return _timeBetweenGamePieceSpawns; } 
		set{ _timeBetweenGamePieceSpawns = value; } 
	}
	/// <summary>
	/// No initializer, so it starts at 0f, like Timer and TotalSecondsElapsed.
	/// </summary>
	private static float _timeTillNextSpawn;
	public static float TimeTillNextSpawn{ 
		get{ return _timeTillNextSpawn; } 
		set{ _timeTillNextSpawn = value; } 
	}
	
	private static float _timer;
	public static float Timer { 
		get{ return _timer; } 
		set{ _timer = value; } 
	}

	private static Transform _anchorPoint;
	public static Transform AnchorPoint { 
		get{ return _anchorPoint; } 
		set{ _anchorPoint = value; } 
	}

	private static GamePiece _lastSelectedGamePiece;
	public static GamePiece LastSelectedGamePiece { 
		get{ return _lastSelectedGamePiece; } 
		set{ _lastSelectedGamePiece = value; } 
	}

	private static GamePiece _firstSelectedGamePiece;
	public static GamePiece FirstSelectedGamePiece { 
		get{ return _firstSelectedGamePiece; } 
		set{ _firstSelectedGamePiece = value; } 
	}

	private static Transform _gamePieceContainer;
	public static Transform GamePieceContainer { 
		get{ return _gamePieceContainer; } 
		set{ _gamePieceContainer = value; } 
	}

	/// <summary>
	/// Pitch starts at 1, the normal playback pitch, and the step size is 0.3; nothing here
	/// combines them or caps the result.
	/// </summary>
	private static float _pitch = 1f;
	public static float Pitch { 
		get{ return _pitch; } 
		set{ _pitch = value; } 
	}
	private static float _pitchIncreaseAmount = 0.3f;
	public static float PitchIncreaseAmount { 
		get{ return _pitchIncreaseAmount; } 
		set{ _pitchIncreaseAmount = value; } 
	}

	private static GamePiece _currentSelectedGamePiece;
	public static GamePiece CurrentSelectedGamePiece { 
		get{ return _currentSelectedGamePiece; } 
		set{ _currentSelectedGamePiece = value; } 
	}

	private static bool _createMysteryBox = false;
	public static bool CreateMysteryBox { 
		get{ return _createMysteryBox; } 
		set{ _createMysteryBox = value; } 
	}

	private static float _totalSecondsElapsed;
	public static float TotalSecondsElapsed { 
		get{ return _totalSecondsElapsed; } 
		set{ _totalSecondsElapsed = value; } 
	}

	private static int _blocksDestroyed;
	public static int BlocksDestroyed { 
		get{ return _blocksDestroyed; } 
		set{ _blocksDestroyed = value; } 
	}

	/// <summary>
	/// The per-level block target is 15, and the effective target starts equal to it.
	/// </summary>
	private static int _startBlocksNeededToCompleteArcadeLevel = 15;
	private static int _blocksNeededToCompleteArcadeLevel = _startBlocksNeededToCompleteArcadeLevel;
	/// <summary>
	/// The setter takes a multiplier, not a count, and the getter returns the scaled total: setting
	/// 3 stores 3 × 15 = 45, so reading back gives 45, not 3.
	/// </summary>
	public static int BlocksNeededToCompleteArcadeLevel { 
		get{ 
			return _blocksNeededToCompleteArcadeLevel; 
		} set{
			_blocksNeededToCompleteArcadeLevel = value * _startBlocksNeededToCompleteArcadeLevel;
		}
	}

	/// <summary>
	/// The arcade spawn interval starts at 1 second.
	/// </summary>
	public static readonly float startTotalTimeBetweenBlockSpawnsArcadeMode = 1f;
	private static float _totalTimeBetweenBlockSpawnsArcadeMode = startTotalTimeBetweenBlockSpawnsArcadeMode;
	/// <summary>
	/// The setter computes the interval from the value instead of storing it: 1 − value / 10.
	/// Setting 4 gives 0.6 and setting 10 gives 0. Setting 12 gives −0.2, because no lower bound is
	/// applied.
	/// </summary>
	public static float TotalTimeBetweenBlockSpawnsArcadeMode { 
		get {
			return _totalTimeBetweenBlockSpawnsArcadeMode;
		} set{
			_totalTimeBetweenBlockSpawnsArcadeMode = startTotalTimeBetweenBlockSpawnsArcadeMode - value / 10f;
		}
	}

	/// <summary>
	/// Unlike the properties above, this one stores its value as given. The starting level, 1, is
	/// kept in its own field.
	/// </summary>
	private static int _startLevelArcadeMode = 1;
	private static int _levelArcadeMode = _startLevelArcadeMode;
	public static int LevelArcadeMode { 
		get{
			return _levelArcadeMode;
		} set{
			_levelArcadeMode = value;
		}
	}

	private static bool _arcadeLevelComplete = false;
	public static bool ArcadeLevelComplete { 
		get{ return _arcadeLevelComplete; } 
		set{ _arcadeLevelComplete = value; } 
	}

	//ENDGAMECHECK
	private static List<GamePiece> _gamePiecesEndGameCheck = new List<GamePiece>();
	public static List<GamePiece> GamePiecesEndGameCheck{ 
		get{ return _gamePiecesEndGameCheck; } 
		set{ _gamePiecesEndGameCheck = value; } 
	}
	private static List<GamePiece> _gamePiecesEndGameCheck1 = new List<GamePiece>();
	public static List<GamePiece> GamePiecesEndGameCheck1{ 
		get{ return _gamePiecesEndGameCheck1; } 
		set{ _gamePiecesEndGameCheck1 = value; } 
	}
	private static List<GamePiece> _gamePiecesEndGameCheck2 = new List<GamePiece>();
	public static List<GamePiece> GamePiecesEndGameCheck2{ 
		get{ return _gamePiecesEndGameCheck2; } 
		set{ _gamePiecesEndGameCheck2 = value; } 
	}
	private static List<GamePiece> _gamePiecesEndGameCheck3 = new List<GamePiece>();
	public static List<GamePiece> GamePiecesEndGameCheck3{ 
		get{ return _gamePiecesEndGameCheck3; } 
		set{ _gamePiecesEndGameCheck3 = value; } 
	}
	private static List<GamePiece> _gamePiecesEndGameCheckExclude = new List<GamePiece>();
	public static List<GamePiece> GamePiecesEndGameCheckExclude{ 
		get{ return _gamePiecesEndGameCheckExclude; } 
		set{ _gamePiecesEndGameCheckExclude = value; } 
	}
	/// <summary>
	/// Holds Consumable items from DataContracts and starts empty.
	/// </summary>
	private static List<Consumable> _freePlayEOGConsumableItems = new List<Consumable>();
	public static List<Consumable> FreePlayEOGConsumableItems{ 
		get{ return _freePlayEOGConsumableItems; } 
		set{ _freePlayEOGConsumableItems = value; } 
	}

	/// <summary>
	/// A plain move counter that starts at 0 and has no bounds.
	/// </summary>
	private static int _playerMoves = 0;
	public static int PlayerMoves { 
		get{ return _playerMoves; } 
		set{ _playerMoves = value; } 
	}

	/// <summary>
	/// Copies every Inspector prefab into its static field. Code that reads a static prefab before
	/// this runs sees null. If more than one instance wakes, the last one to run overwrites the
	/// earlier values.
	/// </summary>
	public void Awake(){
		//Assets
		snappingBoxCollider = snappingBoxColliderP;
        edgeOfBoundingBox = edgeOfBoundingBoxP;
		gamePiecePrefab = gamePiecePrefabP;
		anchorPointPrefab = anchorPointPrefabP;
		deadGamePiecePrefab = deadGamePiecePrefabP;
		burntGamePiecePrefab = burntGamePiecePrefabP;
		bombGamePiecePrefab1 = bombGamePiecePrefab1P;
		bombGamePiecePrefab2 = bombGamePiecePrefab2P;
		bombGamePiecePrefab3 = bombGamePiecePrefab3P;
		mysteryGamePiecePrefab = mysteryGamePiecePrefabP;
		twoXExplosionPrefab = twoXExplosionPrefabP;
		explosionPrefab = explosionPrefabP;
		bombBlockExplosionPrefab = bombBlockExplosionPrefabP;
		blackHolePrefab = blackHolePrefabP;
	}

	/// <summary>
	/// No initializer, so it reads 0 until the setter runs.
	/// </summary>
	private static float _boxColliderSize;
	public static float BoxColliderSize{ 
		get{ 
			return _boxColliderSize;  
		} 
		// Stores a quarter of the value given: setting 2 stores 0.5. Reading the property
		// therefore returns the quartered size, not the value that was assigned.
		set{
			_boxColliderSize = value / 4f;	
		}
	}
	
}
