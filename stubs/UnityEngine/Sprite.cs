// Stand-in for the Unity engine's Sprite (UnityEngine): a rectangle of a texture with a pivot;
// bounds are its size in world units (pixels / pixelsPerUnit) around the pivot.
namespace UnityEngine
{
    public class Sprite : Object
    {
        private Rect rect;
        private Vector2 pivot;
        private float pixelsPerUnit = 100f;

        public Texture2D texture { get; private set; }

        public Bounds bounds
        {
            get
            {
                Vector3 size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f);
                Vector3 center = new Vector3(size.x * (0.5f - pivot.x), size.y * (0.5f - pivot.y), 0f);
                return new Bounds(center, size);
            }
        }

        // pivot is relative to the rectangle (0.5, 0.5 = its centre), as in Unity.
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return Create(texture, rect, pivot, 100f);
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsToUnits)
        {
            Sprite sprite = new Sprite();
            sprite.texture = texture;
            sprite.rect = rect;
            sprite.pivot = pivot;
            sprite.pixelsPerUnit = pixelsToUnits;
            return sprite;
        }
    }
}
