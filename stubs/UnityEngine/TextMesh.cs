// Stand-in for the Unity engine's TextMesh (UnityEngine): keeps its text, colour and font size; nothing is drawn.
namespace UnityEngine
{
    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
        public int fontSize { get; set; }
    }
}
