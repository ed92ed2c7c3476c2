/*
 * Highlights the settings button while the menu frame rate is below threshold. When FPS drops,
 * Update starts the scale loop and wraps the label in an NGUI colour tag; when it recovers, both
 * are reversed.
 */
using UnityEngine;

public class FlashSettingsBlock : MonoBehaviour {
	private Transform _settingsLabel;
	private UIButtonScaleLoop _uiButtonScaleLoop;
	
	// Use this for initialization
	void Start () {
		
		_settingsLabel = transform.Find("Label");
		_uiButtonScaleLoop = transform.GetComponent<UIButtonScaleLoop>();
		_uiButtonScaleLoop.ButtonDisable();
		
	}
	
	// Update is called once per frame
	void Update () {
		// Comparing against visible means enable or disable runs only when the state changes, not
		// every frame.
		if (MenuFpsCounter.FPSBelowThreshold && !_uiButtonScaleLoop.visible) {
			_uiButtonScaleLoop.ButtonEnable();
			_settingsLabel.GetComponent<UILabel>().text = "[FFDE00]Settings[-]";
		} else if (!MenuFpsCounter.FPSBelowThreshold && _uiButtonScaleLoop.visible) {
			_uiButtonScaleLoop.ButtonDisable();
			_settingsLabel.GetComponent<UILabel>().text = "Settings";
		}
	}
}
