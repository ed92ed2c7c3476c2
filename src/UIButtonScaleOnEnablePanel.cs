/*
 * Plays a one-off cascade of pulses across a panel's menu buttons when the panel opens. Clicking
 * any of the listenObjects triggers it, and so does a call to PanelEnable. On first use, Init
 * collects the active children tagged "Menu Button" and records each one's resting scale and world
 * position. It then sorts them from top to bottom. ScaleTransform starts each button's pulse in
 * turn, separated by cascadeDelay. The public visible flag is read by UIButtonScaleLoop.
 * PanelDisable and OnDisable restore the recorded scales.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Button Scale On Enable")]
public class UIButtonScaleOnEnablePanel : MonoBehaviour
{
    /// <summary>
    /// A snapshot taken when Init ran: the button's transform, its resting local scale and its
    /// world position, which is used for sorting.
    /// </summary>
    public class UIScaleButton
    {
        public Transform Trans { get; set; }
        public Vector3 Scale { get; set; }
        public Vector3 Position { get; set; }
    }

    public Vector3 scaleTo = new Vector3(1.1f, 1.1f, 1.1f);
    public float scaleDuration = 0.2f;
    public float initialDelay = 0.3f;
    public float cascadeDelay = 0.1f;
    public GameObject[] listenObjects;
    public bool alwaysReinitialize;
    public bool visible;

    // Internals
    public List<UIScaleButton> tweenTargets = new List<UIScaleButton>();

    Vector3 mScale;
    bool mInitDone;
    bool mStarted;

    void Start()
    {
        // Each listener object's click runs the private PanelEnable overload, which does not set
        // visible.
        foreach (GameObject gO in listenObjects)
            UIEventListener.Get(gO).onClick += PanelEnable;

        mStarted = true;
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
        // Besides restoring the scales, this disables each TweenScale, so a pulse that was cut off
        // stops mid-animation.
        if (tweenTargets.Count > 0)
        {
            foreach (UIScaleButton s in tweenTargets)
            {
                if (s.Trans != null)
                {
                    TweenScale scaleComponent = s.Trans.GetComponent<TweenScale>();

                    if (scaleComponent != null)
                    {
                        scaleComponent.scale = s.Scale;
                        scaleComponent.enabled = false;
                    }
                }
            }
        }
    }

    // Cache the local scale of each button
    void Init()
    {
        // Reset on loop
        if (alwaysReinitialize)
            tweenTargets.Clear();

        // Repopulate
        var transforms = GetComponentsInChildren<Transform>();

        // GetComponentsInChildren without arguments skips inactive children, so hidden buttons are
        // left out of the cascade.
        foreach (Transform t in transforms)
        {
            if (t.tag == "Menu Button")
            {
                UIScaleButton scaleButton = new UIScaleButton();
                scaleButton.Trans = t;
                scaleButton.Scale = t.localScale;
                scaleButton.Position = t.position;

                tweenTargets.Add(scaleButton); 
            }
        }

        // Sort by height
        tweenTargets.Sort(SortButtonsByHeight);

        // Once mInitDone is set, Init runs again only through alwaysReinitialize, which clears the
        // list first so entries are not duplicated.
        mInitDone = true;
    }

    // Sort a buttons by height, if heights are the same, sort buttons by width
    int SortButtonsByHeight(UIScaleButton x, UIScaleButton y)
    {
        // Returning -1 puts x first, so higher buttons come first: y = 2 goes before y = 1. When
        // heights are equal, the larger x comes first: x = 3 goes before x = -3.
        if (x.Position.y < y.Position.y)
            return 1;
        else if (x.Position.y > y.Position.y)
            return -1;
        else
        {
            if (x.Position.x < y.Position.x)
                return 1;
            else if (x.Position.x > y.Position.x)
                return -1;
            else
                return 0;
        }
    }

    // Play the tween forward
    public void PanelEnable()
    {
        if (mStarted == true)
        {
            if (mInitDone == false)
                Init();

            StartCoroutine(ScaleTransform());
        }

        visible = true;
    }

    // Reset the scale of these buttons
    public void PanelDisable()
    {
        // Clearing visible makes any UIButtonScaleLoop that watches this panel stop its loop. The
        // tweens stay enabled here, unlike in OnDisable.
        visible = false;

        if (tweenTargets.Count > 0)
        {
            foreach (UIScaleButton s in tweenTargets)
            {
                if (s.Trans != null)
                {
                    TweenScale scaleComponent = s.Trans.GetComponent <TweenScale>();

                    if (scaleComponent != null)
                        scaleComponent.scale = s.Scale;
                }
            }
        }
    }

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

        // cascade
        if (alwaysReinitialize)
            Init();

        // Each pulse is started without waiting for it to end, so the pulses overlap. With a 0.4 s
        // pulse and a 0.1 s delay, up to four buttons animate at once. While the panel is away
        // from its local origin, buttons are skipped with no delay.
        foreach (UIScaleButton s in tweenTargets)
        {
            if (transform.localPosition == Vector3.zero)
            { 
                StartCoroutine(Scale(s));
                yield return new WaitForSeconds(cascadeDelay);
            }
        }
    }

    IEnumerator Scale(UIScaleButton s)
    {
        TweenScale.Begin(s.Trans.gameObject, scaleDuration, Vector3.Scale(s.Scale, scaleTo)).method = UITweener.Method.EaseInOut;
        yield return new WaitForSeconds(scaleDuration);

        TweenScale.Begin(s.Trans.gameObject, scaleDuration, s.Scale).method = UITweener.Method.EaseInOut;
        yield return new WaitForSeconds(scaleDuration);
    }
}
