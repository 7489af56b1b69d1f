// Plain stand-in for Unity's engine (UnityEngine): immediate-mode GUI that draws nothing; a button returns
// true in the frame after the host clicked its label (GUILayout.Click).
using System.Collections.Generic;

namespace UnityEngine
{
    // Nothing is laid out, so an option holds nothing.
    public sealed class GUILayoutOption
    {
    }

    public static class GUILayout
    {
        private static readonly List<string> pendingClicks = new List<string>();

        // Host: click the button with this label; the next frame's OnGUI sees it.
        public static void Click(string label)
        {
            pendingClicks.Add(label);
        }

        // After the frame's OnGUI (and on a reset): clicks no button took are dropped.
        internal static void EndFrame()
        {
            pendingClicks.Clear();
        }

        public static bool Button(string text, params GUILayoutOption[] options)
        {
            return pendingClicks.Remove(text);
        }

        public static void Label(string text, params GUILayoutOption[] options)
        {
        }

        public static void BeginHorizontal(params GUILayoutOption[] options)
        {
        }

        public static void EndHorizontal()
        {
        }

        public static void FlexibleSpace()
        {
        }

        public static GUILayoutOption Width(float width)
        {
            return new GUILayoutOption();
        }

        public static GUILayoutOption ExpandWidth(bool expand)
        {
            return new GUILayoutOption();
        }
    }
}
