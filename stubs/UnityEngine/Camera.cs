// Stand-in for the Unity engine's Camera (UnityEngine): nothing is drawn, but points convert between
// screen, viewport and world with real orthographic math, from Screen.width/height, the camera's
// viewport rect, orthographicSize and its transform's position. Cameras look along +z and are not rotated (a 2D game).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public Color backgroundColor { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float depth { get; set; }
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        // The first enabled camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Camera camera in allCameras)
                {
                    if (camera.CompareTag("MainCamera"))
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        // Every enabled camera on an active object, by depth.
        public static Camera[] allCameras
        {
            get
            {
                List<Camera> cameras = new List<Camera>();
                foreach (Camera camera in Object.FindObjectsOfType<Camera>())
                {
                    if (camera.enabled && camera.gameObject.activeInHierarchy)
                    {
                        cameras.Add(camera);
                    }
                }
                cameras.Sort((a, b) => a.depth.CompareTo(b.depth));
                return cameras.ToArray();
            }
        }

        private float PixelWidth
        {
            get { return Screen.width * rect.width; }
        }

        private float PixelHeight
        {
            get { return Screen.height * rect.height; }
        }

        // Screen z is the distance in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float x = (position.x - rect.x * Screen.width) / PixelWidth;
            float y = (position.y - rect.y * Screen.height) / PixelHeight;
            return ViewportToWorldPoint(new Vector3(x, y, position.z));
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(rect.x * Screen.width + v.x * PixelWidth, rect.y * Screen.height + v.y * PixelHeight, v.z);
        }

        // Viewport (0,0) is the bottom left of the camera's view, (1,1) the top right.
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            float halfHeight = orthographicSize;
            float halfWidth = halfHeight * PixelWidth / PixelHeight;
            return new Vector3(eye.x + (position.x * 2f - 1f) * halfWidth, eye.y + (position.y * 2f - 1f) * halfHeight, eye.z + position.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            float halfHeight = orthographicSize;
            float halfWidth = halfHeight * PixelWidth / PixelHeight;
            return new Vector3(((position.x - eye.x) / halfWidth + 1f) * 0.5f, ((position.y - eye.y) / halfHeight + 1f) * 0.5f, position.z - eye.z);
        }
    }
}
