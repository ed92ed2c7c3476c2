using UnityEngine;
using System.Collections;

public class GlassBlock : MonoBehaviour
{	
	////Block Explosions
	public Transform glassBlockExplosion;									/////Explosion Animation to Replace the Block
		
	private SoundController _soundController;								/////Sound Controller for Noises
	private Camera _camera;
	
	public void Start()
	{
		_camera = GameObject.FindWithTag("MainCamera").GetComponent<Camera>();
		_soundController = _camera.GetComponent<SoundController>();				/////Pull Sound Control Script from the Main Camera
	}
	
	/////Run Coroutine If Explosion Loop is on and Not Plain Reset
	public void DestroyGlassBlock(Transform block)
	{
		if(GameState.CurrentMovementSituation != GameState.MovementSituation.None)
		{
			/////Timer Out Powerup While Mystery Block is Destroying
			RunGameBoardObjects.Powerup_PickOneColour = false;
			RunGameBoardObjects.Powerup_Xblocks = false;
			RunGameBoardObjects.Powerup_BombBlock = false;
			RunGameBoardObjects.Powerup_FireBlock = false;
			
			StartCoroutine(Run_GlassBlock(block));	
		}
	}
	
	private IEnumerator Run_GlassBlock(Transform block)
	{
		/////Wait for Explosion Loop to end before setting to None
		while(GameState.CurrentMovementSituation == GameState.MovementSituation.None)
		{
			yield return null;
		}	
		
		/////Record Glass Block on Record Mode
		if(GameState.EditPuzzleMode)
		{
			/////Pause Recorder Loop
			RunGameBoardObjects.Timer = 1000f;
			
			GamePiece gp = RunGameBoardPuzzle.MetalBlocks.Find(delegate(GamePiece g) {return g.GamePieceName == block.name;});
			
			/////Record Move in Array
			PuzzleRecorder.AddGamePiece(new DataContracts.RecorderPiece
			{Column = gp.SnappingBox.Column, Row = gp.SnappingBox.Row});
		}
		
		/////Set Situation to None for checking no explosion is happening
		GameState.CurrentMovementSituation = GameState.MovementSituation.None;	
	
		/////Object in List Containing the Glass Block to Break
		GamePiece gamePiece = RunGameBoardPuzzle.MetalBlocks.Find(delegate(GamePiece l) {return l.GamePieceName == block.name;});	
		
		/////First Float Blocks For Cool Animation
		gamePiece.RandomizePowerupPosition = new Vector3(gamePiece.Piece.position.x, gamePiece.Piece.position.y, gamePiece.Piece.position.z - 4f);
		gamePiece.RandomizePowerupPositionReached = false;
		gamePiece.StartPosition = gamePiece.Piece.position;
		gamePiece.InChain = true;
		
		float time = .2f;
		float originalTime = time;			
		
		while(gamePiece.RandomizePowerupPositionReached == false)
		{		
			time -= Time.deltaTime;	
			
			if(Vector3.Distance(gamePiece.Piece.position, gamePiece.RandomizePowerupPosition) > .1)
			{
				gamePiece.Piece.position = Vector3.Lerp(gamePiece.RandomizePowerupPosition, gamePiece.StartPosition, (time/originalTime));
			}
			else
			{
				gamePiece.Piece.position = gamePiece.RandomizePowerupPosition;
				gamePiece.RandomizePowerupPositionReached = true;					
			}
			
			yield return null;			
		}			
		
		/////Wait for the Blocks to Fully Float
		yield return new WaitForSeconds(.5f);				
		
		/////Play Glass Breaking Sound
		_soundController.SoundGlassBreak();
		
		/////Put GameState Back to Explosion Mode
		GameState.CurrentMovementSituation = GameState.MovementSituation.None;		
		
		/////Set Explosions to True
		GameState.ExplosionOccuring = true;
		GameState.ExplosionTimer = .1f;
		
		ObjectPoolManager.CreatePooled(glassBlockExplosion.gameObject, gamePiece.RandomizePowerupPosition, Quaternion.identity);
		
		/////Destroy the Glass Block in Puzzle List - Which Removes it from List and Destroys Game Objects
		StartCoroutine(RunGameBoardPuzzle.RemoveGlassBlock(gamePiece));
	}
}
