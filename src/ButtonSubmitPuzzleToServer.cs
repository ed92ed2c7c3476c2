/*
 * Uploads the recorded puzzle when clicked. Both buttons are disabled and the status label steps
 * through messages one second apart. The recorder's setup JSON is then deserialized and sent
 * through WebInteractions.SubmitPuzzle, together with the chosen difficulty, the recorded pieces,
 * powerups, rotations and explosions, and the contributor name. After another second the static
 * upload result decides the outcome: success leaves Submit disabled, while failure shows a retry
 * message and re-enables Submit after three seconds. Close is re-enabled either way.
 */
using UnityEngine;
using System.Collections;

public class ButtonSubmitPuzzleToServer : MonoBehaviour {
	private void OnClick() {
		StartCoroutine(Submit());
	}
	
	private IEnumerator Submit() {
		Transform inGamePanel = GameObject.Find("nGUISubmitPuzzle/Camera/Anchor/InGamePanel (Parent)").transform;
		inGamePanel.Find("Panel (Submit Puzzle)/Button (CloseSubmitPanel)").GetComponent<UIButton>().isEnabled = false;	
		inGamePanel.Find("Panel (Submit Puzzle)/Button (Submit)").GetComponent<UIButton>().isEnabled = false;
		inGamePanel.Find("Panel (Submit Puzzle)/Label (Submit Status)").GetComponent<UILabel>().text = "Contacting Server.";
		yield return new WaitForSeconds(1);
		inGamePanel.Find("Panel (Submit Puzzle)/Label (Submit Status)").GetComponent<UILabel>().text = "Uploading Puzzle.";
		
		// The contributor comes from the input's Label text, and an empty name is sent as
		// "Anonymous".
		string contributor = GameObject.Find("Panel (Submit Puzzle)/Input (Contributor)/Label").GetComponent<UILabel>().text;
		if(string.IsNullOrEmpty(contributor)) {
			contributor = "Anonymous";
		}
		
		// Upload asset
		yield return StartCoroutine(WebInteractions.SubmitPuzzle(
			JsonSerializer.DeserializeFromString<DataContracts.RecordPuzzleSetup>(PuzzleRecorder.PuzzleSetup),
			GameObject.Find("Panel (Submit Puzzle)/Popup List (Difficulty)").GetComponent<UIPopupList>().selection,
			"Unknown",
			0,
			PuzzleRecorder.GamePieceRecord,
			PuzzleRecorder.PowerupRecord,
			PuzzleRecorder.RotationRecord,
			PuzzleRecorder.ExplodeBlockRecord,
			PuzzleRecorder.ExplodeBombBlocksRecord,
			contributor)
		);
		
		yield return new WaitForSeconds(1);
		// The result is read from ServerInteractions rather than from the upload coroutine itself.
		if(ServerInteractions.UploadPuzzleReturn == DataContracts.ErrorType.Success) {
			inGamePanel.Find("Panel (Submit Puzzle)/Button (CloseSubmitPanel)").GetComponent<UIButton>().isEnabled = true;	
			inGamePanel.Find("Panel (Submit Puzzle)/Button (Submit)").GetComponent<UIButton>().isEnabled = false;
			inGamePanel.Find("Panel (Submit Puzzle)/Label (Submit Status)").GetComponent<UILabel>().text = "Upload Successful.";
		}
		else {
			inGamePanel.Find("Panel (Submit Puzzle)/Button (CloseSubmitPanel)").GetComponent<UIButton>().isEnabled = true;	
			inGamePanel.Find("Panel (Submit Puzzle)/Label (Submit Status)").GetComponent<UILabel>().text = "Upload Failed. Please try again later.";
			yield return new WaitForSeconds(3);
			inGamePanel.Find("Panel (Submit Puzzle)/Button (Submit)").GetComponent<UIButton>().isEnabled = true;	
		}
	}
}
