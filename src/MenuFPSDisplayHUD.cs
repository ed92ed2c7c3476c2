/*
 * Turns a low-frame-rate warning button on and off. Start hides it by deactivating its Background
 * and Label children and disabling its collider, button, scale, sound and alpha-tween components.
 * Update watches `MenuFpsCounter.FPSBelowThreshold` and reverses all of that only when the flag
 * changes, using `_fpsLow` as the remembered state. Turning the button on also starts a flash. The
 * static tutorial methods reach the button through the instance stored in Start, so Start must
 * have run before they are called.
 */
using UnityEngine;
using System.Collections;

public class MenuFPSDisplayHUD : MonoBehaviour {
	
	private Transform _button;
	private bool _fpsLow;
	private bool _iconFlash;
	
	private static MenuFPSDisplayHUD _instance;
	
	private void Start() {
		_instance = this;
		_button = transform;
		_button.Find("Background").gameObject.SetActiveRecursively(false);
		_button.Find("Label").gameObject.SetActiveRecursively(false);
		_button.GetComponent<BoxCollider>().enabled = false;
		_button.GetComponent<UIButton>().enabled = false;
		_button.GetComponent<UIButtonScale>().enabled = false;
		_button.GetComponent<UIButtonSound>().enabled = false;
		_button.GetComponent<TweenAlpha>().enabled = false;
	}
	
	private void Update() {
		if( MenuFpsCounter.FPSBelowThreshold ) {
			if( !_fpsLow ) {
				_fpsLow = true;
				_button.Find("Background").gameObject.SetActiveRecursively(true);
				_button.Find("Label").gameObject.SetActiveRecursively(true);
				_button.GetComponent<BoxCollider>().enabled = true;
				_button.GetComponent<UIButton>().enabled = true;
				_button.GetComponent<UIButtonScale>().enabled = true;
				_button.GetComponent<UIButtonSound>().enabled = true;
				_button.GetComponent<TweenAlpha>().enabled = true;
				StartCoroutine(IconFlash());
			}
		} else {
			if( _fpsLow ) {
				_fpsLow = false;
				_button.Find("Background").gameObject.SetActiveRecursively(false);
				_button.Find("Label").gameObject.SetActiveRecursively(false);
				_button.GetComponent<BoxCollider>().enabled = false;
				_button.GetComponent<UIButton>().enabled = false;
				_button.GetComponent<UIButtonScale>().enabled = false;
				_button.GetComponent<UIButtonSound>().enabled = false;
				_button.GetComponent<TweenAlpha>().enabled = false;
			}
		}
	}
	
	private void OnEnable() {
		
		// OnEnable runs before Start, so the first Update runs the branch that matches the flag:
		// hide when it is false, show when it is already true.
		_fpsLow = !MenuFpsCounter.FPSBelowThreshold;
		
	}
	
	public static void ShowFPSButtonForTutorial() {
		_instance._button.Find("Background").gameObject.SetActiveRecursively(true);
		_instance._button.Find("Label").gameObject.SetActiveRecursively(true);
	}
	
	public static void HideFPSButtonForTutorial() {
		// Leaves the visuals alone while a real low-fps warning is showing, so the tutorial cannot
		// hide it.
		if( !_instance._fpsLow ) {
			_instance._button.Find("Background").gameObject.SetActiveRecursively(false);
			_instance._button.Find("Label").gameObject.SetActiveRecursively(false);
		}
	}
	
	private IEnumerator IconFlash() {
		// `_iconFlash` stays true for about 32 seconds. A new warning inside that window starts a
		// coroutine that does nothing.
		if( !_iconFlash ) {
			_iconFlash = true;
			// The alpha tween loops with ease-in-out for 2.1 seconds, then drops back to a single
			// ease-in pass.
			_button.GetComponent<TweenAlpha>().style= UITweener.Style.Loop;
			_button.GetComponent<TweenAlpha>().method = UITweener.Method.EaseInOut;
			yield return new WaitForSeconds(2.1f);
			_button.GetComponent<TweenAlpha>().style = UITweener.Style.Once;
			_button.GetComponent<TweenAlpha>().method = UITweener.Method.EaseIn;
			yield return new WaitForSeconds(30f);
			_iconFlash = false;
		}
	}
}
