/*
 * Makes one button pulse over and over while it is visible: each pulse grows the button to its
 * cached resting scale multiplied by scaleTo, then shrinks it back. Start runs Init, which caches
 * that resting scale and reads the UIButtonScaleOnEnablePanel on parentPanel. For two buttons
 * matched by name, Update keeps this button's visible flag in step with that panel's flag.
 * ButtonEnable starts the pulse loop, ending one still running. ButtonDisable clears the flag,
 * which ends the loop, and snaps the button back to its resting scale.
 */
using System.Collections;
using UnityEngine;

public class UIButtonScaleLoop : MonoBehaviour
{
    public Vector3 scaleTo = new Vector3(1.1f, 1.1f, 1.1f);
    public float scaleDuration = 0.2f;
    public float initialDelay = 0.3f;
    public float scaleDelay = 0.1f;
    public Transform tweenTarget;
    /// <summary>
    /// When true, the loop calls Init again after its initial delay, so the resting scale is read
    /// fresh each time it starts.
    /// </summary>
    public bool alwaysReinitialize;
    public bool visible;
    public Transform parentPanel;

    Vector3 mScale;
    bool mInitDone;
    bool mStarted;

    /// <summary>
    /// Set in Init from parentPanel, so parentPanel must be assigned before Start runs.
    /// </summary>
    UIButtonScaleOnEnablePanel _parentUIButtonScaleOnEnablePanel;
    bool _followsPanel = false;

    void Start()
    {
        mStarted = true;
        Init();
    }

	void Update()
	{
		// Only the two buttons named in Init's switch follow the panel; the others are driven by
		// explicit ButtonEnable or ButtonDisable calls.
		if (_followsPanel)
		{
			if (_parentUIButtonScaleOnEnablePanel.visible && !visible)
			{
                ButtonEnable();
			}
			else if (!_parentUIButtonScaleOnEnablePanel.visible && visible)
			{
                ButtonDisable();
			}
		}
	}

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    void Init()
    {
        mInitDone = true;
        if (tweenTarget == null) tweenTarget = transform;
        mScale = tweenTarget.localScale;

        // Throws if parentPanel is unassigned.
        _parentUIButtonScaleOnEnablePanel = parentPanel.GetComponent<UIButtonScaleOnEnablePanel>();

        switch (this.transform.name)
        {
            case "Button (Challenges)": 
                break;
            case "Button (Facebook)":
                _followsPanel = true;
                break;
            case "Button (SettingsHelp)":
                _followsPanel = true;
                break;
        }
    }

    /// <summary>
    /// The loop starts only after Start has run. Setting visible after StartCoroutine still works,
    /// because the coroutine pauses on initialDelay before it first reads visible.
    /// </summary>
    public void ButtonEnable()
    {
        if (mStarted == true)
        {
            if (mInitDone == false)
                Init();

            StopAllCoroutines();
            StartCoroutine(ScaleTransform());
        }
        visible = true;
    }

    public void ButtonDisable()
    {
        visible = false;
        if (tweenTarget != null)
        { 
            TweenScale scaleComponent = tweenTarget.GetComponent<TweenScale>();

            if (scaleComponent != null)
            {
                scaleComponent.scale = mScale;
                scaleComponent.enabled = false;
            }
        }
    }

    /// <summary>
    /// Starts the loop but never sets visible, so the loop runs only if visible is already true.
    /// </summary>
    void PanelEnable(GameObject gO)
    {
        if (mStarted == true)
        {
            if (mInitDone == false)
                Init();

            StartCoroutine(ScaleTransform());
        }
    }

    IEnumerator ScaleTransform()
    {
        yield return new WaitForSeconds(initialDelay);

        if (alwaysReinitialize)
            Init();

        while (visible)
        {
            // Pulses only while the parent panel sits at its local origin; in other frames the
            // loop just waits one frame.
            if (parentPanel.localPosition == Vector3.zero)
            {
                yield return StartCoroutine(Scale());
                yield return new WaitForSeconds(scaleDelay);
            }

            yield return null;
        }
    }

    /// <summary>
    /// One cycle with the defaults takes 0.2 s to grow, for example from (1,1,1) to (1.1,1.1,1.1),
    /// then 0.2 s to shrink. With the 0.1 s scaleDelay, a pulse begins every 0.5 s.
    /// </summary>
    IEnumerator Scale()
    {
        TweenScale.Begin(tweenTarget.gameObject, scaleDuration, Vector3.Scale(mScale, scaleTo)).method = UITweener.Method.EaseInOut;
        yield return new WaitForSeconds(scaleDuration);

        TweenScale.Begin(tweenTarget.gameObject, scaleDuration, mScale).method = UITweener.Method.EaseInOut;
        yield return new WaitForSeconds(scaleDuration);
    }
}
