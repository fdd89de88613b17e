// Part of the stand-in for the Unity engine: input, screen and device, as state the host and tests set.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
        public Vector2 position { get; set; }
    }

    public static class Input
    {
        public static Touch[] touches { get; set; } = new Touch[0];
        public static Vector3 mousePosition { get; set; }

        /// <summary>Names of the buttons held down, mouse buttons held down, and axis values.</summary>
        public static readonly HashSet<string> buttons = new HashSet<string>();
        public static readonly HashSet<int> mouseButtons = new HashSet<int>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetButton(string buttonName) { return buttons.Contains(buttonName); }
        public static bool GetMouseButton(int button) { return mouseButtons.Contains(button); }
        public static float GetAxisRaw(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }

    public static class SystemInfo
    {
        public static string deviceModel { get; set; } = "Console host";
    }

    /// <summary>The languages the game knows, by Unity's names.</summary>
    public enum SystemLanguage
    {
        Arabic = 1, Chinese = 6, English = 10, French = 14, German = 15, Hebrew = 17, Italian = 21,
        Japanese = 22, Korean = 23, Portuguese = 28, Russian = 30, Spanish = 34, Unknown = 42
    }
}
