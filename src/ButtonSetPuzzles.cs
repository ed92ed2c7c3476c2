/*
 * Shows and hides the puzzle-setting panel the same way as the submit panel, either activating it
 * and sliding it to the origin or sliding it to x 600 and deactivating its Camera. Each path also
 * starts the PuzzleMenuItemSet coroutine that hides or restores the other menu items to match.
 */
using UnityEngine;
using System.Collections;

public class ButtonSetPuzzles : MonoBehaviour {
	private void OnClick() {
		StartCoroutine(ShowSetPanel());
	}
	
	private IEnumerator ShowSetPanel() {
		GameObject.Find("nGUISetPuzzle_EDITOR_ONLY").SetActiveRecursively(true);
		yield return null;
		
		Transform inGamePanel = GameObject.Find("nGUISetPuzzle_EDITOR_ONLY/Camera/Anchor/InGamePanel (Parent)").transform;
		inGamePanel.localPosition = new Vector3(0, 0, 0);
		StartCoroutine(PuzzleMenuItemSet.HideAllForSetPuzzles());
	}
	
	public IEnumerator HideSetPanel() {
		Transform inGamePanel = GameObject.Find("nGUISetPuzzle_EDITOR_ONLY/Camera/Anchor/InGamePanel (Parent)").transform;
		inGamePanel.localPosition = new Vector3(600, 0, 0);
		yield return null;
		GameObject.Find("nGUISetPuzzle_EDITOR_ONLY/Camera").SetActiveRecursively(false);
		StartCoroutine(PuzzleMenuItemSet.ShowAllForSetPuzzlesComplete());
	}
}
