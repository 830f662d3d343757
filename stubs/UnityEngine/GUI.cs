// A stand-in for the Unity engine (not Unity itself): immediate-mode GUI. Each pass records the
// controls drawn, numbered, with their values; a control returns its value, or the one that the
// host gave it for this pass (then GUI.changed is true).
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public FontStyle fontStyle;
    }

    public class GUISkin
    {
        public GUIStyle label = new GUIStyle();
        public GUIStyle button = new GUIStyle();
    }

    public sealed class GUILayoutOption
    {
    }

    public static class GUI
    {
        public static GUISkin skin = new GUISkin();
        public static bool changed;

        internal static readonly List<string> controls = new List<string>();
        internal static List<string> lastPass = new List<string>();
        internal static readonly Dictionary<int, string> given = new Dictionary<int, string>();

        /// <summary>
        /// The position is ignored here, while Unity draws the box inside that rect.
        /// </summary>
        public static void Box(Rect position, string text)
        {
            Record("Box", text);
        }

        internal static void BeginPass()
        {
            controls.Clear();
            changed = false;
        }

        internal static void EndPass()
        {
            lastPass = new List<string>(controls);
            given.Clear();
        }

        /// <summary>
        /// Records a control and returns the value given for it this pass, or null.
        /// </summary>
        internal static string Record(string kind, string text)
        {
            int number = controls.Count;
            controls.Add(string.Format("[{0}] {1} {2}", number, kind, text));
            string value;
            if (!given.TryGetValue(number, out value))
                return null;
            changed = true;
            return value;
        }

        internal static void SetValue(string value)
        {
            controls[controls.Count - 1] += " = " + value;
        }
    }

    public static class GUILayout
    {
        public static void Label(string text) { GUI.Record("Label", text); }

        public static bool Button(string text)
        {
            return GUI.Record("Button", text) != null;
        }

        public static int SelectionGrid(int selected, string[] texts, int xCount)
        {
            string value = GUI.Record("SelectionGrid", string.Join("|", texts));
            if (value != null)
                selected = int.Parse(value, CultureInfo.InvariantCulture);
            GUI.SetValue(selected + (selected >= 0 && selected < texts.Length ? " (" + texts[selected] + ")" : string.Empty));
            return selected;
        }

        public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options)
        {
            string given = GUI.Record("HorizontalSlider", string.Format(CultureInfo.InvariantCulture, "{0}..{1}", leftValue, rightValue));
            if (given != null)
                value = Mathf.Clamp(float.Parse(given, CultureInfo.InvariantCulture), leftValue, rightValue);
            GUI.SetValue(value.ToString("0.###", CultureInfo.InvariantCulture));
            return value;
        }

        /// <summary>
        /// Width and Height ignore their argument and return an empty option, unlike Unity, where
        /// the option sets the control's width or height.
        /// </summary>
        public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
        public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
        /// <summary>
        /// The layout groups, spaces and areas below do nothing in this stub, while Unity's arrange
        /// the controls drawn between them; BeginScrollView returns the position it was passed.
        /// </summary>
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void FlexibleSpace() { }
        public static void Space(float pixels) { }
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
        public static void EndScrollView() { }
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
    }
}
