// Stand-in for UnityEngine.Camera (engine rendering): an orthographic camera over the whole screen. It
// maps screen pixels to world points by its position and size, and keeps its viewport rect, field of
// view and depth; nothing is drawn.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 1f;

        /// <summary>The part of the screen it draws to, in screen fractions.</summary>
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        public float fieldOfView { get; set; } = 60f;

        /// <summary>Cameras draw in the order of their depth.</summary>
        public float depth { get; set; }

        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(_c => _c.enabled && _c.CompareTag("MainCamera")); }
        }

        public int pixelWidth
        {
            get { return Screen.width; }
        }

        public int pixelHeight
        {
            get { return Screen.height; }
        }

        public Rect pixelRect
        {
            get { return new Rect(0f, 0f, this.pixelWidth, this.pixelHeight); }
        }

        public Vector3 ScreenToWorldPoint(Vector3 _position)
        {
            float unitsPerPixel = 2f * this.orthographicSize / this.pixelHeight;
            Vector3 origin = this.transform.position;
            return new Vector3(origin.x + (_position.x - this.pixelWidth * 0.5f) * unitsPerPixel, origin.y + (_position.y - this.pixelHeight * 0.5f) * unitsPerPixel, origin.z + _position.z);
        }
    }
}
