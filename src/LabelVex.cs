/*
 * Shows one line of pop-up text at a time through static calls that use the single instance saved
 * in Awake. Each request becomes a ShowPopup coroutine that waits for the shared PopupDisplaying
 * flag to clear, sets the label, plays the tweens forward, holds, then plays them back. PlayTween
 * finds the UITweener components on the target and starts each one in the chosen direction. Start
 * queues a Create Puzzle pop-up.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class LabelVex : MonoBehaviour
{
    /// <summary>
    /// True from when a pop-up takes the label until its reverse tween starts. Waiting requests
    /// poll it each frame, and coroutines resume one at a time, so only one request claims it per
    /// release.
    /// </summary>
    public static bool PopupDisplaying { get; set; }
    public GameObject tweenTarget;
    public AnimationOrTween.Direction playDirection = AnimationOrTween.Direction.Forward;
    public bool resetOnPlay = false;
    public AnimationOrTween.EnableCondition ifDisabledOnPlay = AnimationOrTween.EnableCondition.DoNothing;
    public AnimationOrTween.DisableCondition disableWhenFinished = AnimationOrTween.DisableCondition.DoNotDisable;
    public bool includeChildren;

    private UITweener[] mTweens;
    private static LabelVex _instance;

    void Awake()
    {
        _instance = this;
        PopupDisplaying = false;
    }

    void Start()
    {
        ShowPopupText("Create Puzzle");
    }

    void Update()
    {

    }

    public static void ShowPopupText(string text)
    {
        _instance.StartCoroutine(_instance.ShowPopup(text, 1.0f, false));
    }

    public static void ShowPopupText(string text, float duration)
    {
        _instance.StartCoroutine(_instance.ShowPopup(text, duration, false));
    }

    public static void ShowPopupText(string text, float duration, bool powerupDismissable)
    {
        _instance.StartCoroutine(_instance.ShowPopup(text, duration, powerupDismissable));
    }

    /// <summary>
    /// text1 is shown as power-up-dismissable; text2 is queued after it only if a power-up flag is
    /// set at the moment of the call.
    /// </summary>
    public static void ShowPopupText(string text1, float duration1, string text2, float duration2)
    {
        _instance.StartCoroutine(_instance.ShowPopup(text1, duration1, true));

        if (RunGameBoardObjects.Powerup_PickOneColour == true || RunGameBoardObjects.Powerup_Xblocks == true || 
            RunGameBoardObjects.Powerup_BombBlock == true || RunGameBoardObjects.Powerup_FireBlock == true)
        {
            ShowPopupText(text2, duration2, true);
        }
    }

    private IEnumerator ShowPopup(string text, float duration, bool powerupDismissable)
    {
        while (PopupDisplaying)
        {
            yield return null;
        }

        PopupDisplaying = true;
        transform.GetComponent<UILabel>().text = text;

        // An empty string sets the label but plays no tween and releases the flag at once.
        if (text != string.Empty)
        {
            //play the first tween
            playDirection = AnimationOrTween.Direction.Forward;
            PlayTween(true);
            yield return null;

            // Needs at least one tweener on the target; the first one's enabled flag marks when
            // the forward play has finished.
            UITweener tw = mTweens[0];

            while (tw.enabled == true)
            {
                yield return null;
            }

            while (duration > 0)
            {
                // With powerupDismissable, the hold ends on the first frame that no power-up flag
                // is set. Otherwise it lasts duration seconds of scaled time, so 1.0 s is about 60
                // frames at 60 fps.
                if (powerupDismissable && RunGameBoardObjects.Powerup_PickOneColour == false && RunGameBoardObjects.Powerup_Xblocks == false 
                    && RunGameBoardObjects.Powerup_BombBlock == false && RunGameBoardObjects.Powerup_FireBlock == false)
                {
                    duration = 0;
                }

                duration -= Time.deltaTime;
                yield return null;
            }

            // The reverse tween is started but not awaited, so the next pop-up can claim the label
            // while this one is still fading out.
            playDirection = AnimationOrTween.Direction.Reverse;
            PlayTween(true);
        }

        PopupDisplaying = false;
        yield return null;
    }

    public void PlayTween(bool forward)
    {
        GameObject go = (tweenTarget == null) ? gameObject : tweenTarget;
        if (!NGUITools.GetActive(go))
        {
            // An inactive target is enabled only when ifDisabledOnPlay is EnableThenPlay;
            // otherwise nothing plays.
            if (ifDisabledOnPlay != AnimationOrTween.EnableCondition.EnableThenPlay) return;
            NGUITools.SetActive(go, true);
        }

        mTweens = includeChildren ? go.GetComponentsInChildren<UITweener>() : go.GetComponents<UITweener>();

        if (mTweens.Length == 0)
        {
            // No tween found? Disable the game object if asked to.
            if (disableWhenFinished != AnimationOrTween.DisableCondition.DoNotDisable)
                NGUITools.SetActive(tweenTarget, false);
        }
        else
        {
            // Tween found -- remember this, so that we don't keep doing repeated GetComponents
            bool activated = false;

            // Make sure that we should be tweening in the first place
            if (playDirection == AnimationOrTween.Direction.Reverse) forward = !forward;

            // Run each tween
            for (int i = 0, imax = mTweens.Length; i < imax; ++i)
            {
                UITweener tw = mTweens[i];

                if (!activated && !NGUITools.GetActive(go))
                {
                    // If this tween belongs to a disabled game object, activate it now
                    activated = true;
                    NGUITools.SetActive(go, true);
                }

                // If the tween is in the wrong direction, reverse it
                if (playDirection == AnimationOrTween.Direction.Toggle) tw.Toggle();
                else tw.Play(forward);

                // Reset the tween's position to the beginning
                if (resetOnPlay) tw.Reset();
            }
        }
    }
}
