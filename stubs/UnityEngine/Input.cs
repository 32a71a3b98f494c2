// Stand-in for Unity: Input and KeyCode; the host presses, holds and releases keys and moves the mouse between frames.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, C = 99, X = 120, Z = 122,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        RightShift = 303, LeftShift = 304,
        Mouse0 = 323, Mouse1 = 324
    }

    public static class Input
    {
        static HashSet<KeyCode> _held = new HashSet<KeyCode>(), _down = new HashSet<KeyCode>(), _up = new HashSet<KeyCode>();
        static float _wheel;

        public static Vector3 mousePosition { get; set; }

        public static bool GetKey(KeyCode _k) { return _held.Contains(_k); }
        public static bool GetKeyDown(KeyCode _k) { return _down.Contains(_k); }
        public static bool GetKeyUp(KeyCode _k) { return _up.Contains(_k); }
        /// <summary>
        /// Matches KeyCode names, so "z" works but "up" gives false; Unity accepts its own key
        /// names such as "up" and throws on unknown ones.
        /// </summary>
        public static bool GetKeyUp(string _k) { return GetKeyUp(Code(_k)); }
        public static bool GetMouseButton(int _b) { return GetKey(KeyCode.Mouse0 + _b); }
        public static bool GetMouseButtonUp(int _b) { return GetKeyUp(KeyCode.Mouse0 + _b); }
        public static float GetAxis(string _axis) { return _axis == "Mouse ScrollWheel" ? _wheel : 0; }

        static KeyCode Code(string _k) { return Enum.TryParse(_k, true, out KeyCode _c) ? _c : KeyCode.None; }

        // host side: what happens before the next frame
        public static void Press(KeyCode _k) { if (_held.Add(_k)) { _down.Add(_k); } }
        public static void Release(KeyCode _k) { if (_held.Remove(_k)) { _up.Add(_k); } }
        public static void Wheel(float _d) { _wheel = _d; }

        internal static void Next() { _down.Clear(); _up.Clear(); _wheel = 0; }
        internal static void Clear() { _held.Clear(); Next(); mousePosition = Vector3.zero; }
    }
}
