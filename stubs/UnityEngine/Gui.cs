// Part of the stand-in for the Unity engine: immediate-mode GUI and GUIText; nothing is drawn.

namespace UnityEngine
{
    public enum FontStyle { Normal, Bold }

    public class GUIStyle
    {
        public FontStyle fontStyle { get; set; }
    }

    public static class GUI
    {
        /// <summary>Set by the host: the label of the button pressed, answered once by GUI.Button.</summary>
        public static string pressedLabel;

        public static bool Button(Rect position, string text)
        {
            if (pressedLabel == null || pressedLabel != text) return false;
            pressedLabel = null;
            return true;
        }

        public static void Label(Rect position, string text) { }
        public static void Label(Rect position, string text, GUIStyle style) { }
    }

    public class GUIText : Behaviour
    {
        public string text { get; set; }
    }
}
