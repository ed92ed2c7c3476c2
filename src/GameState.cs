using UnityEngine;
using System.Collections.Generic;
using DataContracts;
using System.Collections;

public class GameState : MonoBehaviour
{
	public enum GameMode { Timed, Freeplay, Arcade, Puzzle, Pause, MainMenu };	/////GameModes
	public enum SelectionAbility { Draw, Tap };	/////Player Selections Abiltiy
	
	public enum GameOrientation { Portrait = 0, LandscapeLeft, LandscapeRight, PortraitUpsideDown };	/////Device Situations
	private static GameOrientation _currentGameOrientation;
	public GameOrientation _orientation;

	public enum MovementSituation { Down = 0, None, PreGame, Paused, PuzzleModeReset };	/////Movement Situations
	public enum PlayState { Playing, Waiting}; 	/////Play States
	public enum PurchaseState { PurchaseProcessing, PurchaseComplete }; 	/////Purchase States

	private static GameMode _currentGameMode;
	private static GameMode _previousGameMode;
	public static bool EditPuzzleMode = false;
	public static bool GameSolveMode = false;

	private static SelectionAbility _modeForSelection;					///how the player selects the blocks, tap or draw

	private static GamePiece _consumePowerUpSelectedBlock;

	private int _explosionTimerCount;
	
	
	/////Private Static Variables
	private static bool _explosionOccuring = false;
	private static bool _bombBlockExplosionOccuring = false;
	
	private static MovementSituation _currentMovementSituation = MovementSituation.PreGame;
	private static MovementSituation _pauseSaveMovementSituation = MovementSituation.PreGame;
	
	private static GameMode _selectedGameMode = GameMode.Puzzle;
	private static PlayState _currentPlayState = PlayState.Waiting;
	private static PurchaseState _currentPurchaseState = PurchaseState.PurchaseComplete;

	private static float _explosionTimer = 0f;
	
	/////Variables	

	private static int _currentScore = 0;
	private static int _highScore = 0;
	private static int _playerMoves = 0;
	private static int _puzzleMinMoves = 0;
	private static int _currentRecorderMove = 0;

	private static bool _mysteryBlocksFound = false;
	private static bool _correctStartOrientation = false;
	
	private static List<Consumable> _selectedConsumableItems = new List<Consumable>();
	private static List<HUDPowerUp> _mysteryBlocksSurrounded = new List<HUDPowerUp>();
	
	private static ConsumePowerUpState _consumePowerUp = ConsumePowerUpState.Waiting;
	
	private SelectionAbility _startingSelectionMode = SelectionAbility.Tap;			/////To allow for editing default game start pick mode
	
	private static int _maxPowerUpCount =3;						/////How many power up items can player have at a time?
	private static int _scoreMultiplierPowerUp = 1;
	
	private static string _puzzlePack = "1";
	
	private float _howLongToExplodeFor = 0.8f;			/////how long should pieces explode for in seconds?
	private float _howLongToExtendExplosion = 0.1f;	/////If on a chain, how long should each subsequent chain link be added for?
	
	private static Transform _purchaseReturnPanel = null;					/////What panel does player return to after purchase?  Panel depends on power up they clicked on before timeout
	
	private static GamePiece _recorderFirstSelectedBlock;
	
	private static GameState _instance;

	private float _gravityValue = 10f;					/////Value used for physics force gravity in 3 axis
	
	/////Property for maximum number of power ups
	public static int MaxPowerUpCount
	{
		get { return _maxPowerUpCount; }
		set { _maxPowerUpCount = value; }
	}
	//to how many multiples should the score count for in puzzle bonus points
	public static int ScoreMultiplierPowerUp
	{
		get { return _scoreMultiplierPowerUp; }
		set { _scoreMultiplierPowerUp = value; }
	}
	//which stack of puzzles should we load
	public static string PuzzlePack
	{
		get { return _puzzlePack; }
		set { _puzzlePack = value; }
	}
	
	//what panel should we return to after we have made the decision to buy a powerup
	public static Transform PurchaseReturnPanel
	{
		get { return _purchaseReturnPanel; }
		set { _purchaseReturnPanel = value; }
	}
	//Current Orientation
	public static GameOrientation CurrentGameOrientation
	{
		get { return _currentGameOrientation; }
		set {  }
	}
	//Orientation
	public static GameOrientation Orientation
	{
		get { return _instance._orientation; }			// it's going to get called by instance, not _current
		set { _instance._orientation = value; }
	}
	
