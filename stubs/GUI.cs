// Stand-in for the Unity engine's immediate GUI and input (UnityEngine): controls are recorded for the host, which sets touches, taps and typed text.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        public static GUISkin skin;
        public static List<(Rect rect, string text, string style)> controls = new List<(Rect, string, string)>();

        internal static bool Draw(Rect rect, string text, GUIStyle style)
        {
            controls.Add((rect, text, style.name));
            return Input.tap is Vector2 tap && rect.Contains(tap);
        }

        public static void Box(Rect position, string text, GUIStyle style = null) => Draw(position, text, style ?? skin.box);

        public static void Label(Rect position, string text) => Draw(position, text, skin.label);

        public static bool Button(Rect position, string text, GUIStyle style = null) => Draw(position, text, style ?? skin.button);

        public static string TextField(Rect position, string text, GUIStyle style)
        {
            Draw(position, text += Input.typed, style);
            return text;
        }
    }

    public static class GUILayout
    {
        static Rect area;

        public static void BeginArea(Rect screenRect) => area = screenRect;

        /// <summary>
        /// Does nothing here, so the area stays set, where Unity closes it.
        /// </summary>
        public static void EndArea()
        {
        }

        /// <summary>
        /// Unlike Unity's layout pass, this stub stacks each button at the area's full width,
        /// moving down by its height.
        /// </summary>
        public static bool Button(string text, GUIStyle style, GUILayoutOption option)
        {
            var rect = new Rect(area.x, area.y, area.width, option.height);
            Space(option.height);
            return GUI.Draw(rect, text, style);
        }

        public static GUILayoutOption Height(float height) => new GUILayoutOption { height = height };

        public static void Space(float pixels) => area.y += pixels;
    }

    public class GUILayoutOption
    {
        public float height;
    }

    public class GUIStyle
    {
        public string name;
        public int fontSize;
        public TextAnchor alignment;

        public static implicit operator GUIStyle(string name) => new GUIStyle { name = name };
    }

    public class GUISkin : Object
    {
        public GUIStyle box = "box", label = "label", button = "button";
    }

    public enum TextAnchor
    {
        MiddleLeft,
        MiddleCenter
    }

    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static Vector2? tap;
        public static string typed = "";

        public static int touchCount => touches.Length;

        /// <summary>
        /// Ignores the button number, so any tap counts, where Unity checks the given button.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => tap != null;
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
        public int fingerId;
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended
    }
}
