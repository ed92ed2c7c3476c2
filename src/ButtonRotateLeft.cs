/*
 * Rotates the board a quarter turn through the cycle Portrait, LandscapeLeft, PortraitUpsideDown,
 * LandscapeRight and back to Portrait. It then applies the orientation through GameState, turns
 * the background and records a left rotation under the next move number.
 */
using UnityEngine;
using System;

public class ButtonRotateLeft : MonoBehaviour {
	private void OnClick() {
		switch(GameState.CurrentGameOrientation) {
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
		// Write to recorder
		DataContracts.RecorderRotate rotate = new DataContracts.RecorderRotate();
		rotate.Rotation = PuzzleRecorder.PuzzleRotation.left;
		// CurrentRecorderMove is static and shared with the flip and right buttons, so all
		// rotations are numbered in one sequence.
		GameState.CurrentRecorderMove ++;
		rotate.Move = GameState.CurrentRecorderMove;
		PuzzleRecorder.AddRotate(rotate);
	}
}
