// Headless stand-in for the NGUI UI asset: widgets, panels, slider, input and tooltip (plain state).
using System;
using System.Text.RegularExpressions;
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
    Color mColor = Color.white;

    public int depth;

    public Color color { get { return mColor; } set { mColor = value; } }

    public float alpha
    {
        get { return mColor.a; }
        set { Color c = mColor; c.a = value; mColor = c; }
    }
}

public class UILabel : UIWidget
{
    string mText = "";

    public int lineWidth;

    public string text { get { return mText; } set { mText = value ?? ""; } }

    // Printed size in font-size units: about half a unit per visible character, one per line.
    public Vector2 relativeSize
    {
        get
        {
            string plain = Regex.Replace(mText, @"\[([0-9A-Fa-f]{6}|-)\]", "");
            if (plain.Length == 0) return new Vector2(1f, 1f);
            string[] lines = plain.Split('\n');
            int longest = 0;
            foreach (string l in lines) longest = Math.Max(longest, l.Length);
            return new Vector2(Math.Max(1f, longest * 0.5f), lines.Length);
        }
    }
}

public class UISprite : UIWidget
{
    float mFillAmount = 1f;

    public string spriteName;

    public float fillAmount { get { return mFillAmount; } set { mFillAmount = Math.Clamp(value, 0f, 1f); } }
}

public class UISlicedSprite : UISprite
{
}

public class UIPanel : MonoBehaviour
{
    public float alpha = 1f;

    public void Refresh() { }
}

public class UISlider : MonoBehaviour
{
    float mValue = 1f;

    public float sliderValue { get { return mValue; } set { mValue = Math.Clamp(value, 0f, 1f); } }
}

public class UIInput : MonoBehaviour
{
    string mText = "";

    public UILabel label;

    public string text
    {
        get { return label != null ? label.text : mText; }
        set { mText = value ?? ""; if (label != null) label.text = mText; }
    }
}

// The tooltip shown is kept in the statics (CurrentText is null while hidden) and mirrored on the
// instance: its `text` label gets the text, `icon` the sprite name, and the object moves to the
// position given.
public class UITooltip : MonoBehaviour
{
    static UITooltip mInstance;

    public static string CurrentText;
    public static string CurrentSprite;
    public static Vector3 CurrentPosition;

    public UILabel text;
    public UISprite icon;

    void Awake()
    {
        mInstance = this;
        if (text == null) text = GetComponentInChildren<UILabel>();
        Apply(true);
    }

    // The shown text goes with the tooltip (for example when the scene is unloaded).
    void OnDestroy()
    {
        if (mInstance != this) return;
        mInstance = null;
        CurrentText = null;
        CurrentSprite = null;
    }

    public static void ShowText(string tooltipText)
    {
        CurrentText = string.IsNullOrEmpty(tooltipText) ? null : tooltipText;
        if (CurrentText == null) CurrentSprite = null;
        if (mInstance != null) mInstance.Apply(false);
    }

    // position: world point the tooltip is placed at; spriteName: the atlas sprite shown beside the text.
    public static void ShowText(string tooltipText, Vector3 position, string spriteName)
    {
        CurrentText = string.IsNullOrEmpty(tooltipText) ? null : tooltipText;
        CurrentSprite = CurrentText == null ? null : spriteName;
        CurrentPosition = position;
        if (mInstance != null) mInstance.Apply(true);
    }

    void Apply(bool move)
    {
        bool show = CurrentText != null;
        if (text != null)
        {
            text.text = show ? CurrentText : "";
            text.alpha = show ? 1f : 0f;
        }
        if (icon != null)
        {
            if (show && !string.IsNullOrEmpty(CurrentSprite)) icon.spriteName = CurrentSprite;
            icon.alpha = show ? 1f : 0f;
        }
        if (move && show) transform.position = CurrentPosition;
    }
}
