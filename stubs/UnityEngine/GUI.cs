// Headless stand-in for the game engine's immediate-mode GUI (GUI, GUILayout, styles, Event): plain state, clicks and typed characters come from Event.current.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum EventType
    {
        MouseDown = 0, MouseUp = 1, MouseMove = 2, MouseDrag = 3, KeyDown = 4, KeyUp = 5, ScrollWheel = 6, Repaint = 7,
        Layout = 8, DragUpdated = 9, DragPerform = 10, Ignore = 11, Used = 12, ValidateCommand = 13, ExecuteCommand = 14,
        DragExited = 15, ContextClick = 16
    }

    [Flags]
    public enum EventModifiers { None = 0, Shift = 1, Control = 2, Alt = 4, Command = 8, Numeric = 16, CapsLock = 32, FunctionKey = 64 }

    public class Event
    {
        static Vector3 _lastMouse;
        static bool _hadMouse;

        public static Event current { get; set; }

        public EventType type { get; set; } = EventType.Layout;
        public EventType rawType { get; private set; } = EventType.Layout;
        public Vector2 mousePosition { get; set; }
        public Vector2 delta { get; set; }
        public int button { get; set; }
        public int clickCount { get; set; }
        public EventModifiers modifiers { get; set; }
        public KeyCode keyCode { get; set; }
        public char character { get; set; }

        public Event() { }

        public void Use() { type = EventType.Used; }

        // Called once a frame before OnGUI: one event built from the mouse (and keys) of this frame.
        internal static void UpdateFromInput()
        {
            Vector3 m = Input.mousePosition;
            var e = new Event { mousePosition = new Vector2(m.x, Screen.height - m.y) };
            e.delta = _hadMouse ? new Vector2(m.x - _lastMouse.x, _lastMouse.y - m.y) : Vector2.zero;
            bool moved = _hadMouse && (m - _lastMouse).sqrMagnitude > 0f;
            if (Input.AnyButtonDown(out int b)) { e.type = EventType.MouseDown; e.button = b; e.clickCount = 1; }
            else if (Input.AnyButtonUp(out b)) { e.type = EventType.MouseUp; e.button = b; e.clickCount = 1; }
            else if (Input.AnyButtonHeld(out b) && moved) { e.type = EventType.MouseDrag; e.button = b; }
            else if (Input.FirstKeyDown() != KeyCode.None) { e.type = EventType.KeyDown; e.keyCode = Input.FirstKeyDown(); }
            else if (Input.inputString.Length > 0) { e.type = EventType.KeyDown; e.character = Input.inputString[0]; }
            else e.type = EventType.Repaint;
            e.rawType = e.type;
            if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift)) e.modifiers |= EventModifiers.Shift;
            if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl)) e.modifiers |= EventModifiers.Control;
            if (Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt)) e.modifiers |= EventModifiers.Alt;
            _lastMouse = m;
            _hadMouse = true;
            current = e;
            GUI.Drawn.Clear();
        }
    }

    public enum FocusType { Native = 0, Keyboard = 1, Passive = 2 }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
    public enum TextClipping { Overflow, Clip }
    public enum ImagePosition { ImageLeft, ImageAbove, ImageOnly, TextOnly }

    public class RectOffset
    {
        public int left, right, top, bottom;
        public RectOffset() { }
    }

    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor = Color.black;
    }

    public class GUIContent
    {
        public string text { get; set; } = "";
        public string tooltip { get; set; } = "";
        public static GUIContent none => new GUIContent("");
        public GUIContent(string text) { this.text = text ?? ""; }
        public override string ToString() => text;
    }

    public class GUIStyle
    {
        public string name { get; set; } = "";
        public GUIStyleState normal { get; set; } = new GUIStyleState();
        public GUIStyleState hover { get; set; } = new GUIStyleState();
        public GUIStyleState onHover { get; set; } = new GUIStyleState();
        public RectOffset padding { get; set; } = new RectOffset();
        public static GUIStyle none => new GUIStyle();

        public GUIStyle() { }
        /// <summary>
        /// A style name the skin lacks silently gives a new empty style with that name, while
        /// Unity's lookup logs that the style cannot be found.
        /// </summary>
        public static implicit operator GUIStyle(string styleName) => GUI.skin.FindStyle(styleName) ?? new GUIStyle { name = styleName };
    }

    public class GUISkin : Object
    {
        public GUIStyle box { get; set; } = new GUIStyle { name = "box" };
        public GUIStyle label { get; set; } = new GUIStyle { name = "label" };
        public GUIStyle button { get; set; } = new GUIStyle { name = "button" };
        public GUIStyle toggle { get; set; } = new GUIStyle { name = "toggle" };
        public GUIStyle textField { get; set; } = new GUIStyle { name = "textfield" };
        public GUIStyle textArea { get; set; } = new GUIStyle { name = "textarea" };
        public GUIStyle window { get; set; } = new GUIStyle { name = "window" };
        public GUIStyle horizontalSlider { get; set; } = new GUIStyle { name = "horizontalslider" };
        public GUIStyle horizontalSliderThumb { get; set; } = new GUIStyle { name = "horizontalsliderthumb" };
        public GUIStyle verticalSlider { get; set; } = new GUIStyle { name = "verticalslider" };
        public GUIStyle verticalSliderThumb { get; set; } = new GUIStyle { name = "verticalsliderthumb" };
        public GUIStyle[] customStyles { get; set; } = new GUIStyle[0];
        public GUIStyle FindStyle(string styleName)
        {
            foreach (var s in new[] { box, label, button, toggle, textField, textArea, window, horizontalSlider, horizontalSliderThumb, verticalSlider, verticalSliderThumb })
                if (string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase)) return s;
            foreach (var s in customStyles) if (s != null && s.name == styleName) return s;
            return null;
        }
    }

    public class GUIText : Behaviour
    {
        public string text { get; set; } = "";
    }

    public enum TextAlignment { Left, Center, Right }

    public static class GUIUtility
    {
        public static void RotateAroundPivot(float angle, Vector2 pivot)
        {
            Vector3 p = new Vector3(pivot.x, pivot.y, 0f);
            GUI.matrix = Matrix4x4.Translate(p) * Matrix4x4.Rotate(Quaternion.Euler(0f, 0f, angle)) * Matrix4x4.Translate(-p) * GUI.matrix;
        }
        public static Vector2 ScreenToGUIPoint(Vector2 p) => GUI.matrix.inverse.MultiplyPoint3x4(p);
    }

    public static class GUI
    {
        static GUISkin _skin;
        public static GUISkin skin { get => _skin ?? (_skin = new GUISkin { name = "Default Skin" }); set => _skin = value; }
        public static Color color { get; set; } = Color.white;
        public static Color contentColor { get; set; } = Color.white;
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
        public static int depth { get; set; }
        public static bool enabled { get; set; } = true;
        public static bool changed { get; set; }
        public static string tooltip { get; set; } = "";

        // Host: what this frame's OnGUI drew, "<kind> at <x> <y>" (the mouse point at its middle) to its text.
        public static readonly Dictionary<string, string> Drawn = new Dictionary<string, string>();
        static Rect? _focus;

        static void Draw(Rect r, string kind, string text)
        {
            Vector3 p = matrix.MultiplyPoint3x4(new Vector3(r.x + r.width / 2, r.y + r.height / 2, 0));
            Drawn[kind + " at " + Mathf.Round(p.x) + " " + Mathf.Round(Screen.height - p.y)] = text;
        }

        // A mouse press in the field gives it the keyboard; a typed character then adds to its text, backspace takes one off.
        static string Field(Rect r, string text)
        {
            var e = Event.current;
            if (!enabled || e == null) return text;
            if (e.type == EventType.MouseDown && r.Contains(GUIUtility.ScreenToGUIPoint(e.mousePosition))) { _focus = r; e.Use(); }
            else if (e.type == EventType.KeyDown && _focus == r && (e.character != 0 || e.keyCode == KeyCode.Backspace))
            {
                // Characters only go on the end and backspace only trims the end, as there is no
                // caret or selection as in Unity. Focus is matched by equal rects, so two fields
                // with the same rect share it.
                text = e.character != 0 ? text + e.character : text.Substring(0, Math.Max(0, text.Length - 1));
                e.Use();
                changed = true;
            }
            return text;
        }

        // True when this frame's event is a mouse release inside the rect (in GUI coordinates).
        static bool Clicked(Rect r)
        {
            var e = Event.current;
            // Any release inside the rect counts, even if the press began elsewhere, whereas
            // Unity's button also needs the press to have started on it.
            if (!enabled || e == null || e.type != EventType.MouseUp) return false;
            if (!r.Contains(GUIUtility.ScreenToGUIPoint(e.mousePosition))) return false;
            e.Use();
            changed = true;
            return true;
        }

        public static void Label(Rect r, string text) { Draw(r, "label", text); }
        /// <summary>
        /// These Label overloads, Box and DrawTexture have empty bodies, so only Label(Rect,
        /// string) shows up in Drawn.
        /// </summary>
        public static void Label(Rect r, string text, GUIStyle style) { }
        public static void Label(Rect r, GUIContent content) { }
        public static void Label(Rect r, GUIContent content, GUIStyle style) { }
        public static void Label(Rect r, Texture image) { }
        public static void Box(Rect r, string text) { }
        public static void DrawTexture(Rect r, Texture image) { }
        public static bool Button(Rect r, string text) { Draw(r, "button", text); return Clicked(r); }
        /// <summary>
        /// The other Button overloads still detect clicks but record nothing in Drawn.
        /// </summary>
        public static bool Button(Rect r, string text, GUIStyle style) => Clicked(r);
        public static bool Button(Rect r, GUIContent content) => Clicked(r);
        public static bool Button(Rect r, GUIContent content, GUIStyle style) => Clicked(r);
        public static bool Button(Rect r, Texture image) => Clicked(r);
        public static bool Button(Rect r, Texture image, GUIStyle style) => Clicked(r);
        public static string TextField(Rect r, string text) { text = Field(r, text); Draw(r, "textfield", text); return text; }
        public static string PasswordField(Rect r, string password, char maskChar) { password = Field(r, password); Draw(r, "passwordfield", new string(maskChar, password.Length)); return password; }
    }

    public sealed class GUILayoutOption
    {
        internal readonly string kind; internal readonly float value;
        internal GUILayoutOption(string kind, float value) { this.kind = kind; this.value = value; }
    }

    public static class GUILayout
    {
        public static GUILayoutOption Width(float w) => new GUILayoutOption("Width", w);
        public static GUILayoutOption Height(float h) => new GUILayoutOption("Height", h);
        public static GUILayoutOption MinWidth(float w) => new GUILayoutOption("MinWidth", w);
        public static GUILayoutOption MaxWidth(float w) => new GUILayoutOption("MaxWidth", w);
        public static GUILayoutOption ExpandWidth(bool e) => new GUILayoutOption("ExpandWidth", e ? 1 : 0);
        public static GUILayoutOption ExpandHeight(bool e) => new GUILayoutOption("ExpandHeight", e ? 1 : 0);
        public static void Label(string text, params GUILayoutOption[] options) { }
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { }
        public static void Label(GUIContent content, params GUILayoutOption[] options) { }
        public static void Label(Texture image, params GUILayoutOption[] options) { }
        /// <summary>
        /// GUILayout buttons always return false and its labels draw nothing; Unity lays them out
        /// and reports clicks.
        /// </summary>
        public static bool Button(string text, params GUILayoutOption[] options) => false;
        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) => false;
    }
}
