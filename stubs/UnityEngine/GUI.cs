// Headless stand-in for the game engine's immediate-mode GUI (GUI, GUILayout, styles, Event): plain state, clicks come from Event.current.
using System;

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
        public string commandName { get; set; } = "";
        public bool shift => (modifiers & EventModifiers.Shift) != 0;
        public bool control => (modifiers & EventModifiers.Control) != 0;
        public bool alt => (modifiers & EventModifiers.Alt) != 0;
        public bool command => (modifiers & EventModifiers.Command) != 0;
        public bool isMouse => type == EventType.MouseDown || type == EventType.MouseUp || type == EventType.MouseMove || type == EventType.MouseDrag || type == EventType.ContextClick;
        public bool isKey => type == EventType.KeyDown || type == EventType.KeyUp;

        public Event() { }
        public Event(Event other)
        {
            type = other.type; rawType = other.rawType; mousePosition = other.mousePosition; delta = other.delta; button = other.button;
            clickCount = other.clickCount; modifiers = other.modifiers; keyCode = other.keyCode; character = other.character;
        }

        public void Use() { type = EventType.Used; }
        public EventType GetTypeForControl(int controlID) => type;
        public static Event KeyboardEvent(string key)
        {
            var e = new Event { type = EventType.KeyDown };
            if (Enum.TryParse(key, true, out KeyCode k)) e.keyCode = k;
            return e;
        }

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
            else e.type = EventType.Repaint;
            e.rawType = e.type;
            if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift)) e.modifiers |= EventModifiers.Shift;
            if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl)) e.modifiers |= EventModifiers.Control;
            if (Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt)) e.modifiers |= EventModifiers.Alt;
            _lastMouse = m;
            _hadMouse = true;
            current = e;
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
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
        public int horizontal => left + right;
        public int vertical => top + bottom;
        public Rect Add(Rect r) => new Rect(r.x - left, r.y - top, r.width + horizontal, r.height + vertical);
        public Rect Remove(Rect r) => new Rect(r.x + left, r.y + top, r.width - horizontal, r.height - vertical);
    }

    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor = Color.black;
        internal GUIStyleState Copy() => new GUIStyleState { background = background, textColor = textColor };
    }

    public class GUIContent
    {
        public string text { get; set; } = "";
        public Texture image { get; set; }
        public string tooltip { get; set; } = "";
        public static GUIContent none => new GUIContent("");
        public GUIContent() { }
        public GUIContent(string text) { this.text = text ?? ""; }
        public GUIContent(Texture image) { this.image = image; }
        public GUIContent(string text, Texture image) : this(text) { this.image = image; }
        public GUIContent(string text, string tooltip) : this(text) { this.tooltip = tooltip ?? ""; }
        public GUIContent(Texture image, string tooltip) : this(image) { this.tooltip = tooltip ?? ""; }
        public GUIContent(string text, Texture image, string tooltip) : this(text, image) { this.tooltip = tooltip ?? ""; }
        public GUIContent(GUIContent src) { text = src.text; image = src.image; tooltip = src.tooltip; }
        public override string ToString() => text;
    }

    public class GUIStyle
    {
        public string name { get; set; } = "";
        public GUIStyleState normal { get; set; } = new GUIStyleState();
        public GUIStyleState hover { get; set; } = new GUIStyleState();
        public GUIStyleState active { get; set; } = new GUIStyleState();
        public GUIStyleState focused { get; set; } = new GUIStyleState();
        public GUIStyleState onNormal { get; set; } = new GUIStyleState();
        public GUIStyleState onHover { get; set; } = new GUIStyleState();
        public GUIStyleState onActive { get; set; } = new GUIStyleState();
        public GUIStyleState onFocused { get; set; } = new GUIStyleState();
        public RectOffset border { get; set; } = new RectOffset();
        public RectOffset margin { get; set; } = new RectOffset();
        public RectOffset padding { get; set; } = new RectOffset();
        public RectOffset overflow { get; set; } = new RectOffset();
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; }
        public TextAnchor alignment { get; set; }
        public TextClipping clipping { get; set; }
        public ImagePosition imagePosition { get; set; }
        public Vector2 contentOffset { get; set; }
        public bool wordWrap { get; set; }
        public bool richText { get; set; }
        public bool stretchWidth { get; set; } = true;
        public bool stretchHeight { get; set; }
        public float fixedWidth { get; set; }
        public float fixedHeight { get; set; }
        public float lineHeight => fontSize > 0 ? fontSize : 16f;
        public static GUIStyle none => new GUIStyle();

        public GUIStyle() { }
        public GUIStyle(GUIStyle other)
        {
            if (other == null) return;
            name = other.name;
            normal = other.normal.Copy(); hover = other.hover.Copy(); active = other.active.Copy(); focused = other.focused.Copy();
            onNormal = other.onNormal.Copy(); onHover = other.onHover.Copy(); onActive = other.onActive.Copy(); onFocused = other.onFocused.Copy();
            border = new RectOffset(other.border.left, other.border.right, other.border.top, other.border.bottom);
            margin = new RectOffset(other.margin.left, other.margin.right, other.margin.top, other.margin.bottom);
            padding = new RectOffset(other.padding.left, other.padding.right, other.padding.top, other.padding.bottom);
            overflow = new RectOffset(other.overflow.left, other.overflow.right, other.overflow.top, other.overflow.bottom);
            fontSize = other.fontSize; fontStyle = other.fontStyle; alignment = other.alignment; clipping = other.clipping;
            imagePosition = other.imagePosition; contentOffset = other.contentOffset; wordWrap = other.wordWrap; richText = other.richText;
            stretchWidth = other.stretchWidth; stretchHeight = other.stretchHeight; fixedWidth = other.fixedWidth; fixedHeight = other.fixedHeight;
        }
        public Vector2 CalcSize(GUIContent content)
        {
            string t = content != null ? content.text ?? "" : "";
            return new Vector2(t.Length * lineHeight * 0.5f + padding.horizontal, lineHeight + padding.vertical);
        }
        public float CalcHeight(GUIContent content, float width) => CalcSize(content).y;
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
        public GUIStyle GetStyle(string styleName) => FindStyle(styleName) ?? new GUIStyle { name = styleName };
    }

    public class GUIText : Behaviour
    {
        public string text { get; set; } = "";
        public Material material { get; set; }
        public Color color { get; set; } = Color.white;
        public Vector2 pixelOffset { get; set; }
        public TextAnchor anchor { get; set; }
        public TextAlignment alignment { get; set; }
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; }
        public float lineSpacing { get; set; } = 1f;
    }

    public enum TextAlignment { Left, Center, Right }

    public class GUITexture : Behaviour
    {
        public Texture texture { get; set; }
        public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Rect pixelInset { get; set; }
    }

    public static class GUIUtility
    {
        static int _nextId = 1;
        public static int hotControl { get; set; }
        public static int keyboardControl { get; set; }
        public static int GetControlID(FocusType focus) => _nextId++;
        public static int GetControlID(FocusType focus, Rect position) => _nextId++;
        public static int GetControlID(int hint, FocusType focus) => _nextId++;
        public static int GetControlID(int hint, FocusType focus, Rect position) => _nextId++;
        public static void RotateAroundPivot(float angle, Vector2 pivot)
        {
            Vector3 p = new Vector3(pivot.x, pivot.y, 0f);
            GUI.matrix = Matrix4x4.Translate(p) * Matrix4x4.Rotate(Quaternion.Euler(0f, 0f, angle)) * Matrix4x4.Translate(-p) * GUI.matrix;
        }
        public static void ScaleAroundPivot(Vector2 scale, Vector2 pivot)
        {
            Vector3 p = new Vector3(pivot.x, pivot.y, 0f);
            GUI.matrix = Matrix4x4.Translate(p) * Matrix4x4.Scale(new Vector3(scale.x, scale.y, 1f)) * Matrix4x4.Translate(-p) * GUI.matrix;
        }
        public static Vector2 GUIToScreenPoint(Vector2 p) => GUI.matrix.MultiplyPoint3x4(p);
        public static Vector2 ScreenToGUIPoint(Vector2 p) => GUI.matrix.inverse.MultiplyPoint3x4(p);
    }

    public static class GUI
    {
        static GUISkin _skin;
        public static GUISkin skin { get => _skin ?? (_skin = new GUISkin { name = "Default Skin" }); set => _skin = value; }
        public static Color color { get; set; } = Color.white;
        public static Color contentColor { get; set; } = Color.white;
        public static Color backgroundColor { get; set; } = Color.white;
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
        public static int depth { get; set; }
        public static bool enabled { get; set; } = true;
        public static bool changed { get; set; }
        public static string tooltip { get; set; } = "";

        // True when this frame's event is a mouse release inside the rect (in GUI coordinates).
        static bool Clicked(Rect r)
        {
            var e = Event.current;
            if (!enabled || e == null || e.type != EventType.MouseUp) return false;
            if (!r.Contains(GUIUtility.ScreenToGUIPoint(e.mousePosition))) return false;
            e.Use();
            changed = true;
            return true;
        }

        public static void Label(Rect r, string text) { }
        public static void Label(Rect r, string text, GUIStyle style) { }
        public static void Label(Rect r, GUIContent content) { }
        public static void Label(Rect r, GUIContent content, GUIStyle style) { }
        public static void Label(Rect r, Texture image) { }
        public static void Box(Rect r, string text) { }
        public static void Box(Rect r, string text, GUIStyle style) { }
        public static void Box(Rect r, GUIContent content) { }
        public static void Box(Rect r, GUIContent content, GUIStyle style) { }
        public static void Box(Rect r, Texture image) { }
        public static void DrawTexture(Rect r, Texture image) { }
        public static void DrawTexture(Rect r, Texture image, ScaleMode mode) { }
        public static void DrawTexture(Rect r, Texture image, ScaleMode mode, bool alphaBlend) { }
        public static void DrawTexture(Rect r, Texture image, ScaleMode mode, bool alphaBlend, float aspect) { }
        public static void DrawTextureWithTexCoords(Rect r, Texture image, Rect texCoords) { }
        public static bool Button(Rect r, string text) => Clicked(r);
        public static bool Button(Rect r, string text, GUIStyle style) => Clicked(r);
        public static bool Button(Rect r, GUIContent content) => Clicked(r);
        public static bool Button(Rect r, GUIContent content, GUIStyle style) => Clicked(r);
        public static bool Button(Rect r, Texture image) => Clicked(r);
        public static bool Button(Rect r, Texture image, GUIStyle style) => Clicked(r);
        public static bool RepeatButton(Rect r, string text) => Clicked(r);
        public static bool RepeatButton(Rect r, string text, GUIStyle style) => Clicked(r);
        public static bool Toggle(Rect r, bool value, string text) => Clicked(r) ? !value : value;
        public static bool Toggle(Rect r, bool value, string text, GUIStyle style) => Clicked(r) ? !value : value;
        public static bool Toggle(Rect r, bool value, GUIContent content) => Clicked(r) ? !value : value;
        public static bool Toggle(Rect r, bool value, GUIContent content, GUIStyle style) => Clicked(r) ? !value : value;
        public static string TextField(Rect r, string text) => text;
        public static string TextField(Rect r, string text, int maxLength) => text;
        public static string TextField(Rect r, string text, GUIStyle style) => text;
        public static string TextArea(Rect r, string text) => text;
        public static string PasswordField(Rect r, string password, char mask) => password;
        public static float HorizontalSlider(Rect r, float value, float left, float right) => value;
        public static float VerticalSlider(Rect r, float value, float top, float bottom) => value;
        public static int Toolbar(Rect r, int selected, string[] texts) => SelectionGrid(r, selected, texts, texts.Length);
        public static int Toolbar(Rect r, int selected, GUIContent[] contents) => SelectionGrid(r, selected, contents, contents.Length);
        public static int SelectionGrid(Rect r, int selected, string[] texts, int xCount) => Grid(r, selected, texts.Length, xCount);
        public static int SelectionGrid(Rect r, int selected, string[] texts, int xCount, GUIStyle style) => Grid(r, selected, texts.Length, xCount);
        public static int SelectionGrid(Rect r, int selected, GUIContent[] contents, int xCount) => Grid(r, selected, contents.Length, xCount);
        public static int SelectionGrid(Rect r, int selected, GUIContent[] contents, int xCount, GUIStyle style) => Grid(r, selected, contents.Length, xCount);
        static int Grid(Rect r, int selected, int count, int xCount)
        {
            if (count <= 0 || xCount <= 0) return selected;
            var e = Event.current;
            if (e == null || e.type != EventType.MouseUp) return selected;
            Vector2 p = GUIUtility.ScreenToGUIPoint(e.mousePosition);
            if (!r.Contains(p)) return selected;
            int rows = (count + xCount - 1) / xCount;
            int col = Mathf.Clamp((int)((p.x - r.x) / (r.width / xCount)), 0, xCount - 1);
            int row = Mathf.Clamp((int)((p.y - r.y) / (r.height / rows)), 0, rows - 1);
            int i = row * xCount + col;
            if (i >= count) return selected;
            e.Use();
            changed = true;
            return i;
        }
        public static void BeginGroup(Rect r) { }
        public static void BeginGroup(Rect r, string text) { }
        public static void BeginGroup(Rect r, GUIStyle style) { }
        public static void EndGroup() { }
        public static Vector2 BeginScrollView(Rect r, Vector2 scroll, Rect view) => scroll;
        public static void EndScrollView() { }
        public static void FocusControl(string name) { }
        public static void SetNextControlName(string name) { }
        public static string GetNameOfFocusedControl() => "";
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
        public static void Box(string text, params GUILayoutOption[] options) { }
        public static bool Button(string text, params GUILayoutOption[] options) => false;
        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) => false;
        public static bool Toggle(bool value, string text, params GUILayoutOption[] options) => value;
        public static string TextField(string text, params GUILayoutOption[] options) => text;
        public static void Space(float pixels) { }
        public static void FlexibleSpace() { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        public static void BeginArea(Rect r) { }
        public static void EndArea() { }
        public static Vector2 BeginScrollView(Vector2 scroll, params GUILayoutOption[] options) => scroll;
        public static void EndScrollView() { }
    }
}