	//Is an Explosion Occuring?
	public static bool ExplosionOccuring
	{
		get { return _explosionOccuring; }
		set { _explosionOccuring = value; }
	}
	//Is a Bomb Block Explosion Happening?
	public static bool BombBlockExplosionOccuring
	{
		get { return _bombBlockExplosionOccuring; }
		set { _bombBlockExplosionOccuring = value; }
	}
	
	//What is the current movement situation of the objects?
	public static MovementSituation CurrentMovementSituation
	{
		get	{ return _currentMovementSituation; }
		set { _currentMovementSituation = value; }
	}
	//What is the move situation before game was paused?
	public static MovementSituation PauseSaveMovementSituation
	{
		get	{ return _pauseSaveMovementSituation; }
		set { _pauseSaveMovementSituation = value; }
	}
	
	//Current Selected Mode - Timed, Freeplay, Arcade, Puzzle
	public static GameMode CurrentGameMode
	{
		get	{ return _currentGameMode; }
		set { _currentGameMode = value; }
	}
	public static GameMode SelectedGameMode
	{
		get	{ return _selectedGameMode; }
		set { _selectedGameMode = value; }
	}
	
	//Previous Selected Mode - Timed, Freeplay, Arcade, Puzzle
	public static GameMode PreviousGameMode
	{
		get	{ return _previousGameMode; }
		set { _previousGameMode = value; }
	}
	
	//Selection Ability - Tap, Draw
	public static SelectionAbility ModeForSelection
	{
		get { return _modeForSelection; }
		set { _modeForSelection = value; }
	}
	
	//Sets the starting selection mode in Inspector Exposed - Tap, Draw
	public SelectionAbility StartingSelectionMode
	{
		get { return _startingSelectionMode; }
		set { _startingSelectionMode = value; }
	}
	
	//Current Play State of the Game
	public static PlayState CurrentPlayState
	{
		get { return _currentPlayState; }
		set { _currentPlayState = value; }
	}
	
	//Current Purchasing State
	public static PurchaseState CurrentPurchaseState
	{
		get { return _currentPurchaseState; }
		set { _currentPurchaseState = value; }
	}
	
	//Current Explosion Timer
	public static float ExplosionTimer
	{
		get { return _explosionTimer; }
		set { _explosionTimer = value; }
	}
	
	//Current Score
	public static int CurrentScore
	{
		get { return _currentScore; }
		set { _currentScore = value; }
	}
	
	//High Score
	public static int HighScore
	{
		get 
		{
			//Getting high score from PlayerPrefs (saved on device)
			_highScore = PlayerPrefs.GetInt("highScore", 0);
			return _highScore; 
			
		}
		set
		{
			_highScore = value;
			
			//Setting highscore to PlayerPrefs (saved on device)
			PlayerPrefs.SetInt("highScore", _highScore);
		}
	}

	
	//Player Actual Moves
	public static int PlayerMoves
	{
		get { return _playerMoves; }
		set { _playerMoves = value; }
	}
	
	//Puzzle Minimum Set Moves
	public static int PuzzleMinMoves
	{
		get { return _puzzleMinMoves; }
		set { _puzzleMinMoves = value; }
	}
	
	//Current Selected Items of Consumables to be used to purchase power ups
	public static List<Consumable> SelectedConsumableItems
	{
		get { return _selectedConsumableItems; }
		set { _selectedConsumableItems = value; }
	}
	
	//Is the Consuming Power Mode On?
	public static ConsumePowerUpState ConsumePowerUp
	{
		get { return _consumePowerUp; }
		set { _consumePowerUp = value; }
	}
	
	//The Game Piece selected by Consuming Power Mode
	public static GamePiece ConsumePowerUpSelectedBlock
	{
		get { return _consumePowerUpSelectedBlock; }
		set { _consumePowerUpSelectedBlock = value; }
	}
	
	//Current Move Index of Recorder Mode
	public static int CurrentRecorderMove
	{
		get { return _currentRecorderMove; }
		set { _currentRecorderMove = value; }
	}
	
	//Have Mystery Blocks Been Found?
	public static bool MysteryBlocksFound
	{
		get { return _mysteryBlocksFound; }
		set { _mysteryBlocksFound = value; }
	}
	
	//Is Device Oriented Correctly?
	public static bool CorrectStartOrientation
	{
		get { return _correctStartOrientation; }
		set { _correctStartOrientation = value; }
	}
	
