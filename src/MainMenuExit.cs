/*
 * Maps the back key to on-screen buttons. On each new Escape press it finds the panel at the
 * origin and clicks its Back, Play Again, Pause or Resume button. From the main menu it quits
 * instead, and if a popup is open it closes that popup.
 */
using UnityEngine;
using System.Collections;

public class MainMenuExit : MonoBehaviour {

	bool _fakePressIsRunning;
	bool _escapePressed;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		// _escapePressed makes a held key count only once. It resets only when the key is
		// released.
		if (Input.GetKey(KeyCode.Escape)) {
			if (!_escapePressed) {
				StartCoroutine(FakeButtonPress());
				_escapePressed = true;
			}
		} else {
			if (_escapePressed) {
				_escapePressed = false;
			}
		}
	}
	
	IEnumerator FakeButtonPress() {
		
		// Ignored while a splash screen is showing or while an earlier press is still being
		// handled.
		if (!PopupCheck.CheckForSplashScreen() && !_fakePressIsRunning) {
			_fakePressIsRunning = true;
			Transform pressedButton = null;
			if (PopupCheck.CurrentActivePopup == PopupCheck.ActivePopup.None) {
				foreach (Transform child in transform) {
					// A panel whose local position is zero is taken as the one on screen.
					if (child.name.StartsWith("Panel") && child.localPosition == Vector3.zero) {
						if (child.name == "Panel (Main Menu)") {
							Application.Quit();
						} else {
							pressedButton = child.Find("Button (Back)");
							if (pressedButton != null) {
								pressedButton.gameObject.SendMessage("OnClick");
							} else {
								pressedButton = child.Find("Button (Play Again)");
								if (pressedButton != null) {
									pressedButton.gameObject.SendMessage("OnClick");
								} else {
									pressedButton = child.Find("Button (Pause)");
									if (pressedButton != null) {
										pressedButton.gameObject.SendMessage("OnClick");
									} else {
										pressedButton = child.Find("Button (Resume)");
										if (pressedButton != null) {
											pressedButton.gameObject.SendMessage("OnClick");
										}
									}
								}
							}
						}
					}
				}
			} else {
				UITooltip.ShowText(null);
				PopupCheck.CurrentActivePopup = PopupCheck.ActivePopup.None;
				pressedButton = transform;
			}

			// Keeps the running flag set for 0.1 s to absorb repeated presses, except after the
			// Pause button.
			if (pressedButton != null && pressedButton.name != "Button (Pause)") {
				yield return new WaitForSeconds(0.1f);
			}
			_fakePressIsRunning = false;
		}
		yield return null;

	}
}
