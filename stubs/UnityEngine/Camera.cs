// Stand-in for UnityEngine.Camera (engine rendering): an orthographic camera over the whole screen. It
// maps screen pixels to world points by its position and size, and keeps its viewport rect, field of
// view and depth; a screen point's ray goes from its position through its field of view. Nothing is
// drawn.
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

        /// <summary>The ray from the camera through the screen point, as a perspective camera casts it.</summary>
        public Ray ScreenPointToRay(Vector3 _position)
        {
            float tan = (float)System.Math.Tan(this.fieldOfView * 0.5f * Mathf.Deg2Rad);
            float x = (_position.x - this.pixelWidth * 0.5f) / (this.pixelHeight * 0.5f) * tan;
            float y = (_position.y - this.pixelHeight * 0.5f) / (this.pixelHeight * 0.5f) * tan;
            return new Ray(this.transform.position, this.transform.rotation * new Vector3(x, y, 1f));
        }

        public Vector3 ScreenToWorldPoint(Vector3 _position)
        {
            float unitsPerPixel = 2f * this.orthographicSize / this.pixelHeight;
            Vector3 origin = this.transform.position;
            return new Vector3(origin.x + (_position.x - this.pixelWidth * 0.5f) * unitsPerPixel, origin.y + (_position.y - this.pixelHeight * 0.5f) * unitsPerPixel, origin.z + _position.z);
        }
    }
}
