using UnityEngine;
using System.Collections;

public class BackgroundRotation : MonoBehaviour {

	public float PortraitRotation;
	public float LandscapeLeftRotation = 270f;
	public float LandscapeRightRotation = 90f;
	public float PortraitUpsideDownRotation = 180f;
	
	private float _zRotationGoal;
	private Transform _transform;
	
	private static BackgroundRotation _instance;
	public static bool RotationComplete = true;



	private int _count;
	private GameState.GameOrientation _currentSetOrientation;
	private int _countToRotate = 7;
	
	void Awake()
	{
		_instance = this;
	}
	
	void Start () {
		_transform = gameObject.transform;
		_zRotationGoal = _transform.rotation.z;
		StartCoroutine(SlowReactionRotate());
	}

	void FixedUpdate(){
	}

	// part of game control for quick swipes not setting orientation?
	private IEnumerator SlowReactionRotate(){
		
		while(!GameState.EditPuzzleMode){
			
			if(_currentSetOrientation != GameState.CurrentGameOrientation){
				
				_count++;
			
				// if the orientation gets changed back right away
				if(_count >= _countToRotate){
					_count = 0;
					
					_currentSetOrientation = GameState.CurrentGameOrientation;
					
					switch (GameState.CurrentGameOrientation)
					{
						case GameState.GameOrientation.Portrait:
							_zRotationGoal = PortraitRotation;
							break;
						case GameState.GameOrientation.LandscapeLeft:
							_zRotationGoal = LandscapeLeftRotation;
							break;					
						case GameState.GameOrientation.LandscapeRight:
							_zRotationGoal = LandscapeRightRotation;
							break;					
						case GameState.GameOrientation.PortraitUpsideDown:
							_zRotationGoal = PortraitUpsideDownRotation;
							break;
					}
					
					Quaternion target = Quaternion.Euler(0f, 0f, _zRotationGoal);
					
					// problem is that you must have _zRotationGoal as a float that matches the quaternion rotation exactly
					// and it oftentimes doesn't due to rounding errors, use dot product on quaternion instead. This is not dead accurate though
					while(_transform.rotation != target){ 
						
						// break out if the orientation gets changed back right away
						if(_currentSetOrientation != GameState.CurrentGameOrientation){
							_count++;
						}else{
							_count = 0;
						}
						
						float dot = Quaternion.Dot(_transform.rotation, target);
						
						// Need to have a way to handle if dot product = -1, take the short route by just setting the rotation if that's the case.
						// Dot product: 1 identical rotations. -1 opposite rotations.  So if want to rotate 180 swipe in forwards or backwards direction
						// seems that the dot product will return 1 all the time so it never moves it causing problems...?  Or does that make sense??
						if(dot == -1){
							_transform.rotation = target;
							
						}else{ // smoothly slerp the rotation
							_transform.rotation = Quaternion.Slerp(_transform.rotation, target, 0.3f); 	//0.25 ok, 0.40 feels nice, 0.15 lags a bit too much
						}
						
						
						yield return null;
					}
				}
			}else{
				_count = 0;
			}
			yield return null;
		}
		
		// Force portrait orientation when edit level is turned on
		if(GameState.EditPuzzleMode){
			GameState.CurrentGameOrientation = GameState.GameOrientation.Portrait;	
		}
		
		yield return null;
	}




	
	// rotate to new orientation when the new level begins to load
	public static void RotateToNewOrientation(){
		_instance.StartCoroutine(_instance.RotateToOrientation());	
	}
	
	private IEnumerator RotateToOrientation(){
	
		RotationComplete = false;
		_currentSetOrientation = GameState.CurrentGameOrientation;
		switch (GameState.CurrentGameOrientation)
		{
			case GameState.GameOrientation.Portrait:
				_zRotationGoal = PortraitRotation;
				break;
			case GameState.GameOrientation.LandscapeLeft:
				_zRotationGoal = LandscapeLeftRotation;
				break;					
			case GameState.GameOrientation.LandscapeRight:
				_zRotationGoal = LandscapeRightRotation;
				break;					
			case GameState.GameOrientation.PortraitUpsideDown:
				_zRotationGoal = PortraitUpsideDownRotation;
				break;
		}
		
		Quaternion target = Quaternion.Euler(0f, 0f, _zRotationGoal);
		
		while(_transform.rotation != target){ 
			if(_currentSetOrientation != GameState.CurrentGameOrientation){
				_count++;
			}else{
				_count = 0;
			}
			
			float dot = Quaternion.Dot(_transform.rotation, target);
			
			// Need to have a way to handle if dot product = -1, take the short route by just setting the rotation if that's the case.
			// Dot product: 1 identical rotations. -1 opposite rotations.  So if want to rotate 180 swipe in forwards or backwards direction
			// seems that the dot product will return 1 all the time so it never moves it causing problems...?  Or does that make sense??
			if(dot == -1){
				_transform.rotation = target;			
			}else{
				_transform.rotation = Quaternion.Slerp(_transform.rotation, target, 0.3f); // 0.25 ok, 0.40 feels nice, 0.15 lags a bit too much
			}
			yield return null;
		}
		
	
	
		RotationComplete = true;
	}

}
