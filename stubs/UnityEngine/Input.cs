// Headless stand-in for the game engine's Input, Screen and device types; the host sets the state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Ampersand = 38, Quote = 39, LeftParen = 40, RightParen = 41,
        Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
        LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadPeriod = 266, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter, KeypadEquals,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        Numlock = 300, CapsLock = 301, ScrollLock = 302, RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Menu = 319,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    /// <summary>
    /// This stub's Touch carries only a position. Unity's Touch also has fingerId, phase,
    /// deltaPosition and other fields.
    /// </summary>
    public struct Touch
    {
        public Vector2 position { get; set; }
    }

    public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

    public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, Landscape = 3, LandscapeRight = 4, AutoRotation = 5 }

    public static class Input
    {
        static readonly bool[] _held = new bool[3], _down = new bool[3], _up = new bool[3];
        static readonly HashSet<KeyCode> _keys = new HashSet<KeyCode>(), _keysDown = new HashSet<KeyCode>(), _keysUp = new HashSet<KeyCode>();
        static Touch[] _touches = new Touch[0];

        public static Vector3 mousePosition { get; private set; }
        public static DeviceOrientation deviceOrientation { get; set; } = DeviceOrientation.Portrait;
        public static string inputString { get; set; } = "";

        // Host: move the mouse and press/release a button (0 left, 1 right, 2 middle).
        public static void SetMouse(Vector3 pos, bool down, int button = 0)
        {
            mousePosition = pos;
            if (button < 0 || button > 2) return;
            if (down && !_held[button]) _down[button] = true;
            if (!down && _held[button]) _up[button] = true;
            _held[button] = down;
        }

        // Host: press or release a key.
        public static void SetKey(KeyCode key, bool down)
        {
            if (down && _keys.Add(key)) _keysDown.Add(key);
            if (!down && _keys.Remove(key)) _keysUp.Add(key);
        }

        internal static void EndFrame()
        {
            for (int i = 0; i < 3; i++) { _down[i] = false; _up[i] = false; }
            _keysDown.Clear();
            _keysUp.Clear();
            inputString = "";
        }

        internal static bool AnyButtonDown(out int button) { for (int i = 0; i < 3; i++) if (_down[i]) { button = i; return true; } button = 0; return false; }
        internal static bool AnyButtonUp(out int button) { for (int i = 0; i < 3; i++) if (_up[i]) { button = i; return true; } button = 0; return false; }
        internal static bool AnyButtonHeld(out int button) { for (int i = 0; i < 3; i++) if (_held[i]) { button = i; return true; } button = 0; return false; }
        internal static KeyCode FirstKeyDown() { foreach (var k in _keysDown) return k; return KeyCode.None; }

        public static bool GetMouseButton(int b) => b >= 0 && b < 3 && _held[b];
        public static bool GetMouseButtonDown(int b) => b >= 0 && b < 3 && _down[b];

        /// <summary>
        /// Only Mouse0 to Mouse2 are mapped to button state. Unity also reports Mouse3 to Mouse6
        /// from extra mouse buttons, but here those keys are held only if the host pressed them
        /// through SetKey.
        /// </summary>
        static bool MouseKey(KeyCode k, bool[] state) => k >= KeyCode.Mouse0 && k <= KeyCode.Mouse2 && state[k - KeyCode.Mouse0];
        public static bool GetKey(KeyCode k) => _keys.Contains(k) || MouseKey(k, _held);

        public static Touch[] touches => (Touch[])_touches.Clone();
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }
        public override string ToString() => width + " x " + height + " @ " + refreshRate + "Hz";
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        /// <summary>
        /// Width, height and dpi are plain settable values with fixed defaults in this stub. In
        /// Unity they are read-only and come from the device or window.
        /// </summary>
        public static int width { get; set; } = 480;
        public static int height { get; set; } = 800;
        public static float dpi { get; set; } = 240f;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        /// <summary>
        /// The refresh rate is always 60 here, whereas Unity reports the display's actual rate.
        /// </summary>
        public static Resolution currentResolution => new Resolution { width = width, height = height, refreshRate = 60 };
    }
}