	//What Mystery Blocks have been surrounded by same color?
	public static List<HUDPowerUp> MysteryBlocksSurrounded
	{
		get { return _mysteryBlocksSurrounded; }
		set { _mysteryBlocksSurrounded = value; }
	}
	
	//Recorder Mode GamePiece for Player selected first block
	public static GamePiece RecorderFirstSelectedBlock
	{
		get { return _recorderFirstSelectedBlock; }
		set { _recorderFirstSelectedBlock = value; }
	}
		
	//String Containing Name of Currently Selected Puzzle Pack
	public static string PuzzlePackName { get; set; }
	
	//int containing the Puzzle Pack page to return to after exiting puzzle (on puzzle select screen)
	public static int PuzzlePageNumber { get; set; }
	
	//int containing the Puzzle Number of Currently Selected Puzzle in Pack
	public static int PuzzleNumber { get; set; }
	
	//List containing puzzle pack button data
	public static List<PuzzlePackButtonData> PuzzlePackButtonData { get; set; }
	
	//Puzzle Data (not controlled)
	public static PuzzleData PuzzleData { get; set; }

	private void Awake()
	{
		Time.timeScale = 1;
		_instance = this;
		CurrentGameMode = GameMode.MainMenu;
		if (Application.loadedLevelName == "PuzzleCreator") {
			EditPuzzleMode = true;
		} else {
			EditPuzzleMode = false;
		}
	}
	
	void Start()
	{
		CurrentGameOrientation = _orientation;
		
		//physics stuff
		SetDeviceOrientation();
	}
	
	public void FixedUpdate()
	{
		SetDeviceOrientation();
	}
	
	
	/////Explode Method In Use
	public void Explode()
	{
		ExplosionOccuring = true;
	
		if(_explosionTimer > 0)
		{
			_explosionTimerCount++;
			_explosionTimer = _howLongToExplodeFor;
			
			//The following are used for calculating added time to explosion animations from linked chains of game pieces
			//This is done because especially with multiples, the icons can be hidden behind other pieces
			
			
			/////After 10 exploded blocks, extend the explosion time
			if(_explosionTimerCount > 10)
			{
				_explosionTimer += _howLongToExtendExplosion;	
			}
			/////After 20 exploded blocks, extend the explosion time
			if(_explosionTimerCount > 20)
			{
				_explosionTimer += _howLongToExtendExplosion;	
			}
			/////After 30 exploded blocks, extend the explosion time
			if(_explosionTimerCount > 30)
			{
				_explosionTimer += _howLongToExtendExplosion;	
			}			
		}
		else
		{
			_explosionTimerCount = 1;
			_explosionTimer = _howLongToExplodeFor;		//Minimum explosion time is what the howLongToExplodeFor equals
			_currentMovementSituation = MovementSituation.None;
		}

	}
	
	/////Set Puzzle Mode Method
	public void SetModePuzzle()
	{
		StartCoroutine(PuzzleMode());
	}
	
	
	/////Selection Mode Changes to Tap or the second mode which is currently Draw
	public void ChangeTapMode()
	{
		if(ModeForSelection == SelectionAbility.Tap)
		{
			ModeForSelection = SelectionAbility.Draw;
		}
		else
		{
			ModeForSelection = SelectionAbility.Tap;
		}
	}
	
	/////Start Game Sound Prompt
	public IEnumerator StartGameTextVoice()
	{	
		CurrentMovementSituation = MovementSituation.PreGame;
		
		yield return new WaitForSeconds(2.5f);
		
		CurrentMovementSituation = MovementSituation.Down;
		
		SoundController.SoundVoiceBeginStatic();
		
	}
	
	public IEnumerator ResetGameOrientationToPortrait()
	{
        while (Orientation != GameOrientation.Portrait)
        {
            Orientation = GameOrientation.Portrait;
            SetDeviceOrientation();
            BackgroundRotation.RotateToNewOrientation();
            yield return new WaitForSeconds(0.1f);
        }
		
	}
	
