// Stand-in for Unity's UI graphics (UnityEngine.UI): Graphic, MaskableGraphic, Image, Text.
// Nothing is drawn; each keeps its colour and (Text) its text.
namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
    }

    public class Text : MaskableGraphic
    {
        public string text { get; set; } = "";
    }
}
