/*
 * Gives the visual quality button the same frame-rate highlight. The scale loop starts disabled,
 * and Update switches it and the label colour tag whenever FPS crosses the threshold.
 */
using UnityEngine;

public class FlashVisualSettingsBlock : MonoBehaviour {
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
		// The button and label change together, and only when the threshold state and the
		// visibility disagree.
		if (MenuFpsCounter.FPSBelowThreshold && !_uiButtonScaleLoop.visible) {
			_uiButtonScaleLoop.ButtonEnable();
			_settingsLabel.GetComponent<UILabel>().text = "[FFDE00]Set Visual Quality[-]";
		} else if (!MenuFpsCounter.FPSBelowThreshold && _uiButtonScaleLoop.visible) {
			_uiButtonScaleLoop.ButtonDisable();
			_settingsLabel.GetComponent<UILabel>().text = "Set Visual Quality";
		}
	}
}
