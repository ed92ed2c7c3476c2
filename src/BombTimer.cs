/*
 * Runs a bomb block's three timed stages. Each coroutine counts down for a level-based number of
 * seconds, then hands the tracked game piece to the board's BombBlock component. The first two
 * stages swap it for the next-stage bomb, and the third explodes it. BombBlockLocationSet must be
 * called first to supply the piece and arm the timer. Every stage aborts if the game leaves Puzzle
 * mode, a puzzle reset begins, or the timer is disarmed, which also happens when the component is
 * disabled.
 */
using System.Collections;
using UnityEngine;

public class BombTimer : MonoBehaviour 
{
	#region Variables and Props

	BombBlock _bombBlock;	
	private int _level;
	GamePiece _thisBombBlock;
	int _timeSeconds;

	private bool _bombActive;
	
	public bool BombActive
	{
		get {return _bombActive;}
		set {_bombActive = value;}
	}

	#endregion


	#region StandardUnityMethods

	void Start ()
	{
		_bombBlock = GameObject.Find("Game Board").GetComponent<BombBlock>();

		_level =  RunGameBoardObjects.Level;

		// Countdown by level: 2 or lower gives 15 s, 3 gives 10 s, 4 gives 7 s, and 5 or above
		// gives 6 s.
		if(_level <= 2)
		{
			_timeSeconds = 15;
		}
		
		if(_level == 3)
		{
			_timeSeconds = 10;
		}
		
		if(_level == 4)
		{
			_timeSeconds = 7;
		}
		
		if(_level >= 5)
		{
			_timeSeconds = 6;
		}
	}

	void Update () 
	{

	}

	void OnDisable()
	{
		_bombActive = false;
	}

	#endregion


	#region Functions

	public void BombBlockLocationSet(GamePiece gp)
	{
		_thisBombBlock = gp;

		_bombActive = true;
	}

	public IEnumerator BombBlockTimer1()
	{
		var time = (float)_timeSeconds;
		
		// Counts down in frame time, so a 10 s level-3 timer lasts about 600 frames at 60 fps; the
		// loop also ends early on any abort condition.
		while (time > 0 && GameState.CurrentGameMode == GameState.GameMode.Puzzle && 
		       GameState.CurrentMovementSituation != GameState.MovementSituation.PuzzleModeReset
		       && _bombActive) 
		{
			time -= Time.deltaTime;
			yield return null;
		}
		
		// The abort conditions are checked again because the loop may have ended for them rather
		// than for elapsed time.
		if(GameState.CurrentGameMode == GameState.GameMode.Puzzle && 
		   GameState.CurrentMovementSituation != GameState.MovementSituation.PuzzleModeReset
		   && _bombActive)
		{
			// Once time runs out, the stage waits while the movement situation is None, then
			// rechecks the abort conditions before acting.
			while(GameState.CurrentMovementSituation == GameState.MovementSituation.None)
			{
				yield return null;
			}
			
			if(GameState.CurrentGameMode == GameState.GameMode.Puzzle && 
			   GameState.CurrentMovementSituation != GameState.MovementSituation.PuzzleModeReset
			   && _bombActive)
			{
				_bombBlock.ReplaceWithBombBlock2(_thisBombBlock);
			}
		}	
	}


	public IEnumerator BombBlockTimer2()
	{
		var time = (float)_timeSeconds;
		
		while (time > 0 && GameState.CurrentGameMode == GameState.GameMode.Puzzle && 
		       GameState.CurrentMovementSituation != GameState.MovementSituation.PuzzleModeReset
		       && _bombActive) 
		{
			time -= Time.deltaTime;
			yield return null;
		}
		
		if(GameState.CurrentGameMode == GameState.GameMode.Puzzle && 
		   GameState.CurrentMovementSituation != GameState.MovementSituation.PuzzleModeReset
		   && _bombActive)
		{
			while(GameState.CurrentMovementSituation == GameState.MovementSituation.None)
			{
				yield return null;
			}
			
			if(GameState.CurrentGameMode == GameState.GameMode.Puzzle && 
			   GameState.CurrentMovementSituation != GameState.MovementSituation.PuzzleModeReset
			   && _bombActive)
			{
				_bombBlock.ReplaceWithBombBlock3(_thisBombBlock);
			}
		}
	}

	public IEnumerator BombBlockTimer3()
	{
		var time = (float)_timeSeconds;
		
		while (time > 0 && GameState.CurrentGameMode == GameState.GameMode.Puzzle && 
		       GameState.CurrentMovementSituation != GameState.MovementSituation.PuzzleModeReset
		       && _bombActive) 
		{
			time -= Time.deltaTime;
			yield return null;
		}
		
		if(GameState.CurrentGameMode == GameState.GameMode.Puzzle && 
		   GameState.CurrentMovementSituation != GameState.MovementSituation.PuzzleModeReset
		   && _bombActive)
		{
			while(GameState.CurrentMovementSituation == GameState.MovementSituation.None)
			{
				yield return null;
			}
			
			if(GameState.CurrentGameMode == GameState.GameMode.Puzzle &&
 				GameState.CurrentMovementSituation != GameState.MovementSituation.PuzzleModeReset
				&& _bombActive)
			{
				_bombBlock.Run_BombBlock_Explode(_thisBombBlock);
			}
		}
	}

	#endregion
}