	/////Check Game Orientation is Portrait
	public IEnumerator CheckGameOrientationIsPortrait(Transform splashPanel)
	{
		//save old label
		Transform label = splashPanel.Find("Button/Label");
		Transform sprite = splashPanel.Find("Sprite (Rotate)");
		Vector3 spriteOriginalPosition = sprite.localPosition;
		string oldLabel = label.GetComponent<UILabel>().text;
		string orientationLabel = "Please Rotate Device to PORTRAIT position.";
		_correctStartOrientation = false;
		//wait for orientation to be portrait
		while(Orientation != GameOrientation.Portrait)
		{	
			//display text
			if(label.GetComponent<UILabel>().text != orientationLabel)
			{
				label.GetComponent<UILabel>().text = orientationLabel;
				sprite.localPosition = new Vector3(0,-40,0);
			}
			yield return new WaitForSeconds(0.1f);
		}
		//restore label
		label.GetComponent<UILabel>().text = oldLabel;
		sprite.localPosition = spriteOriginalPosition;
		_correctStartOrientation = true;
	}
	
	/////Check Game Orientation Is Portrait and Rotate all HUD objects with the correct Orientation
	public IEnumerator CheckGameOrientationIsPortrait(Transform splashPanel, bool panelInPosition)
	{
		if(Orientation != GameOrientation.Portrait)
		{
			bool panelMoved = false;
			bool hudMoved = false;
			Vector3 splashHomePos = splashPanel.localPosition;
			Vector3 splashShowPos = Vector3.zero;
			//if panel is not at the correct position
			GameObject hud = GameObject.Find("Panel (HUD)");
			if(!panelInPosition)
			{
				//if hud is at correct position, move it out of the way
				if(hud.transform.localPosition == Vector3.zero)
				{
					hud.transform.localPosition = splashHomePos;
					hudMoved = true;
				}
				//move it to the correct position
				splashPanel.localPosition = splashShowPos;
				panelMoved = true;
			}
			
			yield return StartCoroutine(CheckGameOrientationIsPortrait(splashPanel));
				
			if(panelMoved)
			{
				splashPanel.localPosition = splashHomePos;
				if(hudMoved)
					GameObject.Find("Panel (Parent)").GetComponent<HUDLoad>().Play(true);
			}
		}
		else
		{
			_correctStartOrientation = true;
		}
	}
	
	
	/////Support Method for Checking Game Orientation on Main Orientation
	public void SetDeviceOrientation()
	{
		if(EditPuzzleMode == false && GameSolveMode == false)
    	switch(Input.deviceOrientation)
		{
    		
		case DeviceOrientation.Portrait:
            _orientation = GameOrientation.Portrait;
			break;
		case DeviceOrientation.PortraitUpsideDown:
			_orientation = GameOrientation.PortraitUpsideDown;
			break;
		case DeviceOrientation.LandscapeRight:
			_orientation = GameOrientation.LandscapeRight;
			break;
		case DeviceOrientation.LandscapeLeft:
			_orientation = GameOrientation.LandscapeLeft;
			break;
		}
        if (CurrentGameOrientation != _orientation)
        {
            if (BackgroundRotation.RotationComplete == false)
            {
                _orientation = _currentGameOrientation;
            }
            else
            {
                _currentGameOrientation = _orientation;
                if (CurrentGameOrientation == GameOrientation.Portrait)
                {
                    Physics.gravity = new Vector3(0, -_gravityValue, 0);
                }
                else if (CurrentGameOrientation == GameOrientation.LandscapeRight)
                {
                    Physics.gravity = new Vector3(_gravityValue, 0, 0);
                }
                else if (CurrentGameOrientation == GameOrientation.LandscapeLeft)
                {
                    Physics.gravity = new Vector3(-_gravityValue, 0, 0);
                }
                else if (CurrentGameOrientation == GameOrientation.PortraitUpsideDown)
                {
                    Physics.gravity = new Vector3(0, _gravityValue, 0);
                }

                if (_correctStartOrientation == false)
                {
					Physics.gravity = new Vector3(0, -_gravityValue, 0);
                }
                else
                {
					if(!EditPuzzleMode)
                    	RunGameBoardObjects.PlayerMoves++;
                }
            }
		}

	}

	
	public IEnumerator PuzzleMode()
	{
		ResetGlobalVariablesForNewGame();
		
		Camera.mainCamera.GetComponent<CammeraMover>().StartTimer();			/////Start Camera Timer for tilting
		
		yield return null;
	}
	
	/////Support Method for Resetting Global Variables - For Future Use
	private void ResetGlobalVariablesForNewGame()
	{
		CurrentScore = 0;	
		ScoreMultiplierPowerUp = 1;
		
		RunGameBoardObjects.TotalSecondsElapsed = 0;
	}
	
	private IEnumerator DisplayFirstTimeTutorial()
	{
		yield return null;
	}
}
