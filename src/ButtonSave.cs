/*
 * Shows the submit panel on click by activating the whole submit UI, waiting one frame, sliding
 * the panel to the origin and resetting both buttons and the status text. HideSubmitPanel slides
 * the panel to x 600, waits a frame and deactivates only the Camera branch.
 */
using UnityEngine;
using System.Collections;

public class ButtonSave : MonoBehaviour {
	private void OnClick() {
		StartCoroutine(ShowSubmitPanel());
	}
	
	private IEnumerator ShowSubmitPanel() {
		GameObject.Find("nGUISubmitPuzzle").SetActiveRecursively(true);
		// GameObject.Find returns only active objects, so the panel path is looked up after
		// activation.
		yield return null;
			
		Transform inGamePanel = GameObject.Find("nGUISubmitPuzzle/Camera/Anchor/InGamePanel (Parent)").transform;
		inGamePanel.localPosition = new Vector3(0, 0, 0);
		inGamePanel.Find("Panel (Submit Puzzle)/Button (CloseSubmitPanel)").GetComponent<UIButton>().isEnabled = true;	
		inGamePanel.Find("Panel (Submit Puzzle)/Button (Submit)").GetComponent<UIButton>().isEnabled = true;
		inGamePanel.Find("Panel (Submit Puzzle)/Label (Submit Status)").GetComponent<UILabel>().text = "Ready to submit.";
	}
	
	public IEnumerator HideSubmitPanel() {
		Transform inGamePanel = GameObject.Find("nGUISubmitPuzzle/Camera/Anchor/InGamePanel (Parent)").transform;
		inGamePanel.localPosition = new Vector3(600, 0, 0);
		yield return null;
		GameObject.Find("nGUISubmitPuzzle/Camera").SetActiveRecursively(false);
	}
}
