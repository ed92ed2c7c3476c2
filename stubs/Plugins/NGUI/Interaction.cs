// Headless stand-in for the NGUI UI asset: buttons, checkbox, popup list, event listener, drag helpers, NGUITools.
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
    public static bool GetActive(GameObject go)
    {
        return go != null && go.active;
    }

    // As NGUI 2.x on the nested active state: activating sets the object active and, when none of
    // its children is active itself (a tree switched off whole), activates them the same way;
    // deactivating switches off the object only, so its subtree goes inactive and keeps its flags.
    public static void SetActive(GameObject go, bool state)
    {
        if (go == null) return;
        if (state) Activate(go.transform);
        else go.SetActive(false);
    }

    static void Activate(Transform t)
    {
        t.gameObject.SetActive(true);
        foreach (Transform child in t)
            if (child.gameObject.activeSelf) return;
        foreach (Transform child in t) Activate(child);
    }

    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null) return null;
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T comp = t.GetComponent<T>();
            if (comp != null) return comp;
        }
        return null;
    }

    // Components of type T on root and every descendant, inactive ones included.
    internal static List<T> FindAll<T>(Transform root, List<T> list = null) where T : Component
    {
        if (list == null) list = new List<T>();
        list.AddRange(root.GetComponents<T>());
        foreach (Transform child in root) FindAll(child, list);
        return list;
    }
}

public class UIButton : MonoBehaviour
{
    bool mEnabled = true;

    // Plain state, mirrored on the object's collider (if any) so that it no longer takes clicks.
    public bool isEnabled
    {
        get { return mEnabled; }
        // Only the collider follows the state here; NGUI's UIButton also tints the target with its
        // disabled color.
        set
        {
            mEnabled = value;
            Collider col = GetComponent<Collider>();
            if (col != null) col.enabled = value;
        }
    }
}

/// <summary>
/// Only the fields are kept, so nothing scales on hover or press; NGUI's UIButtonScale tweens
/// tweenTarget's scale over duration.
/// </summary>
public class UIButtonScale : MonoBehaviour
{
    public Transform tweenTarget;
    public float duration = 0.2f;
}

/// <summary>
/// The body is empty, so clicks play no sound, whereas NGUI's UIButtonSound plays its audio clip on
/// its trigger.
/// </summary>
public class UIButtonSound : MonoBehaviour
{
}

public class UIButtonMessage : MonoBehaviour
{
    public enum Trigger { OnClick, OnMouseOver, OnMouseOut, OnPress, OnRelease, OnDoubleClick }

    public GameObject target;
    public string functionName;
    public Trigger trigger = Trigger.OnClick;
    public bool includeChildren = false;

    void OnClick() { if (enabled && trigger == Trigger.OnClick) Send(); }

    void OnDoubleClick() { if (enabled && trigger == Trigger.OnDoubleClick) Send(); }

    void OnPress(bool isPressed)
    {
        if (enabled && ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease))) Send();
    }

    void OnHover(bool isOver)
    {
        if (enabled && ((isOver && trigger == Trigger.OnMouseOver) || (!isOver && trigger == Trigger.OnMouseOut))) Send();
    }

    void Send()
    {
        if (string.IsNullOrEmpty(functionName)) return;
        if (target == null) target = gameObject;
        if (includeChildren)
        {
            foreach (Transform t in target.GetComponentsInChildren<Transform>())
                t.gameObject.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
        }
        else target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}

public class UICheckbox : MonoBehaviour
{
    public delegate void OnStateChange(bool state);

    public UISprite checkSprite;
    public GameObject eventReceiver;
    public string functionName = "OnActivate";
    public bool startsChecked = true;
    public Transform radioButtonRoot;
    public bool optionCanBeNone = false;
    public OnStateChange onStateChange;

    bool mChecked = true;
    bool mStarted;

    // A checked radio button cannot be unchecked from code or by a click (unless optionCanBeNone).
    public bool isChecked
    {
        get { return mChecked; }
        set { if (radioButtonRoot == null || value || optionCanBeNone || !mStarted) Set(value); }
    }

    void Awake()
    {
        mChecked = startsChecked;
        if (checkSprite != null) checkSprite.alpha = startsChecked ? 1f : 0f;
    }

    void Start()
    {
        if (eventReceiver == null) eventReceiver = gameObject;
        mChecked = !startsChecked;
        mStarted = true;
        Set(startsChecked);
    }

    void OnClick()
    {
        if (enabled) isChecked = !isChecked;
    }

    void Set(bool state)
    {
        if (!mStarted)
        {
            mChecked = state;
            startsChecked = state;
            if (checkSprite != null) checkSprite.alpha = state ? 1f : 0f;
            return;
        }
        if (mChecked == state) return;

        if (radioButtonRoot != null && state)
        {
            foreach (UICheckbox cb in NGUITools.FindAll<UICheckbox>(radioButtonRoot))
                if (cb != this && cb.radioButtonRoot == radioButtonRoot) cb.Set(false);
        }

        mChecked = state;
        if (checkSprite != null) checkSprite.alpha = state ? 1f : 0f;
        if (onStateChange != null) onStateChange(state);
        if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
            eventReceiver.SendMessage(functionName, state, SendMessageOptions.DontRequireReceiver);
    }
}

// Headless: the list never opens; the host picks an item by setting `selection`.
public class UIPopupList : MonoBehaviour
{
    public delegate void OnSelectionChange(string item);

    public List<string> items = new List<string>();
    public UILabel textLabel;
    public GameObject eventReceiver;
    public string functionName = "OnSelectionChange";
    public OnSelectionChange onSelectionChange;

    string mSelectedItem;
    bool mStarted;

    public bool isOpen { get { return false; } }

    // Before Start only the value is kept; from Start on a change updates textLabel and notifies.
    public string selection
    {
        get { return mSelectedItem; }
        set
        {
            if (!mStarted) { mSelectedItem = value; return; }
            if (mSelectedItem == value) return;
            mSelectedItem = value;
            if (textLabel != null) textLabel.text = value;
            if (onSelectionChange != null) onSelectionChange(value);
            if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
                eventReceiver.SendMessage(functionName, value, SendMessageOptions.DontRequireReceiver);
        }
    }

    void Awake()
    {
        if (string.IsNullOrEmpty(mSelectedItem) && items.Count > 0) mSelectedItem = items[0];
        if (textLabel != null && mSelectedItem != null) textLabel.text = mSelectedItem;
    }

    void Start()
    {
        mStarted = true;
        string s = mSelectedItem;
        mSelectedItem = null;
        selection = s;
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;

    void OnClick() { if (onClick != null) onClick(gameObject); }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}

public class UIDraggablePanel : MonoBehaviour
{
    /// <summary>
    /// Both bodies are empty, so pressing starts no drag and ResetPosition does not move the
    /// contents, unlike NGUI, where the panel scrolls and resets.
    /// </summary>
    public void Press(bool pressed) { }

    public void ResetPosition() { }
}

public class UIDraggableCamera : MonoBehaviour
{
    /// <summary>
    /// Press, Drag and Scroll do nothing, so the camera never moves; NGUI's UIDraggableCamera moves
    /// it by the drag and scroll amounts.
    /// </summary>
    public void Press(bool isPressed) { }

    public void Drag(Vector2 delta) { }

    public void Scroll(float delta) { }
}
