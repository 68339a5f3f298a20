// Stand-in for the Unity engine's immediate-mode GUI types (UnityEngine): GUI, GUISkin, GUIStyle,
// GUIElement, GUIText. Nothing is drawn and no input reaches them: a text area gives back its text unchanged.
namespace UnityEngine
{
    public class GUI
    {
        public static string TextArea(Rect position, string text, GUIStyle style)
        {
            return text;
        }
    }

    public class GUISkin : ScriptableObject
    {
        private GUIStyle textAreaStyle;

        public GUIStyle textArea
        {
            get { return textAreaStyle ?? (textAreaStyle = new GUIStyle()); }
        }
    }

    public class GUIStyle
    {
    }

    public class GUIElement : Behaviour
    {
    }

    public class GUIText : GUIElement
    {
        public string text { get; set; } = "";
    }
}
