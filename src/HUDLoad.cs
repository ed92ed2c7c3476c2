/*
 * Plays the tweeners on a target object, or on this object when no target is set, and tracks them
 * until they stop. ButtonEvents calls Play(true) after a puzzle has loaded. Update only clears the
 * tracked set and raises no callback of its own; each tweener gets the finish callbacks set in
 * Play.
 */
using UnityEngine;


public class HUDLoad : MonoBehaviour {
	public GameObject tweenTarget;
	public int tweenGroup = 0;
	public bool resetOnPlay = false;
	public AnimationOrTween.EnableCondition ifDisabledOnPlay = AnimationOrTween.EnableCondition.DoNothing;
	public AnimationOrTween.DisableCondition disableWhenFinished = AnimationOrTween.DisableCondition.DoNotDisable;
	public bool includeChildren = false;
	public GameObject eventReceiver;
	public string callWhenFinished;
	public UITweener.OnFinished onFinished;
	
	public AnimationOrTween.Direction playDirection = AnimationOrTween.Direction.Forward;
	
    /// <summary>
    /// Non-null while tweeners from the last Play may still be running. Update sets it to null once
    /// every one is disabled.
    /// </summary>
    UITweener[] mTweens;
	
	void Update () {
        if (mTweens != null)
        {
            bool finished = true;
            for (int i = 0, imax = mTweens.Length; i < imax; ++i)
            {
                UITweener tw = mTweens[i];
                if (tw.enabled)
                {
                    finished = false;
                    break;
                }
            }
            if (finished)
            {
                mTweens = null;
            }
        }
		
	}
	
	/// <summary>
	/// Only tweeners whose tweenGroup equals this component's group are played, reset and given the
	/// finish callbacks; the others on the target are left alone. When the target is inactive, the
	/// call returns unless ifDisabledOnPlay is EnableThenPlay.
	/// </summary>
	public void Play (bool forward)
    {
        GameObject go = (tweenTarget == null) ? gameObject : tweenTarget;
        if (!NGUITools.GetActive(go))
        {
            if (ifDisabledOnPlay != AnimationOrTween.EnableCondition.EnableThenPlay) return;
            NGUITools.SetActive(go, true);
        }

        mTweens = includeChildren ? go.GetComponentsInChildren<UITweener>() : go.GetComponents<UITweener>();
		
        if (mTweens.Length == 0)
        {
            // No tweeners found -- should we disable the object?
            if (disableWhenFinished != AnimationOrTween.DisableCondition.DoNotDisable)
				NGUITools.SetActive(go, false);
        }
        else
        {
            bool activated = false;

            // Reverse inverts the requested direction, so Play(true) runs the tweens backwards.
            if (playDirection == AnimationOrTween.Direction.Reverse)
                forward = !forward;

            // Run through all located tween components
            for (int i = 0, imax = mTweens.Length; i < imax; ++i)
            {
                UITweener tw = mTweens[i];

                // If the tweener's group matches, we can process it
                if (tw.tweenGroup == tweenGroup)
                {
                    // Ensure that the game object is enabled
                    if (!activated && !NGUITools.GetActive(go))
                    {
                        activated = true;
                        NGUITools.SetActive(go, true);
                    }

                    // Toggle or activate the tween component
                    if (playDirection == AnimationOrTween.Direction.Toggle) tw.Toggle();
                    else tw.Play(forward);

                    // If we were asked to reset the tweeners, do so
                    if (resetOnPlay) tw.Reset();

                    tw.onFinished = onFinished;
					
                    // The receiver and method name are passed on only when both are set.
                    if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
                    {
                        tw.eventReceiver = eventReceiver;
                        tw.callWhenFinished = callWhenFinished;
                    }
                }
            }
        }
    }
}
