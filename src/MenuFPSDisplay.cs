/*
 * Shows the counter's frame rate as a whole number in an NGUI label, coloured one way below 30 fps
 * and green otherwise.
 */
using UnityEngine;

public class MenuFPSDisplay : MonoBehaviour {
	
	private UILabel  _uiLabel;
	private float _lastFPS = 0;
	
	// Use this for initialization
	void Start () {

		_uiLabel = gameObject.GetComponent<UILabel>();
	}
	
	// Update is called once per frame
	void Update () {
	
		if( _lastFPS != MenuFpsCounter.CurrentFPS ) {
			if(MenuFpsCounter.CurrentFPS < 30) {
				// The "f0" format rounds, so 24.6 prints as 25.
				_uiLabel.text = "[FFDE00]"+MenuFpsCounter.CurrentFPS.ToString("f0")+"[-]";
			} else {
				_uiLabel.text = "[00FF00]"+MenuFpsCounter.CurrentFPS.ToString("f0")+"[-]";
			}
		}
	}
}
