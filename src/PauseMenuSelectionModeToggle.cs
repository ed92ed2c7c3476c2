/*
 * Keeps the tap/draw selection mode consistent across the pause-menu checkboxes,
 * `GameState.ModeForSelection` and the SelectionModeToggle pref, where 1 means draw and 0 or a
 * missing value means tap.
 */
using UnityEngine;

public class PauseMenuSelectionModeToggle : MonoBehaviour {
	
	/// <summary>
	/// -1 means the pref has not been read yet. The first call applies the saved value to the UI,
	/// and later calls save what the UI shows.
	/// </summary>
	private int _selectionMode = -1;
	
	public void UpdateSelectionModeToggle() {
		
		// Get value from PlayerPrefs
		if( _selectionMode == -1 ) {
			_selectionMode = PlayerPrefs.GetInt("SelectionModeToggle",0);
			if( _selectionMode == 1 ) {
				transform.Find("Checkbox (Draw Pause Menu)").GetComponent<UICheckbox>().isChecked = true;
				GameState.ModeForSelection = GameState.SelectionAbility.Draw;
			} else {
				transform.Find("Checkbox (Tap Pause Menu)").GetComponent<UICheckbox>().isChecked = true;
				GameState.ModeForSelection = GameState.SelectionAbility.Tap;
			}
		} else {
			_selectionMode = PlayerPrefs.GetInt("SelectionModeToggle",0);
			// Only the Draw checkbox is read. Draw unchecked means Tap, whatever the Tap checkbox
			// shows.
			if( transform.Find("Checkbox (Draw Pause Menu)").GetComponent<UICheckbox>().isChecked ) {
				GameState.ModeForSelection = GameState.SelectionAbility.Draw;
				PlayerPrefs.SetInt("SelectionModeToggle",1);
			} else {
				GameState.ModeForSelection = GameState.SelectionAbility.Tap;
				PlayerPrefs.SetInt("SelectionModeToggle",0);	
			}
		}
	}
}
