// Stand-in for the Unity engine's Texture, Texture2D and TextureFormat (UnityEngine): a texture keeps
// its size and format. Nothing is drawn here, so ReadPixels has no screen to copy and Apply has no GPU to upload to.
namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public TextureFormat format { get; private set; }

        // Blank placeholder (e.g. from Resources.Load).
        public Texture2D()
        {
        }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true)
        {
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
            this.format = format;
        }

        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public void Apply()
        {
        }
    }

    public enum TextureFormat
    {
        RGB24 = 3,
        ARGB32 = 5,
        DXT1 = 10
    }
}
